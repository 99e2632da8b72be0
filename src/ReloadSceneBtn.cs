/*
 * A click loads the scene named SampleScene, restarting it from scratch.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;


public class ReloadSceneBtn : MonoBehaviour, IPointerClickHandler
{
    public void OnPointerClick(PointerEventData eventData)
        {
        SceneManager.LoadScene("SampleScene");
    }
}
