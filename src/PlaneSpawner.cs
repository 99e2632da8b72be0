/*
 * Spawns planes ahead of the player on a timer and keeps them flying level. A coroutine started in
 * Start calls SpawnPlane every spawnRate seconds. Each new plane gets an EdibleComponent and joins
 * allPlanes, which Update walks every frame to set its velocity from its facing and cap its height
 * at maxY. SpawnPlane also drops at most one stale entry from the front of the list per call.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class PlaneSpawner : MonoBehaviour
{

    public float spawnRate = 10f;
    public GameObject prefab;
    public GameObject player;
    public ParticleSystem bubblePop;
    public float maxPlanes = 2f;
    public float speedMultiplier = 2f;

    /// <summary>
    /// Ordered oldest first. Entries can turn null once their object is destroyed, so readers check
    /// each one.
    /// </summary>
    List<GameObject> allPlanes;
    float randX;
    float randY;
    Vector3 whereToSpawn;

    float maxY = 47;

    void Start()
    {
        allPlanes = new List<GameObject>();
        StartCoroutine(PlaneSpawnerCoroutine());
    }

    void Update()
    {
        foreach (GameObject plane in allPlanes)
        {
            if (plane == null)
            {
                continue;

            }
            // A negative x scale marks a mirrored plane, which then flies left at speedMultiplier
            // units per second.
            if (plane.transform.localScale.x < 0)
            {
                plane.GetComponent<Rigidbody2D>().velocity = Vector2.left * speedMultiplier;


            }
            else
            {
                plane.GetComponent<Rigidbody2D>().velocity = Vector2.right * speedMultiplier;


            }
            if(plane.transform.position.y >= maxY)
            {
                plane.transform.position = new Vector3(plane.transform.position.x,maxY, plane.transform.position.z);
            }

        }
    }

    void SpawnPlane(GameObject enemyObject, float enemyScale, bool isEdible)
    {
        if (player == null)
        {
            return;
        }

        if (allPlanes.Count < maxPlanes)
        {
            // The float overload includes both ends, so heights fall between 20 and 47.
            randY = Random.Range(20, maxY);
            randX = Random.Range(player.transform.position.x + 40, player.transform.position.x + 100);
            whereToSpawn = new Vector3(randX, randY, -9);
            var enemy = Instantiate(enemyObject, whereToSpawn, Quaternion.identity);
            enemy.AddComponent<EdibleComponent>();
            enemy.GetComponent<EdibleComponent>().pop = bubblePop;

            if (isEdible)
            {
                enemy.GetComponent<EdibleComponent>().edibleByPlayer = true;
                enemy.GetComponent<EdibleComponent>().edibleByShark = false;
                enemy.GetComponent<Collider2D>().isTrigger = true;
            }
            else
            {
                enemy.GetComponent<EdibleComponent>().edibleByPlayer = false;
                enemy.GetComponent<EdibleComponent>().edibleByShark = true;
            }
            var localScale = enemy.transform.localScale * enemyScale;
            // Only values 6 to 9 pass, so about four spawns in ten are mirrored.
            if (Random.Range(0, 10) > 5)
            {
                localScale.x *= -1;
                enemy.transform.localScale = localScale;
            }

            allPlanes.Add(enemy);

        }

        // If the first spawned enemy is too far behind the player, delete it.
        if (allPlanes[0] != null)
        {
            // Only the oldest plane is checked. It must be both left of the player and more than
            // 80 units away to be destroyed.
            if (allPlanes[0].transform.position.x < player.transform.position.x && Vector3.Distance(player.transform.position, allPlanes[0].transform.position) > 80)
            {
                Destroy(allPlanes[0]);
                allPlanes.RemoveAt(0);
            }
        }
        else
        {
            // Unity's null comparison is true for destroyed objects, so a plane that was already
            // destroyed is dropped from the list here.
            allPlanes.RemoveAt(0);

        }

    }

    IEnumerator PlaneSpawnerCoroutine()
    {
        while (true)
        {
            // The wait comes first, so the first plane appears spawnRate seconds after Start.
            yield return new WaitForSeconds(spawnRate);
            SpawnPlane(prefab, 1f, false);
        }
    }
}
