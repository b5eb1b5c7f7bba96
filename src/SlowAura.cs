/*
 * An aura that grows into view when enabled and can be resized. It slows enemies while they
 * overlap it, calling SlowOn(0.5f) on entry and SlowOff on exit.
 */
using UnityEngine;
using DG.Tweening;

public class SlowAura : MonoBehaviour {
    [HideInInspector] public Transform transform;
    /// <summary>
    /// Target scale; OnEnable animates to the last value set, starting at 1.
    /// </summary>
    private float scaleValue = 1f;

    void Awake()
    {
        transform = GetComponent<Transform>();
    }

    void OnEnable()
    {
        // 이펙트
        transform.localScale = Vector3.zero;
        transform.DOScale(scaleValue, 0.4f);
    }

    public void EnableScale(float scaleValue)
    {
        this.scaleValue = scaleValue;
        transform.localScale = Vector3.zero;
        transform.DOScale(scaleValue, 0.4f);
    }

    public void AddScale(float ratio)
    {
        scaleValue += ratio;
        // Kills the running scale tween so the new one does not compete with it; from scale 1,
        // AddScale(0.2f) tweens to 1.2 in 0.3 s.
        transform.DOKill();
        transform.DOScale(scaleValue, 0.3f);
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        // Looks up the enemy in the collider's parents first, then its children; the exit handler
        // uses the same lookup.
        EnemyBase enemyScript = col.GetComponentInParent<EnemyBase>();
        if (enemyScript == null)
        {
            enemyScript = col.GetComponentInChildren<EnemyBase>();
        }

        if (enemyScript)
        {
            enemyScript.SlowOn(0.5f);
        }
    }

    void OnTriggerExit2D(Collider2D col)
    {
        EnemyBase enemyScript = col.GetComponentInParent<EnemyBase>();
        if (enemyScript == null)
        {
            enemyScript = col.GetComponentInChildren<EnemyBase>();
        }

        if (enemyScript)
        {
            enemyScript.SlowOff();
        }
    }
}
