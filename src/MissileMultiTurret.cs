/*
 * Fires a volley from every fire point in myFireTrans, in array order, one pooled missile per
 * point and 0.1 seconds apart. Each missile is sized to the planet projectile scale and launched
 * along that point's up direction. The cooldown loop and the volley share totalTime: after
 * starting a volley, the loop pauses until Fire sets totalTime back to zero.
 */
using System.Collections;
using UnityEngine;

public class MissileMultiTurret : TurretBase
{
    [SerializeField]
    Transform[] myFireTrans;
    float fireCoolTime;
    bool isFire;
    float totalTime;

    [SerializeField]
    float firePerSec = 2.0f;

    protected override void Awake()
    {
        base.Awake();
    }

    protected override void FireStartBefore()
    {
        fireCoolTime = 2.5f;
    }

    protected override void FireStopBefore()
    {

    }

    public override IEnumerator FireCoroutine()
    {
        totalTime = 0.0f;
        while (true)
        {
            totalTime += Time.deltaTime * (GameManager.Instance != null ? GameManager.Instance.planet.attackSpeedRatio : 1.0f);
            if (totalTime >= fireCoolTime)
            {
                totalTime -= fireCoolTime;
                StartCoroutine(Fire());

                // The next cooldown therefore counts from the end of the volley, and any overshoot
                // is discarded. With four fire points, 0.4 s pass before counting starts again.
                yield return new WaitUntil(() => totalTime == 0.0f);
            }

            yield return null;
        }
    }
    
    IEnumerator Fire()
    {
        WaitForSeconds wait = new WaitForSeconds(0.1f);
        GameObject newObj = null;

        string poolName = "ProjectileMissileMulti";
        if (GameManager.Instance != null)
        {
            if (GameManager.Instance.IsRecipeHave(myTurretType))
            {
                poolName = "ProjectileMissileMultiUp";
            } else
            {
                poolName = "ProjectileMissileMulti";
            }
        }

        for (int i = 0; i < myFireTrans.Length; i++)
        {
            // A point whose pool request fails is skipped, but its 0.1 s wait still happens.
            if (ObjectPoolManager.TryGetNextObject(poolName, myFireTrans[i].position, myFireTrans[i].rotation, out newObj))
            {
                AudioManager.Instance.PlaySFX("turret_missile_shoot");
                ProjectileMissile projectile = newObj.GetComponent<ProjectileMissile>();

                if (projectile)
                {
                    projectile.transform.localScale = Vector3.one * (GameManager.Instance != null ? GameManager.Instance.planet.투사체스케일 : 1f);
                    projectile.Fire(myFireTrans[i].up);
                }
            }
            yield return wait;
        }

        totalTime = 0.0f;
    }
}
