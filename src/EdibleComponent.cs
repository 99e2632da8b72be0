/*
 * Makes an object eatable in two ways. Objects flagged edibleByShark go when they collide with a
 * Shark-tagged object. Objects flagged edibleByPlayer go when a bite-trigger enters them, which
 * also plays bite animations and the eat sound and adds boost. Either way the object pops
 * particles, shrinks and is destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EdibleComponent : MonoBehaviour
{
    public ParticleSystem pop;
    public bool edibleByShark = false;
    public bool edibleByPlayer = true;

    /// <summary>
    /// A collision callback only fires for solid colliders, which matches EnemyController leaving
    /// non-edible enemies solid and making player-edible ones triggers.
    /// </summary>
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (edibleByShark)
        {
            if (this.gameObject != null)
            {
                if (collision.gameObject.CompareTag("Shark"))
                {
                    StartCoroutine(ShrinkDestroy());
                }
            }
        }
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (edibleByPlayer)
        {
            if (collision.gameObject.CompareTag("bite-trigger"))
            {
                // The bite-trigger's parent is taken as the player; each active child other than
                // the trigger and the trail is expected to carry an Animator.
                GameObject player = collision.transform.parent.gameObject;
                if (player.transform.childCount > 0)
                {
                    for (int i = 0; i < player.transform.childCount; i++)
                    {
                        GameObject visual = player.transform.GetChild(i).gameObject;
                        if (visual.activeSelf && !visual.CompareTag("bite-trigger") && !visual.CompareTag("player-trail"))
                        {
                            Animator animator = visual.GetComponent<Animator>();
                            animator.SetTrigger("bite");
                        }
                    }
                }
                AudioManager.Instance.PlayEatSoundGracefully();
                GameManager.Instance.IncreaseBoost(0.1f);
                StartCoroutine(ShrinkDestroy());
            }
        }

    }

    IEnumerator ShrinkDestroy()
    {
        PopEffect();

        // Scales by 0.7 per frame until y is at most 0.001, so a y scale of 0.6 vanishes after 18
        // frames.
        while (transform.localScale.y > 0.001f)
        {
            Vector3 scale = transform.localScale;
            transform.localScale = scale * 0.7f;
            yield return null;
        }
        Destroy(gameObject);
        yield return null;
    }

    public void PopEffect()
    {

        if (pop != null)
        {
            ParticleSystem instPop = Instantiate(pop, transform.position, Quaternion.identity);
            Destroy(instPop.gameObject, instPop.main.duration);
        }
    }
}
