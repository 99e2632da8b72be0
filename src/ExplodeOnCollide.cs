/*
 * Handles 2D collisions, ignoring anything tagged BottomCollider or player-trail and reacting only
 * to bodies named boy-wrapper or tube_bottom(Clone) piece, or tagged Shark. A heavy enough hit
 * plays explosionSound and calls explode on the Explodable that RequireComponent guarantees. When
 * force is set, it also spawns a toon effect and calls ExplosionForce. A lighter hit only plays
 * impactSound.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(Explodable))]
public class ExplodeOnCollide : MonoBehaviour {

    public float explosionTreshold = 10.0f;
    public bool force;
    public GameObject toonExplosion;
    public AudioClip explosionSound;
    public AudioClip impactSound;

    public Explodable _explodable;

    // Use this for initialization
    void Start () {
        _explodable = GetComponent<Explodable>();
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("BottomCollider") || 
            collision.gameObject.CompareTag("player-trail"))
        {   
            return;
        }

        Rigidbody2D rb = collision.gameObject.GetComponent<Rigidbody2D>();

        if (rb != null && (rb.name.Equals("boy-wrapper") || rb.name.Equals("tube_bottom(Clone) piece") || rb.CompareTag("Shark")))
        {
            // Sharks explode at any mass; for example, a boy-wrapper of mass 9 only plays the
            // impact sound, while mass 10 explodes.
            if (rb.mass >= 10 || rb.CompareTag("Shark"))
            {
                if (explosionSound != null)
                {
                    AudioManager.Instance.PlayGameFx(explosionSound);
                }
                
                _explodable.explode();
                
                if (force)
                {
                    // The effect is doubled in scale and destroyed after one second; this path
                    // also needs an ExplosionForce component on this object.
                    GameObject obj = Instantiate(toonExplosion,
                                   gameObject.transform.position, Quaternion.identity);
                    obj.transform.localScale *= 2;
                    GetComponent<ExplosionForce>().doExplosion(gameObject.transform.position);
                    Destroy(obj, 1.0f);
                }
            }
            else
            {
                if(impactSound != null)
                {
                    AudioManager.Instance.PlayGameFxGracefully(impactSound);
                }
            }
        }
    }
}
