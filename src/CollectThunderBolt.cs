/*
 * A trigger pickup for the Player tag: it deactivates itself, plays its pick sound only if one is
 * assigned, then raises GameManager's jump meter.
 */
using UnityEngine;

public class CollectThunderBolt : MonoBehaviour
{
    public AudioClip pickSound;
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag.Equals("Player"))
        {
            gameObject.SetActive(false);
            if (pickSound != null)
            {
                AudioManager.Instance.PlayGameFxGracefully(pickSound);
            }
            GameManager.Instance.IncreaseJumpMeter();
        }
    }
}
