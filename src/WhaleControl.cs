/*
 * Moves the whale each frame in one of two modes. Auto mode advances it by speed per frame, steers
 * vertically by flipping the Rigidbody2D gravity sign, and drives mouth animation from a second
 * touch; manual mode shifts the transform with WASD within vertical limits.
 */
using UnityEngine;


public class WhaleControl : MonoBehaviour {

    public float speed;
    public bool autoMode = false; // chế độ chạy tự động
    public Camera mainCamera;
    private Rigidbody2D rb;

    // Use this for initialization
    void Start () {
        rb = GetComponent<Rigidbody2D>();
	}
	
	// Update is called once per frame
	void Update () {
        // Without a Rigidbody2D found in Start, no input is handled at all.
        if (rb == null) return;
        Vector3 position = transform.position;
        Vector3 screenPoint = mainCamera.ScreenToWorldPoint(new Vector3(0, Screen.height, 0));
        int n = Input.touchCount;
        if(autoMode)
        {
            // Added once per frame, not scaled by time, so distance per second follows the frame
            // rate.
            position.x += speed;
            transform.position = position;
            
            if (n > 1)
            {
                if (Input.GetTouch(1).phase == TouchPhase.Began)
                {
                    GetComponent<Animator>().SetTrigger("Opening Mouth");
                }
                // Zero gravity while a second finger is down stops vertical acceleration; existing
                // velocity is kept.
                rb.gravityScale = 0;
            }
            else
            {
                GetComponent<Animator>().SetTrigger("Closing Mouth");
                if (Input.GetMouseButtonDown(0))
                {
                    // Negative gravity lifts the whale while pressed; release flips it to sink.
                    rb.gravityScale = -3;
                }

                if (Input.GetMouseButtonUp(0))
                {
                    rb.gravityScale = 3;
                }
            }
            
           
        }
        else
        {
            if (Input.GetKey(KeyCode.A))
            {
                position.x -= speed;
                transform.position = position;
            }
            if (Input.GetKey(KeyCode.D))
            {
                position.x += speed;
                transform.position = position;
            }
            if (Input.GetKey(KeyCode.W))
            {
                if (transform.position.y < 5.2f)
                {
                    position.y += speed;
                    transform.position = position;
                }
            }
            if (Input.GetKey(KeyCode.S))
            {
                if (transform.position.y > -4.6f)
                {
                    position.y -= speed;
                    transform.position = position;
                }
            }
        }
		
	}
}
