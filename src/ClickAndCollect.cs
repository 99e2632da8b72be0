/*
 * A pickup collected by moving the pointer over it. When enabled, it grows from almost nothing
 * before its Animator starts. On pointer entry it credits coins through GameManager, plays a pop
 * sound, spawns a doubled-size particle burst and deactivates itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class ClickAndCollect : MonoBehaviour, IPointerEnterHandler
{
    public ParticleSystem pop;
    public AudioClip popSound;
    public int coinAmount = 1;

    private void OnEnable()
    {
        transform.localScale = new Vector3(0.001f, 0.001f, 0.001f);
        GetComponent<Animator>().enabled = false;
        StartCoroutine(Grow());
    }
    public void OnPointerEnter(PointerEventData eventData)
    {
        GameManager.Instance.CollectCoin(coinAmount);
        AudioManager.Instance.PlayGameFxGracefully(popSound);
        DeactivateWithPop();
    }

    private void DeactivateWithPop()
    {
        if (pop != null)
        {
            ParticleSystem instPop = Instantiate(pop, transform.position, Quaternion.identity);
            instPop.transform.localScale = instPop.transform.localScale * 2.0f;
            Destroy(instPop.gameObject, instPop.main.duration);
        }

        gameObject.SetActive(false);
    }

    /// <summary>
    /// Scales by 1.4 per frame until y reaches 0.43: from 0.001 this takes 19 frames and ends near
    /// 0.6, and only then is the Animator re-enabled.
    /// </summary>
    IEnumerator Grow()
    {
        while (transform.localScale.y < 0.43f)
        {
            Vector3 scale = transform.localScale;
            transform.localScale = scale * 1.4f;
            yield return null;
        }
        GetComponent<Animator>().enabled = true;
        yield return null;
    }
}
