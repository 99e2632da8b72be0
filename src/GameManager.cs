/*
 * Runs one round of the game and keeps the player's progress. It loads an encrypted save at start,
 * unlocks character selectors by coin level, and moves between menu, play, pause and game over
 * through static flags that other scripts can read without a reference. Coin pickups go through
 * CollectCoin, which doubles them while a reward is active, raises the coin level when a target is
 * reached, morphs the player and saves. Timed rewards, info text and fades run as coroutines, and
 * the reward coroutines' handles are kept so GameOver can stop them. Boost and jump meters are
 * clamped counters mirrored to HUD widgets.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

/// <summary>
/// Shape of the save that SaveData writes as JSON and LoadData reads back; a field added here is
/// only kept across runs if both methods copy it.
/// </summary>
[System.Serializable]
public class PersistedData
{
    public long coins;
    public CoinLevel coinLevel;
    public PlayerType playerType;
    public long generalCounter;
    public bool purchaseMade;
    public bool noSharkMode;
}

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Set by the first GameManager to wake; later copies destroy themselves in Awake.
    /// </summary>
    public static GameManager Instance;
    /// <summary>
    /// Static, so the value outlives the scene reload in StopGame; playing gates coin collection,
    /// boost changes and the reward countdowns.
    /// </summary>
    public static bool playing;
    public static bool isMainMenu = true;
    public static bool isPauseMenu;
    public Text coinCountText;
    public Text jumpMeterText;
    public Text infoText;
    public Text noSharkModeText;
    public GameObject generalError;
    public Text generalErrorText;
    public CanvasGroup playerSelectors;

    private long coinCount;
    /// <summary>
    /// The current level; its integer value is the coin target shown after the slash and the bound
    /// tested first in CheckCoinLevel.
    /// </summary>
    private CoinLevel coinLevel = CoinLevel.First;
    private long generalCounter;

    private Joystick joystick;
    private JoyButton joybutton;
    private GameObject backdrop;
    private GameObject mainMenu;
    public GameObject line;
    private GameObject player;
    public GameObject shark;

    public GameObject gameOver;
    public GameObject justBlack;

    private bool doubleCoins;
    private bool wingsReward;

    public Coroutine activateFlyOnJumpCr;
    public Coroutine doubleCoinsCoroutineCr;
    public Coroutine show2xTextCr;
    public Coroutine showWingsTextCr;
    public GameObject tutorial;
    public GameObject gameOverBoy;
    public GameObject gameOverGoldfish;
    public GameObject gameOverPike;
    public GameObject gameOverSailfish;
    public GameObject gameOverOrca;
    public GameObject continueBtn;
    public GameObject rewardBtn;
    public GameObject wingsRewardBtn;
    public GameObject levelFinishedScreen;

    public ParticleSystem shock;
    public GameObject coinWrapper;

    /// <summary>
    /// Counted in seconds of active play, not wall time, between offers of the double-coins and
    /// wings reward buttons.
    /// </summary>
    public int doubleCoinsRewardFrequency = 60;
    public int wingsRewardFrequency = 100;

    public bool playerInWater = true;

    /// <summary>
    /// Kept between 1 and 6 and shown as jumpMeter - 1 out of 5, so the starting value 1 reads "0 /
    /// 5".
    /// </summary>
    private int jumpMeter = 1;

    [SerializeField]
    private Image boostBar;
    /// <summary>
    /// Fraction from 0 to 1, used directly as the boost bar fill; Start and ResetGame set it back
    /// to full.
    /// </summary>
    public float boostPower = 1f;

    private bool tutorialTime;
    private bool purchaseMade;
    private bool noSharkMode;

    public long GeneralCounter { get => generalCounter; }
    public bool TutorialTime { get => tutorialTime; set => tutorialTime = value; }
    public bool PurchaseMade { get => purchaseMade; set => purchaseMade = value; }
    public bool NoSharkMode { get => noSharkMode; set => noSharkMode = value; }
    public int JumpMeter { get => jumpMeter; set => jumpMeter = value; }

    // Start is called before the first frame update
    void Start()
    {
        QualitySettings.vSyncCount = 1;
        Application.targetFrameRate = 60;

        // Must run first: the selectors and the coin text below read the coinLevel and player type
        // it restores.
        LoadData();
        EnablePlayerSelectors();
        coinCountText.text = coinCount.ToString() + " / " + (coinLevel == CoinLevel.Impossible ? "∞" : ((int)coinLevel).ToString());
        jumpMeterText.text = (jumpMeter - 1).ToString() + " / 5";
        // Both reward countdowns loop for the life of this object.
        StartCoroutine(Show2xRewardBtn());
        StartCoroutine(ShowWingsRewardBtn());
        joystick = FindObjectOfType<Joystick>();
        joybutton = FindObjectOfType<JoyButton>();
        mainMenu = GameObject.FindGameObjectWithTag("MainMenu");
        player = GameObject.FindGameObjectWithTag("Player");

        // Until StartGame runs, the player passes through colliders and cannot move vertically, so
        // it stays at its height.
        player.GetComponent<Collider2D>().isTrigger = true;
        player.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezePositionY | RigidbodyConstraints2D.FreezeRotation;
        boostPower = 1f;
    }

    void Awake()
    {
        // The first instance claims Instance; a later one destroys its whole GameObject, not only
        // this component.
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            Destroy(this.gameObject);
        }
    }

    void OnDestroy()
    {
        // Progress is also written when the manager is destroyed, which includes the scene load
        // started by StopGame.
        SaveData();
    }

    public void StartGame()
    {
        gameOver.gameObject.SetActive(false);
        this.playerSelectors.gameObject.SetActive(false);
        AudioManager.Instance.NormalizeVolumes();
        playerInWater = true;
        playing = true;
        isMainMenu = false;
        isPauseMenu = false;
        // Control is handed to the joystick after a three-second delay; see ActivateControls.
        StartCoroutine(ActivateControls());
        // Undoes the setup from Start so the player collides with the world and can move on Y.
        player.GetComponent<Collider2D>().isTrigger = false;
        player.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeRotation;
    }

    /// <summary>
    /// Stopping DoubleCoinsCoroutine during its wait skips the line that clears doubleCoins, so the
    /// caller must reset that flag itself, as GameOver does.
    /// </summary>
    public void StopCollectibleCoroutines()
    {
        if (activateFlyOnJumpCr != null)
        {
            StopCoroutine(activateFlyOnJumpCr);
        }
        if (show2xTextCr != null)
        {
            StopCoroutine(show2xTextCr);
        }
        if (showWingsTextCr != null)
        {
            StopCoroutine(showWingsTextCr);
        }
        if (doubleCoinsCoroutineCr != null)
        {
            StopCoroutine(doubleCoinsCoroutineCr);
        }
    }

    public void TogglePauseGame()
    {
        // Pauses only from active play; any other state, including a call while not playing, takes
        // the resume branch and sets playing to true. A timeScale of 0 also freezes WaitForSeconds
        // and deltaTime-driven fades.
        if (!isPauseMenu && playing)
        {
            isPauseMenu = true;
            playing = false;
            Time.timeScale = 0;
        }
        else
        {
            isPauseMenu = false;
            playing = true;
            Time.timeScale = 1;
        }
    }

    public void StopGame()
    {
        playing = false;
        SceneManager.LoadScene("SampleScene");
        // Time.timeScale is global and survives the scene load, so it is restored to 1 in case the
        // game was paused.
        Time.timeScale = 1;
    }

    public void ResetGame(bool isGameOver)
    {
        // On a restart from game over the panel fades out over two seconds while the black overlay
        // is cleared at once.
        if (isGameOver)
        {
            StartCoroutine(FadeGameOverPanelOut());
            var blackPanel = justBlack.GetComponent<CanvasGroup>();
            blackPanel.alpha = 0f;
        }

        AudioManager.Instance.NormalizeVolumes();
        boostPower = 1f;
        PlayerMorphUtil.Instance.timer = 0;
        player.gameObject.SetActive(true);
        playerInWater = true;
        // The player goes back to height 7.22 on its current x, and the shark is placed 100 units
        // behind it at the same height.
        player.transform.position = new Vector3(player.transform.position.x, 7.22f, player.transform.position.z);
        player.transform.rotation = Quaternion.identity;
        // Automatic movement stays on until ActivateControls turns it off three seconds later.
        player.GetComponent<JoystickControl>().autoMove = true;
        shark.transform.position = new Vector3(player.transform.position.x - 100, 7.22f, shark.transform.position.z);
        shark.GetComponent<SharkControl>().moveEnabled = true;
        playing = true;
        isMainMenu = false;
        isPauseMenu = false;
        Instance.StartCoroutine(ActivateControls());
        player.GetComponent<Collider2D>().isTrigger = false;
    }

    public void GameOver()
    {
        AudioManager.Instance.MuteGameFx();
        // All five portraits are hidden first so only the one matched below shows.
        this.gameOverBoy.gameObject.SetActive(false);
        this.gameOverGoldfish.gameObject.SetActive(false);
        this.gameOverPike.gameObject.SetActive(false);
        this.gameOverSailfish.gameObject.SetActive(false);
        this.gameOverOrca.gameObject.SetActive(false);
        StopCollectibleCoroutines();
        
        // Cleared here because StopCollectibleCoroutines may have stopped the double-coins timer
        // before it reset the flag.
        doubleCoins = false;
        playerInWater = true;
        infoText.gameObject.SetActive(false);

        // Flying variants share the portrait of their base type; the whale and any unlisted type
        // use gameOverBoy.
        switch (PlayerMorphUtil.Instance.playerType)
        {
            case PlayerType.GOLDFISH:
            case PlayerType.FLYING_GOLDFISH:
                this.gameOverGoldfish.gameObject.SetActive(true);
                break;
            case PlayerType.PIKE:
            case PlayerType.FLYING_PIKE:
                this.gameOverPike.gameObject.SetActive(true);
                break;
            case PlayerType.SAILFISH:
            case PlayerType.FLYING_SAILFISH:
                this.gameOverSailfish.gameObject.SetActive(true);
                break;
            case PlayerType.WHALE:
            case PlayerType.FLYING_WHALE:
                this.gameOverBoy.gameObject.SetActive(true);
                break;
            case PlayerType.ORCA:
            case PlayerType.FLYING_ORCA:
                this.gameOverOrca.gameObject.SetActive(true);
                break;
            default:
                this.gameOverBoy.gameObject.SetActive(true);
                break;
        }

        // The fade arms the continue button only once the panel is fully visible.
        StartCoroutine(FadeGameOverPanelIn());
        playing = false;
        isMainMenu = false;
        isPauseMenu = false;
    }

    public void RunTutorial()
    {
        tutorial.SetActive(true);
    }

    private void HideHud()
    {
        joystick.gameObject.SetActive(false);
        joybutton.gameObject.SetActive(false);
        line.SetActive(false);
        mainMenu.gameObject.SetActive(true);
    }

    private void ShowHud()
    {
        joystick.gameObject.SetActive(true);
        joybutton.gameObject.SetActive(true);
        line.SetActive(true);
        mainMenu.gameObject.SetActive(false);
    }

    private IEnumerator ActivateControls()
    {
        // Three seconds of automatic movement before the joystick takes over.
        yield return new WaitForSeconds(3);
        player.GetComponent<JoystickControl>().InitControls();
        player.GetComponent<JoystickControl>().autoMove = false;
    }

    private IEnumerator FadeGameOverPanelIn()
    {
        gameOver.SetActive(true);
        CanvasGroup menuPanel = gameOver.GetComponent<CanvasGroup>();
        float seconds = 2f;
        StartCoroutine(FadeBlackIn(seconds));
        // Alpha rises by deltaTime / seconds each frame, so with seconds = 2 the panel is opaque
        // after about two seconds, while the black overlay fades in over the same time.
        while (menuPanel.alpha < 1)
        {
            menuPanel.alpha += Time.deltaTime / seconds;
            yield return null;
        }

        // Only from here on does GameOverStartBtn react to clicks.
        continueBtn.GetComponent<GameOverStartBtn>().CanBeClicked = true;
        yield return null;
    }

    private IEnumerator FadeGameOverPanelOut()
    {
        CanvasGroup menuPanel = gameOver.GetComponent<CanvasGroup>();
        // Same two-second rate as the fade in; the panel is switched off once transparent and no
        // longer takes input.
        while (menuPanel.alpha > 0)
        {
            menuPanel.alpha -= Time.deltaTime / 2f;
            yield return null;
        }

        menuPanel.interactable = false;
        gameOver.SetActive(false);
        yield return null;
    }

    private IEnumerator FadeBlackIn(float seconds)
    {
        var blackPanel = justBlack.GetComponent<CanvasGroup>();
        while (blackPanel.alpha < 1)
        {
            blackPanel.alpha += Time.deltaTime / seconds;
            yield return null;
        }
        yield return null;
    }

    private IEnumerator FadeBlackOut(float seconds)
    {
        var blackPanel = justBlack.GetComponent<CanvasGroup>();
        while (blackPanel.alpha > 0)
        {
            // Lowers alpha by deltaTime / 3 each frame, about three seconds from opaque to clear.
            blackPanel.alpha -= Time.deltaTime / 3f;
            yield return null;
        }
        yield return null;
    }

    private IEnumerator DoubleCoinsCoroutine(float seconds)
    {
        // Read by CollectCoin; cleared after the wait unless the coroutine is stopped first.
        doubleCoins = true;
        yield return new WaitForSeconds(seconds);
        doubleCoins = false;
        yield return null;
    }

    public void DoubleCoinsForDuration(float seconds)
    {
        // The handles are stored so StopCollectibleCoroutines can end the reward and its text on
        // game over.
        doubleCoinsCoroutineCr = StartCoroutine(DoubleCoinsCoroutine(seconds));
        show2xTextCr = StartCoroutine(ShowInfoText("2x coins!", seconds, false));
    }

    public void WingsForDuration(float seconds)
    {
        // Wings granted in the water wait until the player leaves it, with a prompt shown
        // meanwhile; out of the water the flight starts at once.
        if (playerInWater)
        {
            showWingsTextCr = StartCoroutine(ShowInfoText("Jump to fly!", seconds, false));
            activateFlyOnJumpCr = StartCoroutine(ActivateFlyOnJump(seconds));
        }
        else
        {
            PlayerMorphUtil.Instance.Fly(seconds);
        }
    }

    public void CollectCoin(int amount)
    {
        // Pickups are ignored outside play and in no-shark mode. With doubleCoins on, a pickup
        // worth 1 adds 2.
        if (playing && !noSharkMode)
        {
            if (doubleCoins)
            {
                amount *= 2;
            }
            coinCount += amount;
            AudioManager.Instance.PlayCoinCollectSound();
            // When CheckCoinLevel returns a different level, the count restarts from 0, the player
            // morphs three seconds later behind the level-finished screen, and the new state is
            // saved at once.
            CoinLevel newCoinLevel = CheckCoinLevel();
            if (newCoinLevel != coinLevel)
            {
                PlayerMorphUtil.Instance.Puff();
                coinLevel = newCoinLevel;
                coinCount = 0;
                UpdateCoinCountText();
                switch (newCoinLevel)
                {
                    // Reaching First turns the player into the goldfish immediately, with no
                    // level-finished screen.
                    case CoinLevel.First:
                        PlayerMorphUtil.Instance.ToGoldfish();
                        break;
                    case CoinLevel.Second:
                        StartCoroutine(MorphToPikeAfter(3));
                        LevelFinished();
                        break;
                    case CoinLevel.Third:
                        StartCoroutine(MorphToSailfishAfter(3));
                        LevelFinished();
                        break;
                    case CoinLevel.Fourth:
                        StartCoroutine(MorphToOrcaAfter(3));
                        LevelFinished();
                        break;
                    case CoinLevel.Fifth:
                        StartCoroutine(MorphToWhaleAfter(3));
                        LevelFinished();
                        break;
                    case CoinLevel.Impossible:
                        StartCoroutine(MorphToSharkAfter(3));
                        LevelFinished();
                        break;
                    default:
                        PlayerMorphUtil.Instance.ToGoldfish();
                        break;
                }
                SaveData();
            }
            UpdateCoinCountText();
        }
    }

    private void LevelFinished()
    {
        // Stops the shark while the level-finished screen is shown.
        shark.GetComponent<SharkControl>().moveEnabled = false;
        levelFinishedScreen.SetActive(true);
    }

    public void CollectCoin()
    {
        CollectCoin(1);
    }

    private void UpdateCoinCountText()
    {
        var anim = coinCountText.GetComponent<Animator>();
        // Rebind resets the animator so the pulse restarts even if an earlier one is still
        // playing.
        if (anim.isInitialized)
        {
            anim.Rebind();
        }
        anim.SetTrigger("doPulse");

        // Impossible has no target, so it shows ∞; otherwise, for example, a count of 12 against a
        // level value of 50 reads "12 / 50".
        coinCountText.text = coinCount.ToString() + " / " + (coinLevel == CoinLevel.Impossible ? "∞" : ((int)coinLevel).ToString());
    }

    private void UpdateJumpMeterText()
    {
        var anim = jumpMeterText.GetComponent<Animator>();
        if (anim.isInitialized)
        {
            anim.Rebind();
        }
        anim.SetTrigger("doPulse");

        // Shows one less than the stored value, so 1 to 6 reads "0 / 5" to "5 / 5".
        jumpMeterText.text = (jumpMeter - 1).ToString() + " / 5";
    }

    IEnumerator MorphToGoldfishAfter(int seconds)
    {
        yield return new WaitForSeconds(seconds);
        PlayerMorphUtil.Instance.ToGoldfish();
    }

    IEnumerator MorphToPikeAfter(int seconds)
    {
        yield return new WaitForSeconds(seconds);
        PlayerMorphUtil.Instance.ToPike();
    }

    IEnumerator MorphToSailfishAfter(int seconds)
    {
        yield return new WaitForSeconds(seconds);
        PlayerMorphUtil.Instance.ToSailfish();
    }

    IEnumerator MorphToOrcaAfter(int seconds)
    {
        yield return new WaitForSeconds(seconds);
        PlayerMorphUtil.Instance.ToOrca();
    }

    IEnumerator MorphToWhaleAfter(int seconds)
    {
        yield return new WaitForSeconds(seconds);
        PlayerMorphUtil.Instance.ToWhale();
    }

    IEnumerator MorphToSharkAfter(int seconds)
    {
        yield return new WaitForSeconds(seconds);
        PlayerMorphUtil.Instance.ToShark();
    }

    /// <summary>
    /// Errors are red and other messages white; after the wait the text is hidden if it is still
    /// showing.
    /// </summary>
    IEnumerator ShowInfoText(string text, float seconds, bool isError)
    {
        infoText.gameObject.SetActive(true);
        var anim = infoText.GetComponent<Animator>();
        if (anim.isInitialized)
        {
            anim.Rebind();
        }
        anim.SetTrigger("doInfoPulse");
        if (isError)
        {
            infoText.color = Color.red;
        }
        else
        {
            infoText.color = Color.white;
        }
        infoText.text = text;
        yield return new WaitForSeconds(seconds);
        if (infoText.gameObject.activeSelf)
        {
            infoText.gameObject.SetActive(false);
        }
        yield return null;
    }

    public void SaveData()
    {
        // Writes the progress as JSON, encrypts it with CryptoManager and stores the encrypted
        // object with BinaryFormatter; File.Create replaces any earlier save.
        BinaryFormatter bf = new BinaryFormatter();
        FileStream file = File.Create(Application.persistentDataPath + "/loveyouwhaleymuch.dat");

        string json = JsonUtility.ToJson(new PersistedData
        {
            coins = coinCount,
            coinLevel = coinLevel,
            playerType = PlayerMorphUtil.Instance.playerType,
            generalCounter = generalCounter,
            purchaseMade = purchaseMade,
            noSharkMode = noSharkMode
        });

        CryptoManager.AESEncryptedText encryptedData = CryptoManager.Encrypt(json, "<SAVE_ENCRYPTION_PASSWORD>");

        bf.Serialize(file, encryptedData);
        file.Close();
    }

    public void LoadData()
    {
        // Without a save file every field keeps its default, so a first run starts at
        // CoinLevel.First with zero coins.
        if (File.Exists(Application.persistentDataPath + "/loveyouwhaleymuch.dat"))
        {
            BinaryFormatter bf = new BinaryFormatter();
            // The binder limits deserialization to CryptoManager.AESEncryptedText; any other type
            // raises SerializationException, which is caught below.
            bf.Binder = new SaveDataBinder();
            using FileStream file = File.Open(Application.persistentDataPath + "/loveyouwhaleymuch.dat", FileMode.Open);

            CryptoManager.AESEncryptedText encryptedData;
            try
            {
                encryptedData = (CryptoManager.AESEncryptedText)bf.Deserialize(file);
            }
            catch (SerializationException)
            {
                // A corrupt, truncated or refused save is left unread, so the game starts afresh.
                return;
            }
            file.Close();

            // Decrypts with the same password SaveData uses, then copies the fields back into the
            // manager and PlayerMorphUtil.
            string json = CryptoManager.Decrypt(encryptedData, "<SAVE_ENCRYPTION_PASSWORD>");

            PersistedData data = JsonUtility.FromJson<PersistedData>(json);

            coinCount = data.coins;
            coinLevel = data.coinLevel;
            generalCounter = data.generalCounter;
            PlayerMorphUtil.Instance.playerType = data.playerType;
            this.noSharkMode = data.noSharkMode;
            // Applies the saved setting to the shark, line, coins and label, not only to the flag.
            if (!this.noSharkMode)
            {
                NoSharkModeOff();
            }
            else
            {
                NoSharkModeOn();
            }
        }
    }

    private sealed class SaveDataBinder : SerializationBinder
    {
        /// <summary>
        /// Matches on the type's full name alone.
        /// </summary>
        public override System.Type BindToType(string assemblyName, string typeName)
        {
            if (typeName == typeof(CryptoManager.AESEncryptedText).FullName)
            {
                return typeof(CryptoManager.AESEncryptedText);
            }
            throw new SerializationException("Unexpected type in save file: " + typeName);
        }
    }

    /// <summary>
    /// Keeps the current level while the count is below its value; otherwise it walks the levels
    /// from First and returns the first whose value is above the count, falling back to Impossible.
    /// For example, at First with the count equal to First's value, the first two tests fail and
    /// Second is returned if its value is higher.
    /// </summary>
    public CoinLevel CheckCoinLevel()
    {
        if (coinCount < (int)coinLevel)
        {
            return coinLevel;
        }
        else if (coinCount < (int)CoinLevel.First)
        {
            return CoinLevel.First;
        }
        else if (coinCount < (int)CoinLevel.Second)
        {
            return CoinLevel.Second;
        }
        else if (coinCount < (int)CoinLevel.Third)
        {
            return CoinLevel.Third;
        }
        else if (coinCount < (int)CoinLevel.Fourth)
        {
            return CoinLevel.Fourth;
        }
        else if (coinCount < (int)CoinLevel.Fifth)
        {
            return CoinLevel.Fifth;
        }
        else
        {
            return CoinLevel.Impossible;
        }
    }

    /// <summary>
    /// Jumps straight to Impossible, which unlocks every selector, marks the purchase and saves at
    /// once; every child of the object tagged "selectors" must carry a PlayerSelectBtn.
    /// </summary>
    public void UnlockAllCharacters()
    {
        this.coinCountText.text = this.coinCount.ToString() + " / ∞";
        this.coinLevel = CoinLevel.Impossible;
        this.purchaseMade = true;
        SaveData();
        var selectors = GameObject.FindGameObjectWithTag("selectors");
        for (int i = 0; i < selectors.transform.childCount; i++)
        {
            selectors.transform.GetChild(i).GetComponent<PlayerSelectBtn>().EnableSelect();
        }
    }

    public CoinLevel GetCoinLevel()
    {
        return this.coinLevel;
    }
    public void IncreaseBoost(float amount)
    {
        // A non-positive amount means the default step of 0.001. Outside play, or when the step
        // would reach 1, the bar is set full; for example, 0.9995 + 0.001 gives exactly 1.
        float amountToIncrease = amount > 0 ? amount : 0.001f;
        float compareValue = boostPower + amountToIncrease;
        if (playing && compareValue < 1f)
        {
            boostPower += amountToIncrease;
        }
        else
        {
            boostPower = 1f;
        }
        boostBar.fillAmount = boostPower;
        UpdateBarColor();
    }

    public void IncreaseBoost()
    {
        IncreaseBoost(0f);
    }

    public void DecreaseBoost(float amount)
    {
        // The default step is 0.005; outside play, or when the result would not stay above 0, the
        // bar empties, so 0.003 - 0.005 gives 0.
        float amountToDecrease = amount > 0 ? amount : 0.005f;
        float compareValue = boostPower - amountToDecrease;
        if (playing && compareValue > 0f)
        {
            boostPower -= amountToDecrease;
        }
        else
        {
            boostPower = 0f;
        }
        boostBar.fillAmount = boostPower;
        UpdateBarColor();
    }

    public void DecreaseBoost()
    {
        DecreaseBoost(0f);
    }

    public void UpdateBarColor()
    {
        // Three bands: below 0.33 orange-red, below 0.66 yellow, up to 1 green; a value outside 0
        // to 1 leaves the colour as it was.
        if (boostPower >= 0f && boostPower < .33f)
        {
            boostBar.color = new Color32(255, 70, 0, 255);
        }
        else if (boostPower >= .33f && boostPower < .66f)
        {
            boostBar.color = new Color32(255, 200, 0, 255);
        }
        else if (boostPower >= .66f && boostPower <= 1f)
        {
            boostBar.color = new Color(0f, 255f, 0f);
        }
    }

    public void EnablePlayerSelectors()
    {
        // The goldfish is always selectable; each other type is enabled once coinLevel reaches its
        // level in the enum's order, and the button matching the current player type is selected.
        // Buttons of other types are left untouched.
        foreach (RectTransform item in playerSelectors.transform)
        {
            var playerSelectBtn = item.GetComponent<PlayerSelectBtn>();
            switch (playerSelectBtn.playerType)
            {
                case PlayerType.GOLDFISH:
                    playerSelectBtn.EnableSelect();
                    if (PlayerMorphUtil.Instance.playerType == PlayerType.GOLDFISH)
                    {
                        playerSelectBtn.SelectPlayer();
                    }
                    break;
                case PlayerType.PIKE:
                    if (coinLevel >= CoinLevel.Second)
                    {
                        playerSelectBtn.EnableSelect();
                        if (PlayerMorphUtil.Instance.playerType == PlayerType.PIKE)
                        {
                            playerSelectBtn.SelectPlayer();
                        }
                    }
                    break;
                case PlayerType.SAILFISH:
                    if (coinLevel >= CoinLevel.Third)
                    {
                        playerSelectBtn.EnableSelect();
                        if (PlayerMorphUtil.Instance.playerType == PlayerType.SAILFISH)
                        {
                            playerSelectBtn.SelectPlayer();
                        }
                    }
                    break;
                case PlayerType.ORCA:
                    if (coinLevel >= CoinLevel.Fourth)
                    {
                        playerSelectBtn.EnableSelect();
                        if (PlayerMorphUtil.Instance.playerType == PlayerType.ORCA)
                        {
                            playerSelectBtn.SelectPlayer();
                        }
                    }
                    break;
                case PlayerType.WHALE:
                    if (coinLevel >= CoinLevel.Fifth)
                    {
                        playerSelectBtn.EnableSelect();
                        if (PlayerMorphUtil.Instance.playerType == PlayerType.WHALE)
                        {
                            playerSelectBtn.SelectPlayer();
                        }
                    }
                    break;
                case PlayerType.SHARK:
                    if (coinLevel >= CoinLevel.Impossible)
                    {
                        playerSelectBtn.EnableSelect();
                        if (PlayerMorphUtil.Instance.playerType == PlayerType.SHARK)
                        {
                            playerSelectBtn.SelectPlayer();
                        }
                    }
                    break;
                default:
                    break;
            }
        }
    }

    public void IncGeneralCounter()
    {
        // Saved with the rest of the progress and never reset in this class.
        generalCounter++;
    }

    // Error Handling
    public void ShowError(string error)
    {
        // Errors stay on screen for five seconds in red.
        StartCoroutine(ShowInfoText(error, 5f, true));
    }

    // Coin reward logic
    IEnumerator Show2xRewardBtn()
    {
        // Counts down only while playing, so with the default of 60 a minute spent paused does not
        // count. The button is offered only if a rewarded video is ready, it is not already shown
        // and neither reward is active.
        while (true)
        {
            float seconds = doubleCoinsRewardFrequency;
            while (seconds > 0)
            {
                yield return new WaitForSeconds(1);
                if (playing)
                {
                    seconds--;
                }
            }
            if (Advertisement.IsReady("rewardedVideo") && !rewardBtn.activeSelf && !doubleCoins && !wingsReward)
            {
                rewardBtn.SetActive(true);
            }
            seconds = doubleCoinsRewardFrequency;
        }
    }

    IEnumerator ShowWingsRewardBtn()
    {
        while (true)
        {
            float seconds = wingsRewardFrequency;
            while (seconds > 0)
            {
                yield return new WaitForSeconds(1);
                if (playing)
                {
                    seconds--;
                }
            }
            // Same countdown, 100 seconds of play by default, with the same conditions, so neither
            // button is offered while either reward runs.
            if (Advertisement.IsReady("rewardedVideo") && !wingsRewardBtn.activeSelf && !wingsReward && !doubleCoins)
            {
                wingsRewardBtn.SetActive(true);
            }
            seconds = wingsRewardFrequency;
        }
    }

    private IEnumerator ActivateFlyOnJump(float seconds)
    {
        // Polls each frame until playerInWater becomes false.
        while (playerInWater)
        {
            yield return null;
        }
        infoText.gameObject.SetActive(false);
        PlayerMorphUtil.Instance.Fly(seconds);
    }

    public void IncreaseJumpMeter(int amount)
    {
        // Clamps at 6; for example 4 + 5 sets 6 and reads "5 / 5". The shock effect starts at the
        // top of the meter if it is not already running.
        if (jumpMeter + amount <= 6)
        {
            jumpMeter += amount;
            UpdateJumpMeterText();
        }
        else
        {
            jumpMeter = 6;
            UpdateJumpMeterText();
        }
        if (jumpMeter >= 6 && shock.isStopped)
        {
            shock.Play();
        }
    }

    public void IncreaseJumpMeter()
    {
        IncreaseJumpMeter(1);
    }

    public void DecreaseJumpMeter(int amount)
    {
        // Clamps at 1 and stops the shock once the meter is back at the bottom.
        if (jumpMeter - amount >= 1)
        {
            jumpMeter -= amount;
            UpdateJumpMeterText();
        }
        else
        {
            jumpMeter = 1;
            UpdateJumpMeterText();
        }
        if (jumpMeter <= 1 && shock.isPlaying)
        {
            shock.Stop();
        }
    }

    public void DecreaseJumpMeter()
    {
        DecreaseJumpMeter(1);
    }

    public void NoSharkModeOn()
    {
        // Hides the shark, the line and the coins; CollectCoin also ignores pickups while this is
        // on.
        this.noSharkMode = true;
        this.shark.SetActive(false);
        this.line.SetActive(false);
        this.coinWrapper.SetActive(false);
        this.noSharkModeText.text = "ON";
    }

    public void NoSharkModeOff()
    {
        this.noSharkMode = false;
        this.shark.SetActive(true);
        this.line.SetActive(true);
        this.coinWrapper.SetActive(true);
        this.noSharkModeText.text = "OFF";
    }

    public void ToggleSharkMode()
    {
        if (!this.noSharkMode)
        {
            NoSharkModeOn();
        }
        else if (this.noSharkMode)
        {
            NoSharkModeOff();
        }
    }

    public void ShowGeneralError(string error)
    {
        // Unlike ShowError, this panel stays open; nothing here hides it.
        this.generalError.SetActive(true);
        this.generalErrorText.text = error;
    }
}
