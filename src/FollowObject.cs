/*
 * Each LateUpdate, after the player has moved, places this object at the player's X and Y plus
 * offsets, keeping its own Z.
 */
using UnityEngine;

public class FollowObject : MonoBehaviour {

    public GameObject player;
    public float offsetX;
    public float offsetY;

    void LateUpdate()
    {
        if (player == null) return;

        transform.position = new Vector3(player.transform.position.x + offsetX,
            player.transform.position.y + offsetY, transform.position.z);
    }
}
