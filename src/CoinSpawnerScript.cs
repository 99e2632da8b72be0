using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using EZObjectPools;

public class CoinSpawnerScript : MonoBehaviour
{
    public GameObject coin;
    public GameObject player;
    private float randY;
    private float randX;
    private float randZrotate;
    private Vector3 whereToSpawn;
    public float spawnRate = 2f;
    public int maxCoins = 20;
    private Queue<GameObject> allCoins;
    private EZObjectPool objectPool;

    private void Awake()
    {
        objectPool = EZObjectPool.CreateObjectPool(
        coin, // the game object to create a pool for.
        "Coins", // the name of the pool.
        50 , // the initial size of the pool. Defaults to zero.
        false, // determines if the pool will "stretch" to instantiate new objects if there are no available objects in the pool. Defaults to true.
        true, // determines if the pool will be limited in size to only the initial size or if it will continue to create new objects when the pool is exhausted. Defaults to false.
        false // determines whether to prepopulate the ObjectPool on start based on the initial size. Defaults to true
        );
    }
    void Start()
    {
        allCoins = new Queue<GameObject>();
        StartCoroutine(SpawnCoin());
    }

    IEnumerator SpawnCoin()
    {
        while (true)
        {
            yield return new WaitForSeconds(spawnRate);
            if (player == null) yield break;

            if (allCoins.Count < maxCoins)
            {
                randY = Random.Range(player.transform.position.y - 5.0f, player.transform.position.y + 10f);
                randX = Random.Range(player.transform.position.x + 20f, player.transform.position.x + 100f);

                whereToSpawn = new Vector3(randX, randY, -9.0f);
                GameObject nextObj;
                objectPool.TryGetNextObject(whereToSpawn, Quaternion.identity, out nextObj);
                allCoins.Enqueue(nextObj);
            }

            if (allCoins.Peek() != null)
            {
                if (allCoins.Peek().transform.position.x < player.transform.position.x && Vector3.Distance(player.transform.position, allCoins.Peek().transform.position) > 50)
                {
                    GameObject coinObj = allCoins.Dequeue();
                    coinObj.SetActive(false);
                }
            }
        }

    }
}
