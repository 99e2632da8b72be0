/*
 * Starts the game on the first click only; when the general counter is zero, it first runs the
 * tutorial and polls each frame until the tutorial ends. Starting fades the parent canvas group
 * out over two seconds and then deactivates the main menu, while the counter bump, the game start
 * and the click sound happen at once.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections;

public class MainMenuStartBtn: MonoBehaviour, IPointerClickHandler {
	
	GameObject mainMenu;
	bool clicked;

	// Use this for initialization
	void Start () {
		this.mainMenu = GameObject.FindGameObjectWithTag("MainMenu");
	}
	
	public void OnPointerClick(PointerEventData eventData) {
		if (this.clicked) return;
		this.clicked = true;

		if (GameManager.Instance.GeneralCounter == 0) {
			GameManager.Instance.RunTutorial ();
			StartCoroutine (this.WaitUntilTutorialIsOver ());
		} else {
			this.StartGame ();
		}
	}

	IEnumerator WaitUntilTutorialIsOver() {
		while (GameManager.Instance.TutorialTime) {
			yield return null;
		}
		this.StartGame ();
	}

	IEnumerator FadeMenuPanelOut()
	{
		CanvasGroup menuPanel = this.GetComponentInParent<CanvasGroup>();
		menuPanel.interactable = false;
		while (menuPanel.alpha > 0)
		{
			menuPanel.alpha -= Time.deltaTime / 2f;
			yield return null;
		}

		this.mainMenu.SetActive(false);
		yield return null;
	}

	private void StartGame()
	{
		StartCoroutine(FadeMenuPanelOut());
		GameManager.Instance.IncGeneralCounter ();
		GameManager.Instance.StartGame ();
		GetComponent<AudioSource>().Play();
	}
}
