/*
 * A trigger pickup: when an object tagged Player touches it, the coin parks itself at y = -100 and
 * credits coinAmount through GameManager.
 */
using UnityEngine;

public class CoinCollect : MonoBehaviour
{
    public int coinAmount = 1;
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag.Equals("Player"))
        {
            CollectOneCoin();
        }
    }

    private void CollectOneCoin()
    {
        transform.position = new Vector3(0, -100, transform.position.z);
        GameManager.Instance.CollectCoin(coinAmount);
    }
}
