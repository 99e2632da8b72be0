// Replacement for the 2D destruction library: Explodable breaks its object into four box
// fragments named "<name> piece", hands them to its addons and takes the object away at once;
// ExplosionForce pushes dynamic bodies away from a point; DestroyObjectDelay removes its object a
// few seconds after it starts.
using System.Collections.Generic;
using UnityEngine;

public class Explodable : MonoBehaviour
{
    public void explode()
    {
        var box = GetComponent<BoxCollider2D>();
        var body = GetComponent<Rigidbody2D>();
        var size = box != null ? box.size : new Vector2(1, 1);
        var fragments = new List<GameObject>();
        for (int i = 0; i < 4; i++)
        {
            var piece = new GameObject(name + " piece");
            var corner = new Vector3((i % 2 - 0.5f) * size.x / 2, (i / 2 - 0.5f) * size.y / 2);
            piece.transform.position = transform.position + transform.rotation * Vector3.Scale(transform.lossyScale, corner);
            piece.transform.rotation = transform.rotation;
            piece.transform.localScale = transform.lossyScale;
            piece.AddComponent<Rigidbody2D>().velocity = body != null ? body.velocity : Vector2.zero;
            piece.AddComponent<BoxCollider2D>().size = size / 2;
            fragments.Add(piece);
        }
        foreach (var addon in GetComponents<ExplodableAddon>()) addon.OnFragmentsGenerated(fragments);
        gameObject.SetActive(false);
        Destroy(gameObject);
    }
}

public abstract class ExplodableAddon : MonoBehaviour
{
    public abstract void OnFragmentsGenerated(List<GameObject> fragments);
}

public class ExplosionForce : MonoBehaviour
{
    public float force = 50f;
    public float radius = 5f;

    public void doExplosion(Vector3 position)
    {
        foreach (var body in Engine.components.FindAll(c => c is Rigidbody2D { bodyType: RigidbodyType2D.Dynamic } && c.IsLive))
        {
            var away = body.transform.position - position;
            if (away.magnitude <= radius) ((Rigidbody2D)body).velocity += (Vector2)away.normalized * (force / ((Rigidbody2D)body).mass);
        }
    }
}

public class DestroyObjectDelay : MonoBehaviour
{
    public float delay = 3f;

    void Start() => Destroy(gameObject, delay);
}
