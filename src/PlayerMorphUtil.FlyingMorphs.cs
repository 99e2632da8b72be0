/*
 * The part of PlayerMorphUtil that holds the flying morphs without arguments and the six fish
 * objects of which such a morph shows one, hiding the other five, with rainbow and shine. These
 * morphs reuse the object of their plain counterpart and differ only in the recorded type; they
 * also hide rainbow and show shine. Instance, playerType, Awake and the plain morphs are in
 * PlayerMorphUtil.cs.
 */
using UnityEngine;

public partial class PlayerMorphUtil : MonoBehaviour
{
    public GameObject goldFishObject;
    public GameObject pikeObject;
    public GameObject whaleObject;
    public GameObject orcaObject;
    public GameObject sailFishObject;
    public GameObject sharkObject;

    /// <summary>
    /// Only the flying morphs of this part set rainbow and shine; the other morphs leave both as
    /// they were.
    /// </summary>
    public GameObject rainbow;
    public GameObject shine;

    void Update()
    {

    }

    /// <summary>
    /// Shows the goldfish object, records FLYING_GOLDFISH and switches shine on.
    /// </summary>
    public void ToFlyingGoldfish()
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
