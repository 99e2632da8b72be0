/*
 * Chases the player on every physics step. Each step it moves toward the player's position plus
 * followOffset, one unit higher, and can turn to face that point. If it falls more than 150 units
 * away, it jumps back to 150 units behind that target. Its mouth opens while the player is 5 to 15
 * units away. When the player leaves that band, the mouth closes with a chomp sound. If the player
 * has come closer than 5 units at that moment, the player is deactivated and the game ends.
 * mouthOpen carries the mouth state between steps, so eating requires the mouth to have opened on
 * an earlier step.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class SharkControl : MonoBehaviour
{

    public float moveSpeed = 20f;
    public float turnSpeed = 5f;
    public bool moveEnabled = true;

    public AudioClip chomp;
    public AudioClip omnom;

    [Tooltip("How close this object should try to get to the target plus the offset before stopping.")]
    public float followRadius;
    [Tooltip("Optional offset from the target's position to move towards.")]
    public Vector3 followOffset;
    [Tooltip("Speed to move towards the target.")]
    public float followSpeed;
    [Tooltip("True if this object should rotate to face the target.")]
    public bool lookAtTarget;
    [Tooltip("Speed to rotate towards the target.")]
    public float lookSpeed;
    [Tooltip("True if the Y Axis should be used as the 2D forward axis. (Defaults to X Axis)")]
    public bool lookWithY;

    private bool mouthOpen;
    protected Rigidbody2D rb;
    protected GameObject player;
    protected Camera mainCamera;

    // Use this for initialization
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        player = GameObject.FindGameObjectWithTag("Player");
        mainCamera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
    }

    void FixedUpdate()
    {
        // Only reached once the player object is destroyed. The close trigger is then set again on
        // every step.
        if (player == null)
        {
            gameObject.GetComponent<Animator>().SetTrigger("Closing mouth");
            return;
        }

        if (!moveEnabled)
        {
            return;
        }

        Vector3 target = player.transform.position + followOffset;
        target.y += 1;

        if (Vector3.Distance(transform.position, target) > followRadius)
        {
            // followSpeed is a distance per physics step, not per second, because it is not
            // multiplied by a time delta.
            transform.position = Vector3.MoveTowards(transform.position, target, followSpeed);
        }

        if (lookAtTarget)
        {
            Quaternion targetRotation = Quaternion.LookRotation(Vector3.forward, target - transform.position);

            if (!lookWithY)
            {
                // LookRotation points the local Y axis at the target, so an extra 90 degrees turns
                // the X axis toward it instead.
                targetRotation *= Quaternion.Euler(0f, 0f, 90f);
            }
            transform.rotation = Quaternion.RotateTowards(transform.rotation, targetRotation, lookSpeed);

        }

        float distanceToPlayer = Vector2.Distance(transform.position, player.transform.position);
        // For example, with the player at x 500 and no offset, the shark is placed at x 350, one
        // unit above the player.
        if (distanceToPlayer > 150)
        {
            target.x -= 150;
            transform.position = target;
        }

        if (distanceToPlayer <= 15f && distanceToPlayer >=  5f)
            {
                if (mouthOpen == false)
                {
                    // A slow player, with x velocity under 2, makes the opening animation play at
                    // double speed. The speed is reset to 1 when the mouth closes.
                    if (player.GetComponent<Rigidbody2D>().velocity.x < 2)
                    {
                        gameObject.GetComponent<Animator>().speed = 2;
                    }
                    gameObject.GetComponent<Animator>().SetTrigger("Opening mouth");
                    mouthOpen = true;
                }
            }
            else if (mouthOpen == true)
            {
                gameObject.GetComponent<Animator>().speed = 1;
                gameObject.GetComponent<Animator>().SetTrigger("Closing mouth");
                AudioManager.Instance.PlayUiFx(chomp);
            
                if (distanceToPlayer < 5f)
                {
                    player.gameObject.SetActive(false);
                    // Deactivating the player does not null the reference, so this flag is what
                    // stops all later steps.
                    moveEnabled = false;

                    AudioManager.Instance.PlayUiFx(omnom);
                    GameManager.Instance.GameOver();
                }

                mouthOpen = false;
            }
        

    }
}
