/*
 * Plays the ouch sound whenever this body collides with an object tagged NotEdibleEnemy.
 */
using UnityEngine;

public class PlayOuchOnCollide : MonoBehaviour {
    void OnCollisionEnter2D(Collision2D collision) {
        if (collision.gameObject.CompareTag("NotEdibleEnemy")) {
                AudioManager.Instance.PlayOuchSoundGracefully();
            }
    }
}
