/*
 * Repositions this object over and over: 25 to 39 units ahead of the camera on x, at a random y
 * between -5.5 and 4.2, keeping the follower's z.
 */
using UnityEngine;

public class RandomPositionSpawner : MonoBehaviour
{
    public GameObject follower;
    public Camera mainCamera;
    Vector3 world;
    private int spawnDelay;

    // Start is called before the first frame update
    void Start()
    {
        Invoke("Spawn", 0f);
    }

    // Update is called once per frame
    void Update()
    {

    }
    void Spawn()
    {
        // Integer Random.Range excludes the maximum, so the delay before the next move is 2 or 3
        // seconds.
        spawnDelay = Random.Range(2, 4);
        float x = mainCamera.transform.position.x + Random.Range(25, 40); ;
        float y = Random.Range(-5.5f, 4.2f);
        gameObject.transform.position = new Vector3(x, y, follower.transform.position.z);
        Invoke("Spawn", spawnDelay);
    }
}
