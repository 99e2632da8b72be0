/*
 * Switches the tagged player between six fish forms, each with a swimming and a flying variant, by
 * showing one pre-made model under the player root and retuning the root's collider, mass, move
 * speed, jump gravity, trail, flashing tag sprite, eat and ouch sounds and the EnemyController's
 * enemy types. Awake copies every model prefab and hides the copies, and Start finds the player
 * root and tag line, so the To methods rely on both having run. Fly raises the shared timer and
 * calls the matching flying method. That method's EnableFlyMode coroutine counts the timer down
 * once per second on screen and then calls Swim, which returns to the swimming form of the same
 * fish. That form's DisableFlyMode drops a wings object because isFlyMode is still set at that
 * point.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public partial class PlayerMorphUtil : MonoBehaviour {
	/// <summary>
	/// Global access point set in Awake; a later copy of this component destroys its own game
	/// object.
	/// </summary>
	public static PlayerMorphUtil Instance;
	/// <summary>
	/// Each model field starts as a prefab reference and is replaced in Awake by a hidden scene
	/// copy, one per swimming and flying form.
	/// </summary>
	public GameObject whale;
	public GameObject flyWhale;

	public GameObject flyPike;
	public GameObject pike;

	/// <summary>
	/// Root object tagged Player, found in Start; it carries the BoxCollider2D, Rigidbody2D and
	/// JoystickControl that every form retunes, and the models are parented under it.
	/// </summary>
	public GameObject player;
	/// <summary>
	/// Prefab copied by DropWings each time a flight ends.
	/// </summary>
	public GameObject wings;

	public GameObject goldfish;
	public GameObject flyGoldfish;

	public GameObject orca;
	public GameObject flyOrca;

	public GameObject sailfish;
	public GameObject flySailfish;

	public GameObject shark;
	public GameObject flyShark;

	/// <summary>
	/// Played by Puff when a flying form starts; waterPuff is spawned by WaterPuff as a child of
	/// the player.
	/// </summary>
	public ParticleSystem smokePuff;
	public ParticleSystem waterPuff;

	// the tags of players for that line that flashes
	public Sprite pikeTag;
	public Sprite whaleTag;
	public Sprite goldfishTag;
	public Sprite orcaTag;
	public Sprite sailfishTag;
	public Sprite sharkTag;

	public AudioClip goldfishEatSound;
	public AudioClip pikeEatSound;
	public AudioClip sailfishEatSound;
	public AudioClip orcaEatSound;
	public AudioClip whaleEatSound;
	public AudioClip sharkEatSound;

	public AudioClip goldfishOuchSound;
	public AudioClip pikeOuchSound;
	public AudioClip sailfishOuchSound;
	public AudioClip orcaOuchSound;
	public AudioClip whaleOuchSound;
	public AudioClip sharkOuchSound;

	/// <summary>
	/// Found in Start by the line-whale tag; every form swaps its Image sprite, and the null checks
	/// let forms switch in a scene without that tag.
	/// </summary>
	public GameObject linePlayerTag;

	public Text timerCountText;
	/// <summary>
	/// Remaining flying seconds, raised by Fly and lowered by EnableFlyMode in whole steps, so a
	/// value such as 3 shows as the text 3.
	/// </summary>
	public volatile float timer;

	[HideInInspector]
	public bool isFlyMode;

	/// <summary>
	/// Holds this default until a swimming form sets it; flying forms leave the last swimming value
	/// in place, e.g. 2.8 while a pike flies.
	/// </summary>
	public float characterJumpGravity = 2.5f;

	/// <summary>
	/// Current form, read by Fly and Swim to pick the other variant of the same fish.
	/// </summary>
	public PlayerType playerType;

	[SerializeField]
	private GameObject playerTrail;

	void Awake() {
		if (Instance == null)
			Instance = this;
		else {
			Destroy (this.gameObject);
		}

		// Instantiate returns a scene copy, so from here on each field points at its hidden copy
		// and the To methods show and reuse these copies instead of creating new ones.
		whale = Instantiate (whale);
		whale.SetActive (false);

		flyWhale = Instantiate (flyWhale);
		flyWhale.SetActive (false);

		pike = Instantiate (pike);
		pike.SetActive (false);

		goldfish = Instantiate (goldfish);
		goldfish.SetActive (false);

		flyGoldfish = Instantiate (flyGoldfish);
		flyGoldfish.SetActive (false);

		flyPike = Instantiate (flyPike);
		flyPike.SetActive (false);

		orca = Instantiate (orca);
		orca.SetActive (false);

		flyOrca = Instantiate (flyOrca);
		flyOrca.SetActive (false);

		sailfish = Instantiate (sailfish);
		sailfish.SetActive (false);

		flySailfish = Instantiate (flySailfish);
		flySailfish.SetActive (false);

		shark = Instantiate (shark);
		shark.SetActive (false);

		flyShark = Instantiate (flyShark);
		flyShark.SetActive (false);
	}

	// Use this for initialization
	void Start () {
		// Both lookups happen here rather than in Awake, so any To method called before Start
		// would have no root to parent models to.
		player = GameObject.FindGameObjectWithTag ("Player");
		linePlayerTag = GameObject.FindGameObjectWithTag ("line-whale");	
	}

	/// <summary>
	/// Swimming whale: hides the current model, shows and places the whale copy, then retunes
	/// physics, speed, sprite, enemy types, gravity, sounds and trail.
	/// </summary>
	public void ToWhale() {
		// Runs before the new model is shown, because it deactivates every child of the root not
		// tagged bite-trigger or player-trail, which includes this model if it was parented by an
		// earlier switch.
		DestroyCurrent ();

		// The local player is the model being shown; this.player is the root that holds the
		// physics components.
		GameObject player = whale;
		player.SetActive (true);
		// Assigning parent keeps the world pose, so position, scale and rotation are then set
		// locally to place the model the same way on every switch.
		player.transform.parent = this.player.gameObject.transform;
		player.transform.localPosition = new Vector3 (3.2f, -1.13f);
		player.transform.localScale = new Vector3 (1, 1, 1);
		player.transform.localRotation = Quaternion.identity;

		// Sets movement from whether the player is in water, and drops wings if this call ends a
		// flight.
		DisableFlyMode ();

		// set rigidbody transforms

		this.player.GetComponent<BoxCollider2D> ().size = new Vector2 (10, 2.3f);
		this.player.GetComponent<BoxCollider2D> ().offset = new Vector2(-3, 0.4f);
		// Mass follows the form's size, from 5 for the goldfish up to 100 for the shark.
		this.player.GetComponent<Rigidbody2D> ().mass = 20;

		// Swimming speeds are several times the flying ones; the flying whale uses 1.5 against 10
		// here.
		this.player.GetComponent<JoystickControl> ().moveSpeedMultiplier = 10f;

		if(linePlayerTag != null)
			linePlayerTag.GetComponent<Image> ().sprite = whaleTag;

		// The EnemyController singleton is retargeted on every form change, so it has to exist
		// before any To method runs.
		EnemyController.Instance.enemyType = EnemyController.EnemyType.SHARK;
		EnemyController.Instance.secondaryEnemyType = EnemyController.EnemyType.ORCA;

		playerType = PlayerType.WHALE;

		// Only swimming forms set jump gravity.
		characterJumpGravity = 2f;

		AudioManager.Instance.SetEatAudioClip (whaleEatSound);
		AudioManager.Instance.SetOuchAudioClip (whaleOuchSound);

		// Pushes the trail 6.17 units back and enlarges it to match the long whale model.
		playerTrail.transform.localPosition = new Vector3 (-6.17f, 0.51f, 0);
		playerTrail.transform.localScale = new Vector3 (1.5f, 1.5f, 1.5f);
	}

	/// <summary>
	/// Flying whale: same placement, collider and mass as the swimming whale, but it starts the
	/// EnableFlyMode countdown instead of DisableFlyMode and moves at 1.5.
	/// </summary>
	public void ToFlyingWhale(float seconds) {
		DestroyCurrent ();

		GameObject player = flyWhale;
		player.SetActive (true);
		player.transform.parent = this.player.gameObject.transform;
		player.transform.localPosition = new Vector3 (3.2f, -1.13f);
		player.transform.localScale = new Vector3 (1, 1, 1);
		player.transform.localRotation = Quaternion.identity;

		// The coroutine runs up to its first yield right away, so the puff, movement flag,
		// isFlyMode and first timer text come before the rest of this method; Fly sets timer first
		// so the countdown has seconds to run.
		StartCoroutine (EnableFlyMode ());

		// set rigidbody transforms

		this.player.GetComponent<BoxCollider2D> ().size = new Vector2 (10, 2.3f);
		this.player.GetComponent<BoxCollider2D> ().offset = new Vector2(-3, 0.4f);
		this.player.GetComponent<Rigidbody2D> ().mass = 20;

		this.player.GetComponent<JoystickControl> ().moveSpeedMultiplier = 1.5f;

		if(linePlayerTag != null)
			linePlayerTag.GetComponent<Image> ().sprite = whaleTag;

		EnemyController.Instance.enemyType = EnemyController.EnemyType.SHARK;
		EnemyController.Instance.secondaryEnemyType = EnemyController.EnemyType.ORCA;

		// When the countdown ends, Swim maps this value back to ToWhale.
		playerType = PlayerType.FLYING_WHALE;

		AudioManager.Instance.SetEatAudioClip (whaleEatSound);
		AudioManager.Instance.SetOuchAudioClip (whaleOuchSound);

		playerTrail.transform.localPosition = new Vector3 (-6.17f, 0.51f, 0);
		playerTrail.transform.localScale = new Vector3 (1.5f, 1.5f, 1.5f);
	}

	/// <summary>
	/// Swimming pike: the model is scaled down to 0.64054 and the collider is shifted about 1.46
	/// units back to match it.
	/// </summary>
	public void ToPike() {
		DestroyCurrent ();

		GameObject player = pike;
		player.SetActive (true);
		player.transform.parent = this.player.gameObject.transform;
		player.transform.localPosition = new Vector3 (0.27f, 0);
		player.transform.localScale = new Vector3 (0.64054f, 0.64054f, 1);
		player.transform.localRotation = Quaternion.identity;

		DisableFlyMode ();

		// set rigidbody transforms

		this.player.GetComponent<BoxCollider2D> ().size = new Vector2 (6.647f, 1.55f);
		this.player.GetComponent<BoxCollider2D> ().offset = new Vector2(-1.462071f, 0.0f);
		this.player.GetComponent<Rigidbody2D> ().mass = 9.9f;

		// Pike and goldfish share a swimming speed of 7.
		this.player.GetComponent<JoystickControl> ().moveSpeedMultiplier = 7f;

		if(linePlayerTag != null)
			linePlayerTag.GetComponent<Image> ().sprite = pikeTag;

		EnemyController.Instance.enemyType = EnemyController.EnemyType.SAILFISH;
		EnemyController.Instance.secondaryEnemyType = EnemyController.EnemyType.GOLDFISH;

		playerType = PlayerType.PIKE;

		characterJumpGravity = 2.8f;

		AudioManager.Instance.SetEatAudioClip (pikeEatSound);
		AudioManager.Instance.SetOuchAudioClip (pikeOuchSound);

		playerTrail.transform.localPosition = new Vector3 (-2.67f, 0);
		playerTrail.transform.localScale = new Vector3 (1, 1, 1);
	}

	/// <summary>
	/// Flying pike: same placement, collider and mass as ToPike, moving at 1.5 and keeping the
	/// pike's jump gravity.
	/// </summary>
	public void ToFlyingPike(float seconds) {
		DestroyCurrent ();

		GameObject player = flyPike;
		player.SetActive (true);
		player.transform.parent = this.player.gameObject.transform;
		player.transform.localPosition = new Vector3 (0.27f, 0);
		player.transform.localScale = new Vector3 (0.64054f, 0.64054f, 1);
		player.transform.localRotation = Quaternion.identity;

		StartCoroutine (EnableFlyMode ());

		// set rigidbody transforms

		this.player.GetComponent<BoxCollider2D> ().size = new Vector2 (6.647f, 1.55f);
		this.player.GetComponent<BoxCollider2D> ().offset = new Vector2(-1.462071f, 0.0f);
		this.player.GetComponent<Rigidbody2D> ().mass = 9.9f;

		this.player.GetComponent<JoystickControl> ().moveSpeedMultiplier = 1.5f;

		if(linePlayerTag != null)
			linePlayerTag.GetComponent<Image> ().sprite = pikeTag;

		EnemyController.Instance.enemyType = EnemyController.EnemyType.SAILFISH;
		EnemyController.Instance.secondaryEnemyType = EnemyController.EnemyType.GOLDFISH;

		playerType = PlayerType.FLYING_PIKE;

		AudioManager.Instance.SetEatAudioClip (pikeEatSound);
		AudioManager.Instance.SetOuchAudioClip (pikeOuchSound);

		playerTrail.transform.localPosition = new Vector3 (-2.67f, 0);
		playerTrail.transform.localScale = new Vector3 (1, 1, 1);
	}

	/// <summary>
	/// Swimming goldfish: the smallest collider, 3 by 1.7, with the model at the root's origin.
	/// </summary>
	public void ToGoldfish() {
		DestroyCurrent ();

		GameObject player = goldfish;
		player.SetActive (true);
		player.transform.parent = this.player.gameObject.transform;
		player.transform.localPosition = new Vector3 (0, 0);
		player.transform.localScale = new Vector3 (1, 1, 1);
		player.transform.localRotation = Quaternion.identity;

		DisableFlyMode ();

		// set rigidbody transforms

		this.player.GetComponent<BoxCollider2D> ().size = new Vector2 (3, 1.7f);
		this.player.GetComponent<BoxCollider2D> ().offset = new Vector2(-0.6f, 0);
		this.player.GetComponent<Rigidbody2D> ().mass = 5;

		this.player.GetComponent<JoystickControl> ().moveSpeedMultiplier = 7f;

		if(linePlayerTag != null)
			linePlayerTag.GetComponent<Image> ().sprite = goldfishTag;

		EnemyController.Instance.secondaryEnemyType = EnemyController.EnemyType.SHRIMP;
		EnemyController.Instance.enemyType = EnemyController.EnemyType.PIKE;

		playerType = PlayerType.GOLDFISH;

		characterJumpGravity = 2.1f;

		AudioManager.Instance.SetEatAudioClip (goldfishEatSound);
		AudioManager.Instance.SetOuchAudioClip (goldfishOuchSound);

		playerTrail.transform.localPosition = new Vector3 (-0.06f, -0.42f);
		playerTrail.transform.localScale = new Vector3 (1, 1, 1);
	}

	/// <summary>
	/// Flying goldfish: unlike the other pairs, its mass differs from the swimming form, 4.5
	/// against 5.
	/// </summary>
	public void ToFlyingGoldfish(float seconds) {
		DestroyCurrent ();

		GameObject player = flyGoldfish;
		player.SetActive (true);
		player.transform.parent = this.player.gameObject.transform;
		player.transform.localPosition = new Vector3 (0, 0);
		player.transform.localScale = new Vector3 (1, 1, 1);
		player.transform.localRotation = Quaternion.identity;

		StartCoroutine (EnableFlyMode ());

		// set rigidbody transforms

		this.player.GetComponent<BoxCollider2D> ().size = new Vector2 (3, 1.7f);
		this.player.GetComponent<BoxCollider2D> ().offset = new Vector2(-0.6f, .0f);
		this.player.GetComponent<Rigidbody2D> ().mass = 4.5f;

		this.player.GetComponent<JoystickControl> ().moveSpeedMultiplier = 1.5f;

		if(linePlayerTag != null)
			linePlayerTag.GetComponent<Image> ().sprite = goldfishTag;

		EnemyController.Instance.secondaryEnemyType = EnemyController.EnemyType.SHRIMP;
		EnemyController.Instance.enemyType = EnemyController.EnemyType.PIKE;

		playerType = PlayerType.FLYING_GOLDFISH;

		AudioManager.Instance.SetEatAudioClip (goldfishEatSound);
		AudioManager.Instance.SetOuchAudioClip (goldfishOuchSound);

		playerTrail.transform.localPosition = new Vector3 (-0.06f, -0.42f);
		playerTrail.transform.localScale = new Vector3 (1, 1, 1);
	}

	/// <summary>
	/// Swimming orca: collider 7 by 2, mass 10, speed 9 and jump gravity 2.2.
	/// </summary>
	public void ToOrca() {
		DestroyCurrent ();

		GameObject player = orca;
		player.SetActive (true);
		player.transform.parent = this.player.gameObject.transform;
		player.transform.localPosition = new Vector3 (0.04f, -0.13f);
		player.transform.localScale = new Vector3 (1, 1, 1);
		player.transform.localRotation = Quaternion.identity;

		DisableFlyMode ();

		// set rigidbody transforms

		this.player.GetComponent<BoxCollider2D> ().size = new Vector2 (7f, 2f);
		this.player.GetComponent<BoxCollider2D> ().offset = new Vector2(-1.2f, 0.1f);
		this.player.GetComponent<Rigidbody2D> ().mass = 10f;

		this.player.GetComponent<JoystickControl> ().moveSpeedMultiplier = 9f;

		if(linePlayerTag != null)
			linePlayerTag.GetComponent<Image> ().sprite = orcaTag;

		EnemyController.Instance.secondaryEnemyType = EnemyController.EnemyType.SAILFISH;
		EnemyController.Instance.enemyType = EnemyController.EnemyType.WHALE;

		playerType = PlayerType.ORCA;

		characterJumpGravity = 2.2f;

		AudioManager.Instance.SetEatAudioClip (orcaEatSound);
		AudioManager.Instance.SetOuchAudioClip (orcaOuchSound);

		playerTrail.transform.localPosition = new Vector3 (-4.82f, 0);
		playerTrail.transform.localScale = new Vector3 (1.5f, 1.5f, 1.5f);
	}

	/// <summary>
	/// Flying orca: same body as ToOrca with move speed 1.2.
	/// </summary>
	public void ToFlyingOrca(float seconds) {
		DestroyCurrent ();

		GameObject player = flyOrca;
		player.SetActive (true);
		player.transform.parent = this.player.gameObject.transform;
		player.transform.localPosition = new Vector3 (0.04f, -0.13f);
		player.transform.localScale = new Vector3 (1, 1, 1);
		player.transform.localRotation = Quaternion.identity;

		StartCoroutine (EnableFlyMode ());

		// set rigidbody transforms

		this.player.GetComponent<BoxCollider2D> ().size = new Vector2 (7f, 2f);
		this.player.GetComponent<BoxCollider2D> ().offset = new Vector2(-1.2f, 0.1f);
		this.player.GetComponent<Rigidbody2D> ().mass = 10f;

		this.player.GetComponent<JoystickControl> ().moveSpeedMultiplier = 1.2f;

		if(linePlayerTag != null)
			linePlayerTag.GetComponent<Image> ().sprite = orcaTag;

		EnemyController.Instance.secondaryEnemyType = EnemyController.EnemyType.SAILFISH;
		EnemyController.Instance.enemyType = EnemyController.EnemyType.WHALE;

		playerType = PlayerType.FLYING_ORCA;

		AudioManager.Instance.SetEatAudioClip (orcaEatSound);
		AudioManager.Instance.SetOuchAudioClip (orcaOuchSound);

		playerTrail.transform.localPosition = new Vector3 (-4.82f, 0);
		playerTrail.transform.localScale = new Vector3 (1.5f, 1.5f, 1.5f);
	}

	/// <summary>
	/// Swimming sailfish: same collider size as the pike but centred with no offset, and a 0.9
	/// model scale.
	/// </summary>
	public void ToSailfish() {
		DestroyCurrent ();

		GameObject player = sailfish;
		player.SetActive (true);
		player.transform.parent = this.player.gameObject.transform;
		player.transform.localPosition = new Vector3 (0.27f, 0);
		player.transform.localScale = new Vector3 (0.9f, 0.9f, 1);
		player.transform.localRotation = Quaternion.identity;

		DisableFlyMode ();

		// set rigidbody transforms

		this.player.GetComponent<BoxCollider2D> ().size = new Vector2 (6.647f, 1.55f);
		this.player.GetComponent<BoxCollider2D> ().offset = new Vector2(0, 0);
		this.player.GetComponent<Rigidbody2D> ().mass = 6;

		// Sailfish and whale share the top swimming speed below the shark, 10.
		this.player.GetComponent<JoystickControl> ().moveSpeedMultiplier = 10f;

		if(linePlayerTag != null)
			linePlayerTag.GetComponent<Image> ().sprite = sailfishTag;

		EnemyController.Instance.secondaryEnemyType = EnemyController.EnemyType.PIKE;
		EnemyController.Instance.enemyType = EnemyController.EnemyType.ORCA;

		playerType = PlayerType.SAILFISH;

		characterJumpGravity = 2.4f;

		AudioManager.Instance.SetEatAudioClip (sailfishEatSound);
		AudioManager.Instance.SetOuchAudioClip (sailfishOuchSound);

		playerTrail.transform.localPosition = new Vector3 (-3.2f, 0);
		playerTrail.transform.localScale = new Vector3 (1, 1, 1);
	}

	/// <summary>
	/// Flying sailfish: same body as ToSailfish and the fastest flying speed, 1.8.
	/// </summary>
	public void ToFlyingSailfish(float seconds) {
		DestroyCurrent ();

		GameObject player = flySailfish;
		player.SetActive (true);
		player.transform.parent = this.player.gameObject.transform;
		player.transform.localPosition = new Vector3 (0.27f, 0);
		player.transform.localScale = new Vector3 (0.9f, 0.9f, 1);
		player.transform.localRotation = Quaternion.identity;

		StartCoroutine (EnableFlyMode ());

		// set rigidbody transforms

		this.player.GetComponent<BoxCollider2D> ().size = new Vector2 (6.647f, 1.55f);
		this.player.GetComponent<BoxCollider2D> ().offset = new Vector2(0, 0);
		this.player.GetComponent<Rigidbody2D> ().mass = 6;

		this.player.GetComponent<JoystickControl> ().moveSpeedMultiplier = 1.8f;

		if(linePlayerTag != null)
			linePlayerTag.GetComponent<Image> ().sprite = sailfishTag;

		EnemyController.Instance.secondaryEnemyType = EnemyController.EnemyType.PIKE;
		EnemyController.Instance.enemyType = EnemyController.EnemyType.ORCA;

		playerType = PlayerType.FLYING_SAILFISH;

		AudioManager.Instance.SetEatAudioClip (sailfishEatSound);
		AudioManager.Instance.SetOuchAudioClip (sailfishOuchSound);

		playerTrail.transform.localPosition = new Vector3 (-3.2f, 0);
		playerTrail.transform.localScale = new Vector3 (1, 1, 1);
	}

	/// <summary>
	/// Swimming shark: the largest form, with collider 16 by 5, mass 100, speed 20 and the lowest
	/// jump gravity, 1.
	/// </summary>
	public void ToShark() {
		DestroyCurrent ();

		GameObject player = shark;
		player.SetActive (true);
		player.transform.parent = this.player.gameObject.transform;
		player.transform.localPosition = new Vector3 (0.04f, -0.13f);
		player.transform.localScale = new Vector3 (1, 1, 1);
		player.transform.localRotation = Quaternion.identity;

		DisableFlyMode ();

		// set rigidbody transforms

		this.player.GetComponent<BoxCollider2D> ().size = new Vector2 (16f, 5f);
		this.player.GetComponent<BoxCollider2D> ().offset = new Vector2(-2f, 0.3f);
		this.player.GetComponent<Rigidbody2D> ().mass = 100;

		this.player.GetComponent<JoystickControl> ().moveSpeedMultiplier = 20f;

		if(linePlayerTag != null)
			linePlayerTag.GetComponent<Image> ().sprite = sharkTag;

		// Only the secondary enemy type is assigned for the shark, so the primary one keeps the
		// value set by the form before.
		EnemyController.Instance.secondaryEnemyType = EnemyController.EnemyType.WHALE;

		playerType = PlayerType.SHARK;

		characterJumpGravity = 1f;

		AudioManager.Instance.SetEatAudioClip (sharkEatSound);
		AudioManager.Instance.SetOuchAudioClip (sharkOuchSound);

		playerTrail.transform.localPosition = new Vector3 (-11.09f, -0.92f);
		playerTrail.transform.localScale = new Vector3 (2f, 2f, 2f);
	}

	/// <summary>
	/// Flying shark: same body as ToShark, moving at 1.1.
	/// </summary>
	public void ToFlyingShark(float seconds) {
		DestroyCurrent ();

		GameObject player = flyShark;
		player.SetActive (true);
		player.transform.parent = this.player.gameObject.transform;
		player.transform.localPosition = new Vector3 (0.04f, -0.13f);
		player.transform.localScale = new Vector3 (1, 1, 1);
		player.transform.localRotation = Quaternion.identity;

		StartCoroutine (EnableFlyMode ());

		// set rigidbody transforms

		this.player.GetComponent<BoxCollider2D> ().size = new Vector2 (16f, 5f);
		this.player.GetComponent<BoxCollider2D> ().offset = new Vector2(-2f, 0.3f);
		this.player.GetComponent<Rigidbody2D> ().mass = 100;

		this.player.GetComponent<JoystickControl> ().moveSpeedMultiplier = 1.1f;

		if(linePlayerTag != null)
			linePlayerTag.GetComponent<Image> ().sprite = sharkTag;

		EnemyController.Instance.secondaryEnemyType = EnemyController.EnemyType.WHALE;

		playerType = PlayerType.FLYING_SHARK;

		AudioManager.Instance.SetEatAudioClip (sharkEatSound);
		AudioManager.Instance.SetOuchAudioClip (sharkOuchSound);

		playerTrail.transform.localPosition = new Vector3 (-11.09f, -0.92f);
		playerTrail.transform.localScale = new Vector3 (2f, 2f, 2f);
	}

	/// <summary>
	/// Spawns an unparented copy of the wings one unit below the player; with no parent,
	/// localPosition is the world position, and Destroy removes the copy after 10 seconds.
	/// </summary>
	public void DropWings() {
		GameObject wings = Instantiate (this.wings);
		wings.transform.localPosition = player.transform.position + Vector3.down;
		Destroy (wings, 10);
	}

	public void Puff() {
		// Not parented, so the smoke stays where the flight began instead of following the player.
		ParticleSystem puff = Instantiate (smokePuff, player.transform.position, Quaternion.identity);
		// Destroyed once the system's main duration has passed.
		Destroy (puff.gameObject, puff.main.duration);
	}

	/// <summary>
	/// Spawns a splash that follows the player, drawn at z -10 and rotated like the player, whose
	/// start speed equals the player's current speed, e.g. velocity (3, 4) gives 5.
	/// </summary>
	public void WaterPuff() {
		ParticleSystem puff = Instantiate (waterPuff);
		puff.transform.parent = player.transform;
		puff.transform.position = new Vector3 (player.transform.position.x, player.transform.position.y, -10);
		puff.transform.rotation = player.transform.rotation;
		puff.startSpeed = player.GetComponent<Rigidbody2D> ().velocity.magnitude;
		Destroy (puff.gameObject, puff.main.duration);
	}

	/// <summary>
	/// Hides rather than destroys: each direct child of the root is deactivated unless it is tagged
	/// bite-trigger or player-trail, so those helpers stay active across every form switch.
	/// </summary>
	public void DestroyCurrent() {
		if (player.transform.childCount > 0) {
			for (int i = 0; i < player.transform.childCount; i++) {
				GameObject go = player.transform.GetChild (i).gameObject;
				if (! go.gameObject.CompareTag("bite-trigger") && ! go.gameObject.CompareTag("player-trail") )
					go.SetActive (false);
			}
		}
	}

	/// <summary>
	/// Movement stays enabled only in water, so switching form on land turns the joystick off;
	/// isFlyMode is cleared after the wings drop, so a second call drops none.
	/// </summary>
	public void DisableFlyMode() {
		if (GameManager.Instance.playerInWater) {
			player.GetComponent<JoystickControl> ().moveEnabled = true;
		} else {
			player.GetComponent<JoystickControl> ().moveEnabled = false;
		}

		if (isFlyMode) {
			DropWings();

			isFlyMode = false;
		}
	}

	/// <summary>
	/// Runs one flight: puffs smoke, then, out of water, enables movement and counts timer down to
	/// zero before switching back with Swim; in water it only turns movement off.
	/// </summary>
	IEnumerator EnableFlyMode() {
		Puff ();

		if (!GameManager.Instance.playerInWater) {
			player.GetComponent<JoystickControl> ().moveEnabled = true;

			isFlyMode = true;

			// count
			while (timer > 0) {
				if (!GameManager.Instance.playerInWater) {
					UpdateTimerCountText ();
					yield return new WaitForSeconds (1);
					timer--;
				} else {
					// Entering water ends the flight at once by zeroing the timer, which also
					// blanks the text.
					timer = 0;
					UpdateTimerCountText ();
					break;
				}
			}
			// Shows the final value, which is blank once timer is 0.
			UpdateTimerCountText ();

			// Returns to the swimming form, whose DisableFlyMode drops wings because isFlyMode is
			// still true here.
			Swim();

			yield return null;
		}
		else {
			player.GetComponent<JoystickControl> ().moveEnabled = false;
		}
	}

	/// <summary>
	/// Does nothing in water. The timer only grows: with 4 seconds left, Fly(2) keeps 4 and Fly(6)
	/// sets 6. While already flying, playerType holds a flying value that no case matches, so only
	/// the timer changes and the running countdown goes on with it.
	/// </summary>
	public void Fly(float seconds) {
		if (!GameManager.Instance.playerInWater) {
			if (seconds > timer) {
				timer = seconds;
				UpdateTimerCountText ();
			}

			switch (playerType) {
			case PlayerType.GOLDFISH:
				ToFlyingGoldfish(seconds);
				break;
			case PlayerType.WHALE:
				ToFlyingWhale(seconds);
				break;
			case PlayerType.PIKE:
				ToFlyingPike(seconds);
				break;
			case PlayerType.ORCA:
				ToFlyingOrca(seconds);
				break;
			case PlayerType.SAILFISH:
				ToFlyingSailfish(seconds);
				break;
			case PlayerType.SHARK:
				ToFlyingShark(seconds);
				break;
			}
		}
	}

	/// <summary>
	/// Maps each flying form to its swimming one; a swimming playerType matches no case, so nothing
	/// changes.
	/// </summary>
	public void Swim() {
		switch (playerType) {
		case PlayerType.FLYING_GOLDFISH:
			ToGoldfish ();
			break;
		case PlayerType.FLYING_WHALE:
			ToWhale ();
			break;
		case PlayerType.FLYING_PIKE:
			ToPike ();
			break;
		case PlayerType.FLYING_ORCA:
			ToOrca ();
			break;
		case PlayerType.FLYING_SAILFISH:
			ToSailfish ();
			break;
		case PlayerType.FLYING_SHARK:
			ToShark ();
			break;
		}
	}

	/// <summary>
	/// Rebind resets the animator so the pulse trigger replays on every update. The text turns
	/// yellow below 5, so 4 is yellow and 5 is white, and at 0 it shows nothing.
	/// </summary>
	void UpdateTimerCountText() {
		Animator anim = timerCountText.GetComponent<Animator> ();
		if (anim.isInitialized)
			anim.Rebind ();
		anim.SetTrigger ("doPulseMiddle");

		if (timer < 5)
			timerCountText.color = Color.yellow;
		else
			timerCountText.color = Color.white;

		if (timer == 0)
			timerCountText.text = string.Empty;
		else
			timerCountText.text = timer.ToString ();
	}
}
