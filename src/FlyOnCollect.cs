/*
 * When a Player-tagged collider enters this pickup, the pickup destroys itself, plays pickSound if
 * set, and calls Fly(10f).
 */
using UnityEngine;

public class FlyOnCollect : MonoBehaviour {

    public GameObject flyBoy;
    public AudioClip pickSound;

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag.Equals("Player"))
        {
            // Destroy is deferred to frame end, so the lines below still run.
            Destroy(gameObject);

            if(pickSound != null)
            {
                AudioManager.Instance.PlayGameFxGracefully(pickSound);
            }
            
            PlayerMorphUtil.Instance.Fly(10f);
        }
    }
}
