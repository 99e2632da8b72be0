/*
 * Plays frameArray as a one-shot animation, advancing one frame every 0.1 seconds. It destroys its
 * GameObject once the last frame is reached.
 */
using UnityEngine;

public class SpriteAnimator : MonoBehaviour
{
  [SerializeField]
  private Sprite[] frameArray = default;
  private int currentFrame;
  private float timer;
  private SpriteRenderer spriteRenderer;

  private float frameRate = .1f;

  private void Awake()
  {
    spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
  }

  // Update is called once per frame
  private void Update()
  {
    timer += Time.deltaTime;
    if (timer >= frameRate)
    {
      // Subtracting rather than zeroing the timer keeps leftover time, so the frame rate does not
      // drift.
      timer -= frameRate;
      currentFrame = (currentFrame + 1) % frameArray.Length;
      spriteRenderer.sprite = frameArray[currentFrame];
    }
    // The last frame is shown only in the same update that destroys the object. A one-element
    // array is destroyed on its first update.
    if (frameArray.Length - 1 == currentFrame)
    {
      Destroy(gameObject);
    }
  }
}
