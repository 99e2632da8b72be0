/*
 * Drives one fish button on the selection screen. Unlocked buttons, where playerEnabled is true,
 * show btnImage. Clicking an unlocked button shrinks every sibling button back to scale 1, then
 * asks the PlayerMorphUtil singleton to morph the player. The morph only happens if the
 * GameManager coin level meets that fish's threshold. Clicking a locked button hides any leftover
 * purchase result panels and opens the purchase prompt instead.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PlayerSelectBtn : MonoBehaviour, IPointerClickHandler
{
    public PlayerType playerType;
    public Sprite btnImage;
    public Sprite placeHolder;
    /// <summary>
    /// Decides the click path: true selects the fish, false opens the purchase prompt. EnableSelect
    /// can flip it to true at runtime.
    /// </summary>
    public bool playerEnabled;

     public GameObject iapPrompt;
    public GameObject iapSuccess;
    public GameObject iapError;

    // Start is called before the first frame update
    public void Start()
    {
        // A locked button keeps whatever sprite the scene gave it; only unlocked buttons get
        // btnImage here.
        if(playerEnabled){
            GetComponent<RectTransform>().GetComponent<Image>().sprite = btnImage;
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (playerEnabled)
        {
            // All sibling buttons are reset first so that at most one stays enlarged. If the coin
            // check in SelectPlayer then fails, no button is enlarged.
            foreach (Transform player in transform.parent.transform)
            {
                player.GetComponent<RectTransform>().localScale = Vector3.one;
            }

            SelectPlayer();
        }else{
            // Clears any success or error panel left over from an earlier attempt, so only the
            // prompt shows.
            if (iapError.gameObject.activeSelf)
            {
                iapError.SetActive(false);
            }

            if (iapSuccess.gameObject.activeSelf)
            {
                iapSuccess.SetActive(false);
            }

            iapPrompt.gameObject.SetActive(true);
        }
    }

    public void SelectPlayer()
    {
        // Each case compares CoinLevel values by their underlying numbers. For example, PIKE needs
        // a level of at least Second (1000). The flying types and NONE fall to default and change
        // nothing.
        switch (playerType)
        {
            case PlayerType.GOLDFISH:
                PlayerMorphUtil.Instance.ToGoldfish();
                GetComponent<RectTransform>().localScale = Vector3.one * 1.3f;
                break;

            case PlayerType.PIKE:
                if (GameManager.Instance.GetCoinLevel() >= CoinLevel.Second)
                {
                    PlayerMorphUtil.Instance.ToPike();
                    GetComponent<RectTransform>().localScale = Vector3.one * 1.3f;
                }
                break;

            case PlayerType.SAILFISH:
                if (GameManager.Instance.GetCoinLevel() >= CoinLevel.Third)
                {
                    PlayerMorphUtil.Instance.ToSailfish();
                    GetComponent<RectTransform>().localScale = Vector3.one * 1.3f;
                }
                break;

            case PlayerType.ORCA:
                if (GameManager.Instance.GetCoinLevel() >= CoinLevel.Fourth)
                {
                    PlayerMorphUtil.Instance.ToOrca();
                    GetComponent<RectTransform>().localScale = Vector3.one * 1.3f;
                }
                break;

            case PlayerType.WHALE:
                if (GameManager.Instance.GetCoinLevel() >= CoinLevel.Fifth)
                {
                    PlayerMorphUtil.Instance.ToWhale();
                    GetComponent<RectTransform>().localScale = Vector3.one * 1.3f;
                }
                break;

            case PlayerType.SHARK:
                if (GameManager.Instance.GetCoinLevel() >= CoinLevel.Impossible)
                {
                    PlayerMorphUtil.Instance.ToShark();
                    GetComponent<RectTransform>().localScale = Vector3.one * 1.3f;
                }
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Unlocks the button at runtime, with the same sprite swap that Start does for buttons enabled
    /// from the start.
    /// </summary>
    public void EnableSelect(){
        playerEnabled = true;
        GetComponent<RectTransform>().GetComponent<Image>().sprite = btnImage;
    }

}
