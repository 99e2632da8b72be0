/*
 * Places pooled copies of a prefab at random spots around a player and retires them once they are
 * far away. A coroutine ticks every spawnRate seconds; a queue keeps spawn order so the oldest
 * copy is the one checked for removal.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using EZObjectPools;

public class GeneralPoolSpawner : MonoBehaviour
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
    private float randZrotate;
    private Vector3 whereToSpawn;

    private Queue<GameObject> allPrefabs;

    private EZObjectPool objectPool;

    void Awake()
    {
        // The pool holds twice maxPrefabs objects, leaving spares while retired copies are
        // switched off.
        objectPool = EZObjectPool.CreateObjectPool(prefab, prefab.name, maxPrefabs * 2, false, true, false);
    }

    void Start()
    {
        allPrefabs = new Queue<GameObject>();
        StartCoroutine(SpawnPrefab());
    }

    IEnumerator SpawnPrefab()
    {
        while(true)
        {
            yield return new WaitForSeconds(spawnRate);
            if (player == null)
            {
                // Spawning stops for good once the player object is gone.
                yield break;
            }
            if (allPrefabs.Count < maxPrefabs)
            {
                randX = Random.Range(player.transform.position.x + minX, player.transform.position.x + maxX);
                if (offsetFromPlayer)
                {
                    randY = Random.Range(player.transform.position.y + minY, player.transform.position.y + maxY);
                }
                else
                {
                    randY = Random.Range(minY, maxY);
                }
                // A rejected spot, below spawnAboveY or within 10 units of the player, skips the
                // rest of this tick, including the removal check.
                if (spawnAboveY > 0 && randY < spawnAboveY)
                {
                    continue;
                }
                whereToSpawn = new Vector3(randX, randY, -10f);
                if (Vector3.Distance(whereToSpawn, player.transform.position) < 10)
                {
                    continue;
                }
                GameObject obj;
                objectPool.TryGetNextObject(whereToSpawn, Quaternion.identity, out obj);
                allPrefabs.Enqueue(obj);
            }

            // At most one copy is switched off per tick, and only the oldest, even if newer ones
            // are also farther than the absolute value of maxX.
            if (allPrefabs.Peek() != null && Vector3.Distance(player.transform.position, allPrefabs.Peek().transform.position) > Mathf.Abs(maxX))
            {
                allPrefabs.Dequeue().SetActive(false);
            }
        }
    }
}
