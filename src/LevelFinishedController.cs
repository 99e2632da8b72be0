/*
 * Plays the end-of-level sequence each time its object is enabled. It shows the fish for the
 * current coin level, fades its own panel in over one second and waits twelve seconds. It then
 * fades a black panel in, shows the matching price object and hides the cutscene. After eight more
 * seconds it resets the game and fades the panel out over two seconds before deactivating itself.
 * Disabling zeroes the alphas and hides every fish and price object, so the next enable starts
 * from the same state.
 */
using System.Collections;
using UnityEngine;

public class LevelFinishedController : MonoBehaviour
{
	public GameObject black;
	public GameObject bg;
	public GameObject goldfish;
	public GameObject pike;
	public GameObject sailfish;
	public GameObject orca;
	public GameObject whale;

	public GameObject pikePrice;
	public GameObject sailfishPrice;
	public GameObject orcaPrice;
	public GameObject whalePrice;
	public GameObject sharkPrice;

	public GameObject cutSceneContainer;

	CoinLevel newCoinLevel;

	private void OnEnable()
	{
		// The level is read once and reused after the long wait, so the price shown pairs with the
		// fish shown; levels without a case activate nothing.
		newCoinLevel = GameManager.Instance.GetCoinLevel();

		switch (newCoinLevel)
		{
			case CoinLevel.Second:
				goldfish.SetActive(true);
				break;
			case CoinLevel.Third:
				pike.SetActive(true);
				break;
			case CoinLevel.Fourth:
				sailfish.SetActive(true);
				break;
			case CoinLevel.Fifth:
				orca.SetActive(true);
				break;
			case CoinLevel.Impossible:
				whale.SetActive(true);
				break;
		}

		StartCoroutine(FadeLevelFinishedPanelIn());
	}

	private void OnDisable()
	{
		GetComponent<CanvasGroup>().alpha = 0;
		black.GetComponent<CanvasGroup>().alpha = 0;
		cutSceneContainer.GetComponent<CanvasGroup>().alpha = 1;

		sailfishPrice.SetActive(false);
		pikePrice.SetActive(false);
		orcaPrice.SetActive(false);
		whalePrice.SetActive(false);
		sharkPrice.SetActive(false);
		goldfish.SetActive(false);
		pike.SetActive(false);
		sailfish.SetActive(false);
		orca.SetActive(false);
		whale.SetActive(false);
	}

	// Use this for initialization
	void Start()
	{
		
	}

	// Update is called once per frame
	void Update()
	{
	}

	IEnumerator FadeLevelFinishedPanelIn()
	{
		// UI immediattely shows
		bg.SetActive(true);
		CanvasGroup menuPanel = this.GetComponent<CanvasGroup>();

		float seconds = 1f;
		while (menuPanel.alpha < 1)
		{
			// Adds deltaTime/seconds per frame, so at 60 fps alpha rises about 0.0167 per frame
			// and needs roughly 60 frames to reach 1.
			menuPanel.alpha += Time.deltaTime / seconds;
			yield return null;
		}

		yield return new WaitForSeconds(12);

		// FadeBlackIn runs in parallel; waiting the same duration makes the price appear about
		// when the black panel turns opaque.
		StartCoroutine(FadeBlackIn(seconds));
		yield return new WaitForSeconds(seconds);


		switch (newCoinLevel)
		{
			case CoinLevel.Second:
				pikePrice.SetActive(true);
				break;
			case CoinLevel.Third:
				sailfishPrice.SetActive(true);
				break;
			case CoinLevel.Fourth:
				orcaPrice.SetActive(true);
				break;
			case CoinLevel.Fifth:
				whalePrice.SetActive(true);
				break;
			case CoinLevel.Impossible:
				sharkPrice.SetActive(true);
				break;
		}

		cutSceneContainer.GetComponent<CanvasGroup>().alpha = 0;

		yield return new WaitForSeconds(8);

		// The reset happens before the fade-out starts, so it takes place behind the still-visible
		// panel.
		GameManager.Instance.ResetGame(false);
		StartCoroutine(FadeLevelFinishedPanelOut());
		yield return null;
	}

	IEnumerator FadeLevelFinishedPanelOut()
	{
		CanvasGroup menuPanel = this.GetComponent<CanvasGroup>();

		float seconds = 2f;
		while (menuPanel.alpha > 0)
		{
			menuPanel.alpha -= Time.deltaTime / seconds;
			yield return null;
		}

		// Deactivating fires OnDisable, which restores the alphas for the next run.
		this.gameObject.SetActive(false);
		yield return null;
	}

	IEnumerator FadeBlackIn(float seconds)
	{
		var blackPanel = black.GetComponent<CanvasGroup>();

		while (blackPanel.alpha < 1)
		{
			blackPanel.alpha += Time.deltaTime / seconds;
			yield return null;
		}
		yield return null;
	}

	IEnumerator FadeBlackOut(float seconds)
	{
		var blackPanel = black.GetComponent<CanvasGroup>();

		while (blackPanel.alpha > 0)
		{
			blackPanel.alpha -= Time.deltaTime / 3f;
			yield return null;
		}
		yield return null;
	}
}
