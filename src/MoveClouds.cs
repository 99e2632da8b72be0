/*
 * Scrolls every child left by 0.1 local units per frame and wraps any child at or past x -30 back
 * to x 30.
 */
using UnityEngine;

public class MoveClouds : MonoBehaviour {
	// Update is called once per frame
	void Update () {
		foreach (Transform child in this.gameObject.transform)
		{
			 if (child.localPosition.x <= -30)
			 {
			    Vector3 temp = child.localPosition;
			    temp.x = 30;
			    child.localPosition = temp;
			 }
			else {
				Vector3 temp = child.localPosition;
				temp.x -= 0.1f;
				child.localPosition = temp;
			}
		}
	}
}
