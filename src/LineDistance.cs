/*
 * Maps the world distance between player and shark onto a UI line: 100 world units equal
 * MAX_DISTANCE, and that span is drawn across half the screen width, to the left of the whale
 * avatar.
 */
using UnityEngine;

/*
* Controls the movement of the indicator (shark) during gameplay
*/
public class LineDistance : MonoBehaviour
{
	GameObject player;
	GameObject shark;
	GameObject whaleAvatar;
	GameObject sharkAvatar;
	RectTransform sharkAvatarTransform;

	Vector2 originalPos;

	public const float MAX_DISTANCE = 940f;
	public float distance;
	public float screenConstant;
	public float lineWidth;

	// Use this for initialization
	void Start()
	{
		player = GameObject.FindWithTag("Player");
		shark = GameObject.FindWithTag("Shark");
		whaleAvatar = GameObject.FindWithTag("line-whale");
		sharkAvatar = GameObject.FindWithTag("line-shark");
		sharkAvatarTransform = sharkAvatar.GetComponent<RectTransform>();
		originalPos = sharkAvatarTransform.anchoredPosition;
		lineWidth = Screen.width / 2;
		screenConstant = MAX_DISTANCE / lineWidth;
	}

	// Update is called once per frame
	void Update()
	{
		if (player == null)
		{
			return;
		}
		distance = Vector2.Distance(player.transform.position, shark.transform.position);
		// For example, 50 units apart gives 470; on a 1080-pixel-wide screen screenConstant is
		// 940/540, so the avatar sits 270 pixels left of the whale. Past 100 units it returns to
		// its start position.
		distance = (distance / 100) * MAX_DISTANCE;
		if (distance > MAX_DISTANCE)
		{
			sharkAvatarTransform.anchoredPosition = originalPos;
		}
		else
		{
			sharkAvatar.transform.position =
				new Vector2(whaleAvatar.transform.position.x - (distance / screenConstant), sharkAvatar.transform.position.y);
		}
	}
}
