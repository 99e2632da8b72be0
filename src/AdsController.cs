/*
 * Shows rewarded video ads and hands out their rewards: continuing after a game over, double
 * coins for a while, or wings on the next jump. A reward is given only when the video finishes;
 * otherwise the player is told why nothing was given.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class AdsController : MonoBehaviour
{
    public static AdsController Instance;

    public const string CONTINUE = "continue";
    public const string DOUBLE_COINS = "doubleCoins";
    public const string WINGS = "wings";

    public string gameId;
    public bool testMode;

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    void Start()
    {
        Advertisement.Initialize(gameId, testMode);
    }

    public void ShowRewardedAd(string reward)
    {
        Advertisement.Show("rewardedVideo", new ShowOptions { resultCallback = result => GiveReward(result, reward) });
    }

    private void GiveReward(ShowResult result, string reward)
    {
        if (result != ShowResult.Finished)
        {
            GameManager.Instance.ShowError("The video did not finish, so there is no reward");
            if (reward == CONTINUE)
            {
                GameManager.Instance.continueBtn.GetComponent<GameOverStartBtn>().CanBeClicked = true;
            }
            return;
        }

        switch (reward)
        {
            case CONTINUE:
                GameManager.Instance.ResetGame(true);
                break;
            case DOUBLE_COINS:
                GameManager.Instance.rewardBtn.SetActive(false);
                GameManager.Instance.DoubleCoinsForDuration(30);
                break;
            case WINGS:
                GameManager.Instance.wingsRewardBtn.SetActive(false);
                GameManager.Instance.WingsForDuration(10);
                break;
        }
    }
}
