/*
 * Base for short-lived barrier effects. When enabled, the effect grows, plays a sound, fades out
 * and destroys itself. While it is alive, it applies the subclass's ActionBarrier to each enemy it
 * touches, and skips bosses unless isInfluenceBoss is set.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class BarrierObjBase : MonoBehaviour {
    protected SpriteRenderer spriteRenderer;
    public bool isInfluenceBoss; // 보스에게도 영향을
    void Awake()
    {
        spriteRenderer = GetComponentInChildren<SpriteRenderer>();

    }

    void OnEnable()
    {
        // The scale reaches 10 in 0.35 s, while the fade starts at 0.2 s and lasts 0.5 s, so the
        // object lives about 0.7 s.
        transform.DOScale(10f, 0.35f);
        AudioManager.Instance.PlaySFX("planetz_use_shield");
        spriteRenderer.DOColor(new Color(1f, 1f, 1f, 0f), 0.5f).SetDelay(0.2f).OnComplete(() =>
        {
            Destroy(gameObject);
        });
    }

    IEnumerator OnEnableCoroutine()
    {
        yield return new WaitForSeconds(0.15f);
        spriteRenderer.DOColor(new Color(1f, 1f, 1f, 0f), 0.2f).OnComplete(()=>
        {
            Destroy(gameObject);
        });
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.CompareTag("Enemy"))
        {
            EnemyBase enemy = col.GetComponentInParent<EnemyBase>();
            if (enemy)
            {
                if(!(enemy is EnemyBoss))
                {
                    ActionBarrier(enemy);
                }
                else // 보스일 때
                {
                    if(isInfluenceBoss) // 보스에게도 영향을 끼치느냐
                    {
                        ActionBarrier(enemy);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Empty by default, so a plain BarrierObjBase only animates and never affects enemies.
    /// </summary>
    protected virtual void ActionBarrier(EnemyBase enemy)
    {
    }
}
