/*
 * While the primary mouse button or touch is held, the object turns each frame toward the
 * pointer's world position. Start first moves the Rigidbody2D's center of mass to com.
 */
using UnityEngine;

public class FaceTouchPos : MonoBehaviour {

    public Camera mainCamera;
    public Vector2 com;
    public float turnSpeed = 1;

    private Rigidbody2D rb;

    // Use this for initialization
    void Start () {
        rb = GetComponent<Rigidbody2D>();
        rb.centerOfMass = com;
    }
	
	// Update is called once per frame
	void Update () {
        FaceTouchPosition();
	}

    private void FaceTouchPosition()
    {
        if (Input.GetMouseButton(0))
        {
            var worldPos = Input.mousePosition;
            worldPos = mainCamera.ScreenToWorldPoint(worldPos);

            worldPos.x = worldPos.x - transform.position.x;
            worldPos.y = worldPos.y - transform.position.y;
            // Atan2 of the offset gives the angle from the +X axis; a pointer straight above
            // yields 90 degrees about Z.
            float radians = Mathf.Atan2(worldPos.y, worldPos.x);
            float angle = radians * Mathf.Rad2Deg;

            Quaternion rotation = Quaternion.AngleAxis(angle, Vector3.forward);
            // With turnSpeed 1 at 60 fps, each frame covers about 1.6% of the remaining gap, so
            // turning slows near the target.
            transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * turnSpeed);
        }
    }
}
