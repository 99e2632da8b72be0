/*
 * A singleton that switches which fish object represents the player. Every To method activates one
 * of six fish objects, deactivates the other five, and records the matching playerType. The flying
 * variants reuse the same object as their plain counterpart and differ only in the recorded type.
 * Every morph except ToGoldfish also hides rainbow and shows shine.
 */
using UnityEngine;

public class PlayerMorphUtil : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so callers in Start methods, such as PlayerSelectBtn and SpawnPlayer, find it
    /// already set.
    /// </summary>
    public static PlayerMorphUtil Instance { get; private set; }
    /// <summary>
    /// SpawnPlayer reads this on scene start to decide which morph to reapply.
    /// </summary>
    public PlayerType playerType;
    public GameObject goldFishObject;
    public GameObject pikeObject;
    public GameObject whaleObject;
    public GameObject orcaObject;
    public GameObject sailFishObject;
    public GameObject sharkObject;

    /// <summary>
    /// ToGoldfish sets neither rainbow nor shine, so after a morph to goldfish both keep the state
    /// the previous morph left.
    /// </summary>
    public GameObject rainbow;
    public GameObject shine;

    void Awake()
    {
        // A second instance destroys its whole GameObject, not just this component, so the first
        // instance stays in Instance.
        if (Instance != null && Instance != this)
        {
            Destroy(this.gameObject);
        }
        else
        {
            Instance = this;
            // The first instance always starts as the goldfish type.
            Instance.playerType = PlayerType.GOLDFISH;
        }
    }

    void Update()
    {

    }

    /// <summary>
    /// After any To call, exactly one of the six fish objects is active. A new fish object must be
    /// added to every method's deactivation list.
    /// </summary>
    public void ToGoldfish()
    {
        goldFishObject.SetActive(true);
        playerType = PlayerType.GOLDFISH;
        pikeObject.SetActive(false);
        whaleObject.SetActive(false);
        sailFishObject.SetActive(false);
        orcaObject.SetActive(false);
        sharkObject.SetActive(false);
    }

    public void ToPike()
    {
        rainbow.SetActive(false);
        shine.SetActive(true);
        pikeObject.SetActive(true);
        playerType = PlayerType.PIKE;
        goldFishObject.SetActive(false);
        whaleObject.SetActive(false);
        sailFishObject.SetActive(false);
        orcaObject.SetActive(false);
        sharkObject.SetActive(false);
    }

    public void ToWhale()
    {
        rainbow.SetActive(false);
        shine.SetActive(true);
        whaleObject.SetActive(true);
        playerType = PlayerType.WHALE;
        goldFishObject.SetActive(false);
        pikeObject.SetActive(false);
        sailFishObject.SetActive(false);
        orcaObject.SetActive(false);
        sharkObject.SetActive(false);
    }

    /// <summary>
    /// Shows the same object as ToGoldfish, but records FLYING_GOLDFISH and, unlike ToGoldfish,
    /// switches shine on.
    /// </summary>
    public void ToFlyingGoldGish()
    {
        rainbow.SetActive(false);
        shine.SetActive(true);
        goldFishObject.SetActive(true);
        playerType = PlayerType.FLYING_GOLDFISH;
        pikeObject.SetActive(false);
        whaleObject.SetActive(false);
        sailFishObject.SetActive(false);
        orcaObject.SetActive(false);
        sharkObject.SetActive(false);
    }

    public void ToFlyingPike()
    {
        rainbow.SetActive(false);
        shine.SetActive(true);
        pikeObject.SetActive(true);
        playerType = PlayerType.FLYING_PIKE;
        goldFishObject.SetActive(false);
        whaleObject.SetActive(false);
        sailFishObject.SetActive(false);
        orcaObject.SetActive(false);
        sharkObject.SetActive(false);
    }

    public void ToFlyingWhale()
    {
        rainbow.SetActive(false);
        shine.SetActive(true);
        whaleObject.SetActive(true);
        playerType = PlayerType.FLYING_WHALE;
        goldFishObject.SetActive(false);
        pikeObject.SetActive(false);
        sailFishObject.SetActive(false);
        orcaObject.SetActive(false);
        sharkObject.SetActive(false);
    }

    /// <summary>
    /// Same pattern as the other morphs, with the orca object active.
    /// </summary>
    public void ToOrca()
    {
        rainbow.SetActive(false);
        shine.SetActive(true);
        orcaObject.SetActive(true);
        playerType = PlayerType.ORCA;
        goldFishObject.SetActive(false);
        pikeObject.SetActive(false);
        sailFishObject.SetActive(false);
        whaleObject.SetActive(false);
        sharkObject.SetActive(false);
    }

    public void ToFlyingOrca()
    {
        rainbow.SetActive(false);
        shine.SetActive(true);
        orcaObject.SetActive(true);
        playerType = PlayerType.FLYING_ORCA;
        goldFishObject.SetActive(false);
        pikeObject.SetActive(false);
        sailFishObject.SetActive(false);
        whaleObject.SetActive(false);
        sharkObject.SetActive(false);
    }

    public void ToSailfish()
    {
        rainbow.SetActive(false);
        shine.SetActive(true);
        sailFishObject.SetActive(true);
        playerType = PlayerType.SAILFISH;
        goldFishObject.SetActive(false);
        pikeObject.SetActive(false);
        orcaObject.SetActive(false);
        whaleObject.SetActive(false);
        sharkObject.SetActive(false);
    }

    public void ToFlyingSailfish()
    {
        rainbow.SetActive(false);
        shine.SetActive(true);
        sailFishObject.SetActive(true);
        playerType = PlayerType.FLYING_SAILFISH;
        goldFishObject.SetActive(false);
        pikeObject.SetActive(false);
        orcaObject.SetActive(false);
        whaleObject.SetActive(false);
        sharkObject.SetActive(false);
    }

    /// <summary>
    /// Reachable from the selection screen only at the Impossible coin level, 1000000.
    /// </summary>
    public void ToShark()
    {
        rainbow.SetActive(false);
        shine.SetActive(true);
        sharkObject.SetActive(true);
        playerType = PlayerType.SHARK;
        goldFishObject.SetActive(false);
        pikeObject.SetActive(false);
        orcaObject.SetActive(false);
        whaleObject.SetActive(false);
        sailFishObject.SetActive(false);
    }

    public void ToFlyingShark()
    {
        rainbow.SetActive(false);
        shine.SetActive(true);
        sharkObject.SetActive(true);
        playerType = PlayerType.FLYING_SHARK;
        goldFishObject.SetActive(false);
        pikeObject.SetActive(false);
        orcaObject.SetActive(false);
        whaleObject.SetActive(false);
        sailFishObject.SetActive(false);
    }
}
