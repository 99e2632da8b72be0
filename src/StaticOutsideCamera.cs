/*
 * Freezes this body while it is far from the player and unfreezes it when the player comes near.
 */
using UnityEngine;

public class StaticOutsideCamera : MonoBehaviour
{
    public Camera mainCamera;
    public GameObject player;
    public float fartherThanDistance = 10f;
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (player == null) return;
        // Distance is measured in x and y only, so z offsets are ignored.
        float distance = Vector2.Distance(transform.position, player.transform.position);

        // freeze x coords if not visible
        if (Mathf.Abs(distance) > fartherThanDistance)
        {
            // A static body is not moved by gravity or forces. The ship spawner sets the threshold
            // to 17 units.
            gameObject.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
        }

        if (Mathf.Abs(distance) <= fartherThanDistance)
        {
            gameObject.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
        }
    }
}
