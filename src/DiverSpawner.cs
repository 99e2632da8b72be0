using UnityEngine;

public class DiverSpawner : MonoBehaviour
{
    public GameObject player;
    int spawnDelay;
    // Start is called before the first frame update
    void Start()
    {
        Invoke("Spawn", 5);
    }

    // Update is called once per frame
    void Update()
    {

    }

    void Spawn()
    {
        if (player == null) return;

        spawnDelay = Random.Range(10, 20);
        float randX = Random.Range(20, 30);
        float randY = Random.Range(-5.5f, 4.2f);
        Transform playerTransform = player.transform;

        gameObject.transform.position = new Vector3(playerTransform.position.x + randX, randY, playerTransform.position.z + 1);

        Invoke("Spawn", spawnDelay);
    }
}
