/*
 * Runs the tutorial overlay. Enabling it shows every panel, makes each one clickable and sets
 * GameManager.TutorialTime. FadePanel fades a panel's alpha to 0 over one second and blocks
 * further clicks on it. A coroutine then deactivates the panel. Once every panel is inactive, the
 * controller deactivates itself, and OnDisable clears TutorialTime.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class TutorialController : MonoBehaviour
{
    public GameObject[] tutorialImages;

    void OnEnable()
    {
        Debug.Log("TUTORIAL TIME");
        GameManager.Instance.TutorialTime = true;
        foreach (GameObject item in tutorialImages)
        {
            item.SetActive(true);
            item.GetComponent<Button>().interactable = true;
        }
    }

    public void FadePanel(GameObject go)
    {
        int seconds = 1;
        var img = go.GetComponent<Image>();
        img.CrossFadeAlpha(0, seconds, false);
        StartCoroutine(Disable(seconds, go));
        // Blocks repeat clicks from starting another fade and coroutine for the same panel.
        go.GetComponent<Button>().interactable = false;
    }

    IEnumerator Disable(float seconds, GameObject go)
    {
        yield return new WaitForSeconds(seconds);
        go.SetActive(false);

        if (tutorialImages.All(item => !item.activeSelf))
        {
            // The coroutine runs on this object, so deactivating it here also ends the coroutine.
            gameObject.SetActive(false);
        }

        yield return null;
    }

    private void OnDisable() {
        GameManager.Instance.TutorialTime = false;
    }
}
