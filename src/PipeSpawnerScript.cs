/*
 * Spawns pipes ahead of the player on a fixed interval while fewer than maxPipes tagged pipes
 * exist. Each frame it also switches their physics on or off by distance and destroys the far
 * ones. Nothing runs while player is null.
 */
using UnityEngine;

public class PipeSpawnerScript : MonoBehaviour
{
    public float spawnRate = 2f;
    public int maxPipes = 10;

    public GameObject pipe;
    public GameObject player;

    float randX;
    float randY;
    float randZrotate;
    float nextSpawn = 0.0f;

    Vector3 whereToSpawn;

    GameObject[] allPipes;

    private void Update()
    {
        

        if (player == null)
        {
            return;
        }
        // Collected before spawning, so a pipe created this frame is only checked from the next
        // frame on.
        allPipes = GameObject.FindGameObjectsWithTag("Pipe");

        if (allPipes.Length < maxPipes && Time.time > nextSpawn)
        {
            nextSpawn = Time.time + spawnRate;
            // The int overload excludes the maximum, so heights run from -7 to -2 and tilts from
            // -40 to 39 degrees.
            randY = Random.Range(-7, -1);
            randX = Random.Range(player.transform.position.x + 20, player.transform.position.x + 100);
            randZrotate = Random.Range(-40, 40);
            whereToSpawn = new Vector3(randX, randY, -8);
            Instantiate(pipe, whereToSpawn, Quaternion.AngleAxis(randZrotate, Vector3.forward));
        }

        // For each pipe, if the pipe is semi close to player, turn on physics, else freeze physics
        foreach (GameObject pipe in allPipes)
        {
            // Pipes more than 50 units away are frozen as static. At exactly 50 neither branch
            // runs, and the body keeps its current type.
            if(Vector3.Distance(player.transform.position, pipe.transform.position) > 50)
            {
                if(pipe.GetComponent<Rigidbody2D>().bodyType != RigidbodyType2D.Static)
                {
                    pipe.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;

                }
            }
            else if(Vector3.Distance(player.transform.position, pipe.transform.position) < 50)
            {
                if (pipe.GetComponent<Rigidbody2D>().bodyType == RigidbodyType2D.Static)
                {
                    pipe.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;

                }
            }


            // This applies past 100 units whether the pipe is ahead of or behind the player.
            if (Vector3.Distance(player.transform.position, pipe.transform.position) > 100)
            {
                Destroy(pipe);
            }
        }
    }
}
