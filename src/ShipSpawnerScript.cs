/*
 * Spawns ships around the player each frame, up to maxShips at once and no more often than every
 * spawnRate seconds. Each ship lands at height yPos, 30 to 200 units to the left or right of the
 * player. Every new ship gets its StaticOutsideCamera wired to the main camera and the player.
 * Ships more than 300 units from the player are destroyed.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShipSpawnerScript : MonoBehaviour
{
    public GameObject ship;
    public GameObject player;
    public float spawnRate = 10f;  // how often to spawn
    public int maxShips = 2;
    public float yPos = 17f;
    private float nextSpawn;
    Vector3 whereToSpawn;
    List<float> randXarr = new List<float>();
    GameObject[] allShips;

    void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {
        if (player == null) return;
        // Ships are counted by a tag equal to the prefab's name, so the prefab must carry a tag
        // with exactly that name.
        allShips = GameObject.FindGameObjectsWithTag(ship.name);

        randXarr.Clear();
        if (allShips.Length < maxShips && Time.time > nextSpawn)
        {
            nextSpawn = Time.time + spawnRate;
            randXarr.Add(Random.Range(player.transform.position.x - 200, player.transform.position.x - 30));
            randXarr.Add(Random.Range(player.transform.position.x + 30, player.transform.position.x + 200));
            
            // Random.Range(1,10) yields 1 to 9. Five of those are odd, so index 1, the right side,
            // is picked 5 times in 9.
            int index = Random.Range(1,10) % 2;
            whereToSpawn = new Vector3(randXarr[index], yPos, -7f);

            GameObject _ship = Instantiate(ship, whereToSpawn, Quaternion.identity);
            // Replaces the -7 z from whereToSpawn with the prefab's own z.
            _ship.transform.position = new Vector3(_ship.transform.position.x, _ship.transform.position.y, ship.transform.position.z);    // to be fair to shark we need to spawn on other side of plane
            _ship.GetComponent<StaticOutsideCamera>().mainCamera = Camera.main;
            _ship.GetComponent<StaticOutsideCamera>().player = player;
            _ship.GetComponent<StaticOutsideCamera>().fartherThanDistance = 17f;
        }

        // allShips was gathered before spawning, so a ship spawned this frame is not checked until
        // the next frame.
        foreach (GameObject enemy in allShips)
        {
           if (Vector3.Distance(player.transform.position, enemy.transform.position) > 300 ) {
                Destroy(enemy);
                } 
        }
        
       
    }
}
