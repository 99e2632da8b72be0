/*
 * Continue button on the game-over panel: it ignores clicks until GameManager's fade sets
 * CanBeClicked, then plays a rewarded ad, or shows an error and re-arms itself when no ad is
 * ready.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Advertisements;

public class GameOverStartBtn : MonoBehaviour, IPointerClickHandler
{
    private bool canBeClicked;

    public bool CanBeClicked { get => canBeClicked; set => canBeClicked = value; }
    
    public void OnPointerClick(PointerEventData eventData)
    {
        if(canBeClicked)
        {
            // Disarmed first so repeated clicks cannot start a second ad.
            canBeClicked = false;
            if (Advertisement.IsReady("rewardedVideo"))
            {
                AdsController.Instance.ShowRewardedAd(AdsController.CONTINUE);
            }
            else
            {
                GameManager.Instance.ShowGeneralError("Video could not be loaded. Check your Internet connection");
                canBeClicked = true;
            }
        }
    }
}
