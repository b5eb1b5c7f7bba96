/*
 * Drives a pusher: a cooldown coroutine tweens the fire transform up, stretches the loop bar and
 * enables the plate collider for pushDuration, then retracts everything. While the plate is
 * enabled, each enemy whose collider enters the trigger is pushed once and is tracked in enemySet
 * until the next retraction. The start and stop hooks kill running tweens, restore the rest pose,
 * and restart or stop the cycle.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using DG.Tweening;

public class PushTurret : TurretBase
{
    Transform fireTrans;
    public Transform loopBarTrans;
    public Collider2D plateCol;
    float totalTime;

    HashSet<EnemyBase> enemySet = new HashSet<EnemyBase>();
    float coolTime = 2.0f;
    float pushDuration = 0.7f;

	float speedRatio = 1.0f;

    protected override void Awake()
    {
        base.Awake();
        fireTrans = transform.FindChild("FireTrans");
        plateCol.enabled = false;
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        fireTrans.localPosition = new Vector3(0.0f, 0.54f, 0.0f);
        loopBarTrans.localScale = Vector3.one;
    }
    

    protected override void FireStartBefore()
    {
        // The string overload of StopCoroutine only stops coroutines that were started by name,
        // which is why CoolTimeCorou is started with a string.
        StopCoroutine("CoolTimeCorou");
        enemySet.Clear();
        // This overrides the 2.0 field value, so the first push comes after 1 scaled second.
        coolTime = 1.0f;
        totalTime = 0.0f;
        fireTrans.DOKill(false);
        fireTrans.localPosition = new Vector3(0.0f, 0.54f, 0.0f);
        loopBarTrans.DOKill(false);
        loopBarTrans.localScale = Vector3.one;
        plateCol.enabled = false;
        StopCoroutine("CoolTimeCorou");
        StartCoroutine("CoolTimeCorou");
    }

    protected override void FireStopBefore()
    {
        fireTrans.DOKill(false);
        fireTrans.localPosition = new Vector3(0.0f, 0.54f, 0.0f);
        loopBarTrans.DOKill(false);
        loopBarTrans.localScale = Vector3.one;
        plateCol.enabled = false;
        StopCoroutine("CoolTimeCorou");
    }
    

    IEnumerator CoolTimeCorou()
    {
        while (true)
        {
            totalTime += Time.deltaTime * (GameManager.Instance != null ? GameManager.Instance.planet.attackSpeedRatio : 1.0f);
            if(totalTime >= coolTime)
            {
                // Tween time shrinks as attack speed rises: 0.5 × (1 / 2) = 0.25 s at ratio 2. The
                // plate still stays out for the unscaled pushDuration of 0.7 s.
                fireTrans.DOLocalMoveY(1.0f, 0.5f * (1f / (GameManager.Instance != null ? GameManager.Instance.planet.attackSpeedRatio : 1f))).SetRelative().SetEase(Ease.OutBounce);
                loopBarTrans.DOScaleY(27.0f, 0.5f * (1f / (GameManager.Instance != null ? GameManager.Instance.planet.attackSpeedRatio : 1f))).SetEase(Ease.OutBounce);
                plateCol.enabled = true;
                yield return new WaitForSeconds(pushDuration);
                fireTrans.DOLocalMoveY(-1.0f, 0.5f * (1f / (GameManager.Instance != null ? GameManager.Instance.planet.attackSpeedRatio : 1f))).SetRelative().SetEase(Ease.OutBounce);
                loopBarTrans.DOScaleY(1.0f, 0.5f * (1f / (GameManager.Instance != null ? GameManager.Instance.planet.attackSpeedRatio : 1f))).SetEase(Ease.OutBounce);
                plateCol.enabled = false;
                // Resetting to zero instead of subtracting makes the next cooldown count from the
                // retraction. Clearing enemySet lets the same enemies be pushed again in the next
                // cycle.
                totalTime = 0.0f;
                enemySet.Clear();
            }


            yield return null;
        }


    }

    void OnTriggerEnter2D(Collider2D col)
    {
        // The enemy component may sit on a parent or a child of the collider, so both are
        // searched.
        EnemyBase enemy = col.GetComponentInParent<EnemyBase>();
        if(enemy == null)
            enemy = col.GetComponentInChildren<EnemyBase>();

        if(enemy != null && !enemySet.Contains(enemy))
        {
            enemySet.Add(enemy);
            enemy.Push(1.5f, 0.4f);
        }
    }
    public override void RecipeOn()
    {
        
    }
}
