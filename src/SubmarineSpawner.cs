/*
 * Keeps at most one submarine alive, tracked in go. Every spawnRate seconds, if none exists, one
 * is spawned 20 to 40 units ahead of the player at a random height between minY and maxY, and
 * sometimes mirrored. Each frame the submarine is pushed right by the camera's x movement times
 * speedMultiplier, so it drifts with the view. It is destroyed once it is more than 40 units from
 * the player.
 */
using UnityEngine;

public class SubmarineSpawner: MonoBehaviour
{
    public GameObject prefab;
    public GameObject player;
    public Camera mainCamera;
    public float spawnRate = 10f;  // how often to spawn
    public float maxY = 11.2f;
    public float minY = 4f;

    public float speedMultiplier = 0.9f;
    private float randX,randY;
    Vector3 whereToSpawn;

    private float lastCameraX;
    private GameObject go;
    private float nextSpawn;

    void Start()
    {
        lastCameraX = mainCamera.transform.position.x;
    }

    // Update is called once per frame
    void Update()
    {
       
        // The camera's x movement since the last frame. lastCameraX is refreshed at the end of
        // Update.
        float movingCamera = mainCamera.transform.position.x - lastCameraX;
        if (Time.time > nextSpawn)
        {
            nextSpawn = Time.time + spawnRate;
            // nextSpawn advances even when a submarine already exists, so the next attempt waits a
            // full spawnRate.
            if(go == null) { SpawnSub(prefab, 1f); }
            
        }

          if (go != null) {
               if (Vector3.Distance(player.transform.position, go.transform.position) > 40){
                  Destroy(go);}
              }
              if (go != null) {
           // For example, a camera move of 0.5 shifts the submarine by 0.45. Moves of 20 or more
           // either way, such as a camera jump, are ignored.
           if (Mathf.Abs(movingCamera) < 20) {
            go.transform.position += Vector3.right * (movingCamera * speedMultiplier);
        }
     }

        
        lastCameraX = mainCamera.transform.position.x;
    }

    void SpawnSub(GameObject sub, float subScale){
        // With no player, nothing spawns and go stays null.
        if (player == null) return;
        randY = Random.Range(minY, maxY);
        randX = Random.Range(player.transform.position.x + 20, player.transform.position.x + 40);

        whereToSpawn = new Vector3(randX, randY, 0);
        go = Instantiate(sub, whereToSpawn, Quaternion.identity);
        Vector3 myScale = go.transform.localScale * subScale;
         // Integer Random.Range(0,10) yields 0 to 9. Values 6 to 9 mirror the submarine, 4 times
         // in 10. The scaled vector is written back only on a flip.
         if (Random.Range(0, 10) > 5)
            {
                myScale.x *= -1;
                go.transform.localScale = myScale;
            }
        }     
}
