/*
 * Sits on the water line and tells when the player crosses it. Each physics step it compares the
 * player's height with its own; on a crossing it records whether the player is in the water,
 * puffs water, and lets PlayerMorphUtil hand the fish to gravity above the surface or give
 * control back below it.
 */
using UnityEngine;

public class WaterSurface : MonoBehaviour
{
    public GameObject player;

    private bool playerBelow = true;

    void FixedUpdate()
    {
        bool below = player.transform.position.y < transform.position.y;
        if (below != playerBelow)
        {
            playerBelow = below;
            GameManager.Instance.playerInWater = below;
            PlayerMorphUtil.Instance.WaterPuff();
            PlayerMorphUtil.Instance.DisableFlyMode();
        }
    }
}
