/*
 * Per-frame spawner that instantiates and destroys objects instead of pooling them. It counts live
 * objects by the prefab's tag, so any scene object with that tag counts toward maxPrefabs and may
 * be destroyed.
 */
using UnityEngine;


public class GeneralSpawner : MonoBehaviour
{

    public GameObject prefab;
    public GameObject player;
    public float spawnRate = 2f;
    public int maxPrefabs = 20;
    public float minX = 1f;
    public float maxX = 1f;
    public float minY = 1f;
    public float maxY = 1f;
    public float spawnAboveY;
    public bool offsetFromPlayer;

    private float randX;
    private float randY;
    private float nextSpawn;
    private Vector3 whereToSpawn;
    private GameObject[] allPrefabs;

    void Start()
    {

    }

    void Update()
    {
        if (player == null)
        {
            return;
        }
        allPrefabs = GameObject.FindGameObjectsWithTag(prefab.tag);
        if (allPrefabs.Length < maxPrefabs && Time.time > nextSpawn)
        {
            // The next spawn time is set before the position checks, so a rejected spot still
            // costs a full spawnRate wait; the early returns also skip this frame's cleanup.
            nextSpawn = Time.time + spawnRate;
            randX = Random.Range(player.transform.position.x + minX, player.transform.position.x + maxX);
            if (offsetFromPlayer)
            {
                randY = Random.Range(player.transform.position.y + minY, player.transform.position.y + maxY);
            }
            else
            {
                randY = Random.Range(minY, maxY);
            }
            if (spawnAboveY > 0 && randY < spawnAboveY)
            {
                return;
            }
            whereToSpawn = new Vector3(randX, randY, -7f);
            if (Vector3.Distance(whereToSpawn, player.transform.position) < 10)
            {
                return;
            }
            Instantiate(prefab, whereToSpawn, Quaternion.identity);
        }

        // Uses the tag snapshot taken above, so an object spawned this frame is first checked on
        // the next; the range here is maxX itself, not its absolute value.
        foreach (var prefab in allPrefabs)
        {
            if (Vector3.Distance(player.transform.position, prefab.transform.position) > maxX)
            {
                Destroy(prefab);
            }
        }
    }
}
