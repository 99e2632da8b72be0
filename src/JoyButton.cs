/*
 * Tracks whether an on-screen button is held, set by pointer events or by the space key in debug
 * builds, and counts frames held in lapsed, which resets only on pointer release.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class JoyButton : MonoBehaviour, IPointerUpHandler, IPointerDownHandler{
	[HideInInspector] public bool pressed;
	[HideInInspector] public long lapsed;

	void Start(){
	}

	void Update(){
		if(pressed) lapsed++;

		if(Debug.isDebugBuild){
			if(Input.GetKeyDown(KeyCode.Space)){
				pressed = true;
			}else if(Input.GetKeyUp(KeyCode.Space)){
				pressed = false;
			}
		}
	}

	public void OnPointerDown(PointerEventData eventData){
		pressed = true;
	}

	public void OnPointerUp(PointerEventData eventData){
		lapsed = 0L;
		pressed = false;
	}
}
