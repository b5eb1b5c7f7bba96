/*
 * Launches mines from the object pool: a looping cooldown coroutine starts one Fire coroutine each
 * time its timer passes the cooldown. Each Fire grows a mine in at the fire point, holds it there
 * for 0.7 seconds and then launches it along its up direction. projectileTrans holds the current
 * mine and is shared with the start and stop hooks, which hide it; FireStartBefore also resets the
 * per-round scale and cooldown values.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;

public class MineTurret : TurretBase
{
    Transform myFireTrans;
    float fireCoolTime;
    bool isFire;

    public Transform projectileTrans;
    public Transform projectileTransParent;

    float targetScale = 1.5f;
	float exploScale = 1.5f;

    protected override void Awake()
    {
        base.Awake();
        myFireTrans = transform.FindChild("FireTrans");
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        
        
    }

    protected override void FireStartBefore()
    {
        if (projectileTrans != null)
        {
            projectileTrans.gameObject.SetActive(false);
        }

		// Per-round values overwrite the field initialisers, so exploScale is 3.5 from the first
		// round on even though it is declared as 1.5.
		targetScale = 1.5f;
		exploScale = 3.5f;
		fireCoolTime = 2.5f;
        // Drops the reference to the mine still held (not yet launched) from the previous round
        // after hiding it.
        projectileTrans = null;
    }

    protected override void FireStopBefore()
    {
        if (projectileTrans != null)
        {
            projectileTrans.gameObject.SetActive(false);
        }
    }

    public override IEnumerator FireCoroutine()
    {
        float totalTime = 0.0f;
        while (true)
        {
            // The timer advances faster with the planet's attackSpeedRatio: at ratio 2, a 2.5 s
            // cooldown fires after 1.25 s of real time. Subtracting the cooldown instead of
            // zeroing keeps the overshoot, so a timer of 2.53 leaves 0.03 toward the next shot.
            totalTime += Time.deltaTime * (GameManager.Instance != null ? GameManager.Instance.planet.attackSpeedRatio : 1.0f);
            if(totalTime >= fireCoolTime)
            {
                totalTime -= fireCoolTime;
                StartCoroutine(Fire());
            }

            yield return null;
        }
    }

    void OnDisable()
    {
        if(projectileTrans != null && projectileTransParent != null)
        {
            projectileTrans.SetParent(projectileTransParent);
            projectileTrans = null;
            projectileTransParent = null;
        }
    }

    IEnumerator Fire()
    {
        GameObject newObj = null;
        float totalTime = 0.0f;
        float duration = 0.7f;
        WaitForEndOfFrame wait = new WaitForEndOfFrame();

        string poolName = "Mine";
		// MineUp is used when GameManager reports the recipe for this turret type; otherwise Mine
		// is used, including when there is no GameManager.
		if (GameManager.Instance != null)
		{
			if (GameManager.Instance.IsRecipeHave(myTurretType))
			{
				poolName = "MineUp";
			}
			else
			{
				poolName = "Mine";
			}
		}

        if (ObjectPoolManager.TryGetNextObject(poolName, myFireTrans.position, myFireTrans.rotation, out newObj))
        {
            Mine projectile = newObj.GetComponent<Mine>();
            projectileTrans = newObj.transform;
            projectileTrans.localScale = Vector3.zero;
            projectileTrans.DOScale(GameManager.Instance != null ? GameManager.Instance.planet.투사체스케일 : 1f, 0.3f).SetEase(Ease.OutCubic);
			projectile.damage = damage;
			// Both sizes are multiplied by the planet scale: exploScale 3.5 with 투사체스케일 1.2 gives
			// 4.2. Without a GameManager the factor is 1.
			projectile.targetScale = targetScale * (GameManager.Instance != null ? GameManager.Instance.planet.투사체스케일 : 1f);
			projectile.exploScale = exploScale * (GameManager.Instance != null ? GameManager.Instance.planet.투사체스케일 : 1f);

            while (true)
            {
                totalTime += Time.deltaTime;
                // The mine follows the fire point only while projectileTrans is set, so once
                // FireStartBefore clears it the pinning stops for the rest of the hold.
                if (projectileTrans != null)
                {
                    newObj.transform.position = myFireTrans.position;
                    newObj.transform.rotation = myFireTrans.rotation;
                }

                if(totalTime >= duration)
                {
                    break;
                }
                yield return null;
            }

            AudioManager.Instance.PlaySFX("turret_missile_shoot");
            projectile.Fire(projectile.transform.up);
            // Launched, so no longer held: a later FireStop or FireStart leaves it in play.
            if (projectileTrans == newObj.transform)
                projectileTrans = null;

        }
    }

}
