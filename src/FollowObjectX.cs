/*
 * Follows only the player's X plus offsetX in LateUpdate and keeps its own Y and Z; both updates
 * do nothing while player is unassigned.
 */
using UnityEngine;

public class FollowObjectX : MonoBehaviour {

    public GameObject player;
    public float offsetX;
    
    void LateUpdate()
    {
        if (player == null) return;

        transform.position = new Vector3(player.transform.position.x + offsetX,
            transform.position.y, transform.position.z);
    }


    void FixedUpdate()
    {
        if (player == null) return;
        // Walks the direct children and reassigns each child named Trigger its own current
        // position.
        if (gameObject.transform.childCount > 0)
        {
            foreach (Transform obj in transform)
            {
                if (obj.name.Equals("Trigger"))
                {
                    obj.transform.position = new Vector3(obj.transform.position.x, obj.transform.position.y, obj.transform.position.z);
                }
            }
        }
    }
}
