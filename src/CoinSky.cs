using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using EZObjectPools;

public class CoinSky : MonoBehaviour
{
    public GameObject coinSkyCol;
    public GameObject player;
    private Queue<GameObject> coinSkyCoins;
    private Vector3 whereToSpawn;
    private EZObjectPool objectPool;

    private void Awake()
    {
        objectPool = EZObjectPool.CreateObjectPool(
        coinSkyCol, // the game object to create a pool for.
        "SkyCoins", // the name of the pool.
        200, // the initial size of the pool. Defaults to zero.
        false, // determines if the pool will "stretch" to instantiate new objects if there are no available objects in the pool. Defaults to true.
        true, // determines if the pool will be limited in size to only the initial size or if it will continue to create new objects when the pool is exhausted. Defaults to false.
        false // determines whether to prepopulate the ObjectPool on start based on the initial size. Defaults to true
        );
    }
    // Start is called before the first frame update
    void Start()
    {
        gameObject.transform.position = new Vector2(22.0f, 56.0f);
        whereToSpawn = new Vector2(22.0f, 56.0f);
        coinSkyCoins = new Queue<GameObject>();
        StartCoroutine(SpawnCoins());
    }

    IEnumerator SpawnCoins()
    {
        while (true)
        {
            if (player != null)
            {
                float diff = whereToSpawn.x - player.transform.position.x;
                if (diff < 30)
                {
                    whereToSpawn.x += 2.15f;
                    for (int i = 0; i < 4; i++)
                    {
                        if (i == 0)
                        {
                            whereToSpawn.y = 56.0f;
                        }
                        else if (i > 0)
                        {
                            whereToSpawn.y -= 2.15f;
                        }

                        GameObject nextObj;
                        objectPool.TryGetNextObject(whereToSpawn, Quaternion.identity, out nextObj);
                        nextObj.SetActive(true);
                        coinSkyCoins.Enqueue(nextObj);
                    }

                    if (coinSkyCoins.Count > 100)
                    {
                        for (int i = 0; i < 4; i++)
                        {
                            GameObject coinObj = coinSkyCoins.Dequeue();
                            coinObj.SetActive(false);
                        }
                    }
                }
            }

            yield return null;
        }
    }
}
