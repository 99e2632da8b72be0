using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MoneyPackSpawner : MonoBehaviour {

	public GameObject prefab;
	public GameObject player;
	public float spawnRate = 2.0f;
	public int maxPrefabs = 20;
	public float minX = 1;
	public float maxX = 1;
	public float minY = 1;
	public float maxY = 1;
	public float spawnAboveY;
	public bool offsetFromPlayer;

	public float spawnBelowY = 100f;

	private float randX;
	private float randY;
	private Vector3 whereToSpawn;
	private Queue<GameObject> allPrefabs;

	private EZObjectPools.EZObjectPool objectPool;

	void Awake() {
		this.objectPool = EZObjectPools.EZObjectPool.CreateObjectPool(this.prefab, this.prefab.name, this.maxPrefabs, false, true, false);
	}

	// Use this for initialization
	void Start() {
		allPrefabs = new Queue<GameObject>();
		StartCoroutine (StartSpawning ());
	}

	IEnumerator StartSpawning() {
		while (true) {
			yield return new WaitForSeconds (spawnRate);
			if (player == null) {
				yield break;
			}

			// reset when a level is finished and player is in the beginning of the new level
			if (player.transform.position.y <= spawnAboveY) {
				foreach (GameObject prefabInstance in allPrefabs) {
					prefabInstance.SetActive (false);
				}
				allPrefabs.Clear ();
			}

			// Prevent the queue from filling up
			if (allPrefabs.Count < maxPrefabs) {
				
				// Generate a random position to place the prefab
				randX = Random.Range (player.transform.position.x + minX, player.transform.position.x + maxX);
				if (this.offsetFromPlayer) {
					randY = Random.Range (player.transform.position.y + minY, player.transform.position.y + maxY);
				} else {
					randY = Random.Range (minY, maxY);
				}

				if (this.spawnAboveY > 0) {
					if (randY < this.spawnAboveY || randY >= this.spawnBelowY) {
						continue;
					}
				}
					whereToSpawn = new Vector3 (randX, randY, -10f);
					GameObject instance;
					objectPool.TryGetNextObject(whereToSpawn, Quaternion.identity, out instance);
					this.allPrefabs.Enqueue (instance);
				
					foreach(GameObject currentInstance in this.allPrefabs) {
						currentInstance.GetComponent<Rigidbody2D>().velocity = player.GetComponent<Rigidbody2D>().velocity * 0.8f;
					}
			}

				// Remove the gameObject placed the longest amount of time ago, once it gets far away from the player
				if (allPrefabs.Peek() != null && Vector3.Distance(player.transform.position, allPrefabs.Peek().transform.position) > Mathf.Abs(minY))
				{
					allPrefabs.Dequeue().SetActive(false);
				}
			}
		}
	}
