/*
 * Spawns enemies ahead of the player and steers them. Two coroutines run independently: one places
 * a non-edible enemyType every spawnRate*4 seconds, the other an edible secondaryEnemyType every
 * spawnRate seconds. Both go through SpawnEnemy, sharing allEnemies and its maxEnemies cap. Update
 * pushes every listed enemy left and clamps it below maxY, and an EdibleComponent added at spawn
 * destroys eaten ones.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyController : MonoBehaviour
{
    public static EnemyController Instance;

    [SerializeField] GameObject pike;
    [SerializeField] GameObject goldfish;
    [SerializeField] GameObject whale;
    [SerializeField] GameObject player;
    [SerializeField] GameObject sailfish;
    [SerializeField] GameObject orca;
    [SerializeField] GameObject shark;
    [SerializeField] GameObject shrimp;


    /// <summary>
    /// Oldest first; entries turn null once an enemy is destroyed elsewhere, so every loop over the
    /// list checks for null.
    /// </summary>
    private List<GameObject> allEnemies;
    private float randX;
    private float randY;
    private Vector3 whereToSpawn;
    public float spawnRate = 2f;
    public int maxEnemies = 2;
    public EnemyType enemyType;
    public EnemyType secondaryEnemyType;
    public ParticleSystem bubblePop;
    private float maxY = 14.5f;
    public enum EnemyType { PIKE, SAILFISH, GOLDFISH, WHALE, ORCA, SHARK, SHRIMP, NONE };

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }
    void Start()
    {
        allEnemies = new List<GameObject>();
        StartCoroutine(EnemySpawner());
        StartCoroutine(SecondaryEnemySpawner());
    }

    // Update is called once per frame
    private void Update()
    {
        foreach (var enemy in allEnemies)
        {
            if (enemy != null)
            {
                // Setting velocity to (-2, 0) each frame also cancels any vertical velocity from
                // physics.
                enemy.GetComponent<Rigidbody2D>().velocity = Vector2.left * 2.0f;
                if (enemy.transform.position.y >= maxY)
                {
                    enemy.transform.position = new Vector3(enemy.transform.position.x, maxY, enemy.transform.position.z);
                }
            }
        }
    }

    private void SpawnEnemy(GameObject enemyObject, float enemyScale, bool isEdible)
    {
        if (player != null)
        {
            if (allEnemies.Count < maxEnemies)
            {
                // The int overload of Random.Range excludes its maximum, so y is a whole number
                // from 3 to 13, while x lies 20 to 100 units ahead of the player.
                randY = Random.Range(3, 14);
                randX = Random.Range(player.transform.position.x + 20f, player.transform.position.x + 100f);

                whereToSpawn = new Vector3(randX, randY, -9.0f);
                var createdEnemy = Instantiate(enemyObject, whereToSpawn, Quaternion.identity);
                createdEnemy.AddComponent<EdibleComponent>();
                createdEnemy.GetComponent<EdibleComponent>().pop = bubblePop;
                // Edible enemies get trigger colliders so the player's bite-trigger reaches
                // EdibleComponent; the rest stay solid and are retagged NotEdibleEnemy.
                if (isEdible)
                {
                    createdEnemy.GetComponent<EdibleComponent>().edibleByPlayer = true;
                    createdEnemy.GetComponent<EdibleComponent>().edibleByShark = false;
                    createdEnemy.GetComponent<Collider2D>().isTrigger = true;
                }
                else
                {
                    createdEnemy.tag = "NotEdibleEnemy";
                    createdEnemy.GetComponent<EdibleComponent>().edibleByPlayer = false;
                    createdEnemy.GetComponent<EdibleComponent>().edibleByShark = true;
                }

                // Negating x mirrors the sprite: a (1,1,1) prefab spawned as a primary shark
                // becomes (-0.4, 0.4, 0.4).
                Vector3 localScale = createdEnemy.transform.localScale * enemyScale;
                localScale.x *= -1.0f;
                createdEnemy.transform.localScale = localScale;
                allEnemies.Add(createdEnemy);
            }

            // Only the oldest enemy is culled, once it is behind the player and over 80 units
            // away; otherwise nulls left by eaten enemies are pruned.
            if (allEnemies[0] != null && allEnemies[0].transform.position.x < player.transform.position.x && Vector3.Distance(player.transform.position, allEnemies[0].transform.position) > 80)
            {
                Object.Destroy(allEnemies[0]);
                allEnemies.RemoveAt(0);
            }
            else
            {
                allEnemies.RemoveAll(enemy => enemy == null);
            }
        }
    }

    /// <summary>
    /// The wait comes first, so nothing spawns at start; with spawnRate 2 this tries every 8
    /// seconds, and NONE turns it off.
    /// </summary>
    IEnumerator EnemySpawner()
    {
        while (true)
        {
            yield return new WaitForSeconds(spawnRate * 4f);
            switch (enemyType)
            {
                case EnemyType.SHRIMP:
                    SpawnEnemy(shrimp, 1.5f, false);
                    break;
                case EnemyType.PIKE:
                    SpawnEnemy(pike, 1.0f, false);
                    break;
                case EnemyType.GOLDFISH:
                    SpawnEnemy(goldfish, 1.0f, false);
                    break;
                case EnemyType.WHALE:
                    SpawnEnemy(whale, 1.0f, false);
                    break;
                case EnemyType.SAILFISH:
                    SpawnEnemy(sailfish, 1.0f, false);
                    break;
                case EnemyType.ORCA:
                    SpawnEnemy(orca, 1.0f, false);
                    break;
                case EnemyType.SHARK:
                    SpawnEnemy(shark, 0.4f, false);
                    break;
                case EnemyType.NONE:
                    break;
                default:
                    SpawnEnemy(pike, 1.0f, false);
                    break;
            }
        }
    }

    /// <summary>
    /// This runs four times as often as the primary spawner; because both share maxEnemies, edible
    /// spawns can fill the cap and hold off primary ones.
    /// </summary>
    IEnumerator SecondaryEnemySpawner()
    {
        while (true)
        {
            yield return new WaitForSeconds(spawnRate);
            switch (secondaryEnemyType)
            {
                case EnemyType.SHRIMP:
                    SpawnEnemy(shrimp, 0.5f, true);
                    break;
                case EnemyType.PIKE:
                    SpawnEnemy(pike, 0.6f, true);
                    break;
                case EnemyType.GOLDFISH:
                    SpawnEnemy(goldfish, 1.0f, true);
                    break;
                case EnemyType.WHALE:
                    SpawnEnemy(whale, 0.6f, true);
                    break;
                case EnemyType.SAILFISH:
                    SpawnEnemy(sailfish, 0.6f, true);
                    break;
                case EnemyType.ORCA:
                    SpawnEnemy(orca, 0.4f, true);
                    break;
                case EnemyType.SHARK:
                    SpawnEnemy(shark, 0.6f, true);
                    break;
                case EnemyType.NONE:
                    break;
                default:
                    SpawnEnemy(pike, 0.6f, true);
                    break;
            }
        }
    }
}
