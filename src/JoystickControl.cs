/*
 * Moves a Rigidbody2D player each physics step from an on-screen joystick and boost button, both
 * found in the scene by InitControls at Start. While autoMove is set, it instead drives the body
 * right at a fixed speed and pins the shark behind it. Otherwise it picks a gravity scale from
 * moveEnabled and the fly-mode flag, adds half the stick input to the current velocity (boosted
 * while the button is held), clamps each axis and eases the rotation toward the stick. The first
 * boosted step of a press calls HandleDash, whose jump flag is read later in the same step.
 */
using UnityEngine;

public class JoystickControl : MonoBehaviour{

	[HideInInspector]public float turnSpeed;
	[HideInInspector]public Rigidbody2D rb;

	public float originalTurnSpeed = 5.0f;
	public GameObject shark;
	public float moveSpeedMultiplier = 1.0f;
	public float maxVelocityX = 20f;
	public float maxVelocityY = 20f;
	public bool moveEnabled = true;
	public bool autoMove = true;

	public float mBoostMultiplier = 3f;

	[SerializeField]
	private GameObject dashFx;
	private EZObjectPools.EZObjectPool objectPool;

	public float dashFxWidth = 8f;

	private bool jump;

	protected Joystick joystick;
	protected JoyButton joybutton;
	protected bool forceAdded;
	private float timeStamp;

	public void InitControls(){
		joystick = FindObjectOfType<Joystick>();
		joybutton = FindObjectOfType<JoyButton>();
		rb = GetComponent<Rigidbody2D>();
		turnSpeed = originalTurnSpeed;
	}

	/// <summary>
	/// Casts along the facing direction and takes the nearest hit under 10 units as the dash
	/// length, defaulting to 10; tube-bottom colliders in range are exploded instead of shortening
	/// the dash. Nothing moves unless the pool yields an object.
	/// </summary>
	private void HandleDash() {
		float distToHit = 10f;
		var raycast = Physics2D.RaycastAll (transform.position, transform.right);
		for (int i = 0; i < raycast.Length; i++) {
			var hit = raycast [i];
			if (hit.collider != null && hit.distance < 10f) {
				if (hit.collider.name.Equals("tube_bottom(Clone)")) {
					hit.collider.gameObject.GetComponent<ExplodeOnCollide> ()._explodable.explode ();
				} else {
					distToHit = Mathf.Min (distToHit, hit.distance);
				}
			}
		}

		Vector3 whereToFire = transform.position;
		Quaternion rotation = transform.localRotation;

		GameObject prefab;
		objectPool.TryGetNextObject (transform.position, Quaternion.identity, out prefab);
		if (prefab != null) {
			ParticleSystem ps = prefab.GetComponent<ParticleSystem> ();
			ParticleSystem.ShapeModule shapeModule = ps.shape;
			// The effect spans twice the dash: a hit 4 units ahead gives a length of 8 while the
			// body jumps 4 units forward.
			shapeModule.length = distToHit * 2;
			transform.position += transform.right * distToHit;

			prefab.transform.localRotation = rotation;
			GameManager.Instance.DecreaseBoost (0.1f);

			float angle = this.rb.transform.rotation.eulerAngles.z;

			// Tests the position from before the dash: y strictly between 14 and 18 together with
			// a z rotation between 0 and 180 degrees sets jump.
			if (whereToFire.y < 18 && whereToFire.y > 14 && angle > 0 && angle < 180) {
				this.jump = true;
			}
		}

		return;

	}

	private void Awake() {
		objectPool = EZObjectPools.EZObjectPool.CreateObjectPool (this.dashFx, "Bubble-dashes", 20, false, true, false);
	}

	void Start () {
		InitControls();
	}

	void FixedUpdate(){
		this.jump = false;
		if (autoMove) {
			// Autorun the shark
			rb.velocity = Vector2.right * 18.2f;
			// The shark stays 100 units left of the player at a fixed height, and no input is
			// read.
			shark.transform.position = new Vector3 (this.transform.position.x - 100, 7.22f, shark.transform.position.z);
			return;
		}
		if(rb == null || joystick == null) return;
		
		Vector3 dir = Vector3.right * joystick.Horizontal + Vector3.up * joystick.Vertical;
		float jumpGravityScale = PlayerMorphUtil.Instance.characterJumpGravity;


		if (!moveEnabled) {
			if (this.rb.velocity.y >= 0 && this.rb.gravityScale != jumpGravityScale) {
				this.rb.gravityScale = jumpGravityScale;
			}
		}

		if (!moveEnabled) {
			if (this.rb.velocity.y < 0 && this.rb.gravityScale == jumpGravityScale) {
				this.rb.gravityScale = 1.2f;
			}
		}

		// If on fly mode, set defaultgravity
		if (moveEnabled && PlayerMorphUtil.Instance.isFlyMode && this.rb.gravityScale != 1.2f) {
			this.rb.gravityScale = 1.2f;
		// Else, set the swim mode gravity
		} else if (moveEnabled && !PlayerMorphUtil.Instance.isFlyMode && this.rb.gravityScale != 0.5f) {
			this.rb.gravityScale = 0.5f;
		}
		
		// AddForce Moving Controls
		if (moveEnabled) {
			float x = (joystick.Horizontal / 2) * moveSpeedMultiplier;
			float y = (joystick.Vertical / 2) * moveSpeedMultiplier;

			Vector2 moveDirection = rb.velocity;
			// The full multiplier needs boost power above 0.1, but the boosted branches run for
			// any power above 0, so low power drains boost at multiplier 1.
			float boostMultiplier = GameManager.Instance.boostPower > 0.1f ? mBoostMultiplier : 1;
			if (Mathf.Abs (x) > 0) {
				// when boost is on
				if (joybutton.pressed && GameManager.Instance.boostPower > 0) {
					GameManager.Instance.DecreaseBoost();
					// forceAdded limits the dash to once per press; it clears only on a step with
					// horizontal input where boosting does not apply.
					if (!forceAdded) {
						forceAdded = true;

						// small bubble cloud dash, only works in water
						if (GameManager.Instance.playerInWater && GameManager.Instance.boostPower > 0.1f) {
							this.HandleDash();
						}
					}
					moveDirection += new Vector2 (x * boostMultiplier, 0);
				}
				// moving without boost
				else {
					// reset forceAdded to make the dash work again
					if (forceAdded) {
						forceAdded = false;
					}
					moveDirection += new Vector2 (x, 0);
				}

				// Clamps to ±maxVelocityX and keeps the sign, so with 20 a velocity of -23 becomes
				// -20; this runs only on steps with horizontal input.
				if (Mathf.Abs (moveDirection.x) >= maxVelocityX) {
					if (moveDirection.x < 0) {
						moveDirection.x = -maxVelocityX;
					}
					if (moveDirection.x >= 0) {
						moveDirection.x = maxVelocityX;
					}
				}
			}
			if (Mathf.Abs (y) > 0) {
				if (joybutton.pressed && GameManager.Instance.boostPower > 0) {
					moveDirection += new Vector2(0, y * boostMultiplier);
				} else {
					moveDirection += new Vector2(0, y);
				}

				if (Mathf.Abs (moveDirection.y) >= maxVelocityY) {
					if (moveDirection.y < 0) {
						moveDirection.y = -maxVelocityY;
					}
					if (moveDirection.y >= 0) {
						moveDirection.y = maxVelocityY;
					}
				}
			}

			// When moving, increase boost slowly
			if (Mathf.Abs (joystick.Horizontal) > 0 || Mathf.Abs (joystick.Vertical) > 0) {
				GameManager.Instance.IncreaseBoost ();
			}
			if (jump) {
				// Scales both axes by the jump meter times 1.5, so a meter of 2 triples the
				// velocity, then spends 5 from the meter.
				moveDirection = moveDirection * GameManager.Instance.JumpMeter * 1.5f;
				GameManager.Instance.DecreaseJumpMeter(5);
			}
			rb.velocity = moveDirection;
		}

		if(dir != Vector3.zero){
			// Mirror fix
			// Mathf.Atan2(y, x) * 180 / PI = Degree
			float z = Mathf.Atan2(joystick.Vertical, joystick.Horizontal) * Mathf.Rad2Deg;
			Quaternion rotation = Quaternion.AngleAxis(z, Vector3.forward);
			transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * turnSpeed);
		}
	}
}
