/*
 * While the mouse button or a touch is held, each physics step points the body's velocity at the
 * pointer's world position, scales the speed by the camera-to-pointer distance and caps the offset
 * on each axis; when released, it only slows the animation to 0.2.
 */
using UnityEngine;

public class MoveTowardsTouch : MonoBehaviour {

	public Camera mainCamera;
	public float moveSpeed = 2f;
	public bool moveEnabled = true;
	public Vector3 pos;
	public float multiplier = 5f;

	Animator animator;
	Rigidbody2D rb;
	float speed;
	float maxDistance = 5.44f;
	private float maxTouchDistance = 10f;

	void Start () {
		animator = GetComponentsInChildren<Animator>()[0];
		rb = GetComponent<Rigidbody2D>();
	}

	/*
	 * Move shark towards mouse click
	 */
	void FixedUpdate () {
		if (rb == null) {
			return;
		}
		if (Input.GetMouseButton(0) && moveEnabled) {
			rb.angularVelocity = 0;
			pos = Input.mousePosition;
			pos.z = transform.position.z - mainCamera.transform.position.z;
			pos = mainCamera.ScreenToWorldPoint(pos);
			// Distance is measured from the camera, not the body, and is capped at 5.44, so speed
			// tops out at 5.44 times moveSpeed times deltaTime.
			float distance = Vector2.Distance(mainCamera.transform.position, pos);
			if (distance >= maxDistance) {
				distance = maxDistance;
			}
			speed = distance * moveSpeed * Time.deltaTime;
			if (animator != null) {
				animator.speed = speed * distance;
			}
			var direction = pos - transform.position;

			// prevent the shark from moving too fast if the user touch the screen too far away from the shark
			if (Mathf.Abs(direction.x) >= maxTouchDistance) {
				if (direction.x < 0) {
					direction.x = -maxTouchDistance;
				} else if (direction.x > 0) {
					direction.x = maxTouchDistance;
				}
			}
			if (Mathf.Abs(direction.y) >= maxTouchDistance) {
				if (direction.y < 0) {
					direction.y = -maxTouchDistance;
				} else if (direction.y > 0) {
					direction.y = maxTouchDistance;
				}
			}
			// For example, a pointer 15 units right of the body has x capped to 10, giving a
			// velocity.x of 10 times speed times multiplier.
			rb.velocity = direction * speed * multiplier;
		}
		else {
			if (animator != null) {
				animator.speed = 0.2f;
			}
		}
	}
}
