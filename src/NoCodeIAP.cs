/*
 * Handles purchase callbacks wired from UI events. A success unlocks all characters and, unless
 * silent, shows the success panel; a failure writes the reason into the error panel.
 * CancelPurchase hides whichever of the prompt, error and success panels are active.
 */
using UnityEngine;
using SimpleJSON;
using UnityEngine.Purchasing;
using UnityEngine.UI;



public class NoCodeIAP : MonoBehaviour {

	public GameObject iapError;

	public GameObject iapErrorText;

	public GameObject iapSuccess;

	public GameObject iapPrompt;

	public void CancelPurchase() {
		if (iapPrompt != null && iapPrompt.activeSelf) {
			iapPrompt.SetActive(false);
		}
		if (iapError != null && iapError.activeSelf) {
			iapError.SetActive(false);
		}
		if (iapSuccess != null && iapSuccess.activeSelf) {
			iapSuccess.SetActive(false);
		}
	}

	public void OnPurchaseSuccess() {
		GameManager.Instance.UnlockAllCharacters();
		this.ShowSuccess();
	}

		public void OnPurchaseSuccessSilent() {
		GameManager.Instance.UnlockAllCharacters();
	}

	public void ShowError(string error) {
		iapError.SetActive(true);
		iapErrorText.GetComponent<Text>().text = error;
	}


	public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
	{
		// The panel shows only the name of the failure reason enum value.
		this.ShowError(failureReason.ToString());
	}

	public void ShowSuccess() {
		iapSuccess.SetActive(true);
	}
}
