/*
 * An Explodable add-on that, once fragments are generated, sets each fragment's Rigidbody2D mass
 * to 20 and adds DestroyObjectDelay.
 */
using System.Collections.Generic;
using UnityEngine;

public class DestroyFragments : ExplodableAddon
{
    public override void OnFragmentsGenerated(List<GameObject> fragments)
    {
        foreach (GameObject fragment in fragments)
        {
            fragment.GetComponent<Rigidbody2D>().mass = 20.0f;
            fragment.AddComponent<DestroyObjectDelay>();
        }
    }

}
