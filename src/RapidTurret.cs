/*
 * Fires bursts of three pooled laser projectiles from myFireTrans, 0.1 seconds apart, each scaled
 * to the planet projectile scale and launched along the fire point's up direction. A looping
 * cooldown starts a new burst coroutine each time its timer passes 0.9 seconds.
 */
using System.Collections;
using UnityEngine;

public class RapidTurret : TurretBase
{
    float fireCoolTime;
    bool isFire;

    public Transform myFireTrans;

    [SerializeField]
    float firePerSec = 2.0f;

    protected override void Awake()
    {
        base.Awake();
        // A fire point assigned in the inspector takes priority; the child named Firetrans is
        // looked up only when none is set.
        if(myFireTrans == null)
        {
            myFireTrans = transform.FindChild("Firetrans");
        }
    }

    protected override void FireStartBefore()
    {
        fireCoolTime = 0.9f;
    }

    protected override void FireStopBefore()
    {

    }

    public override IEnumerator FireCoroutine()
    {
        float totalTime = 0.0f;
        while (true)
        {
            // This timer scales with the planet's rotateSpeedRatio: at ratio 1.5 a burst starts
            // every 0.6 s of real time, and any overshoot carries over.
            totalTime += Time.deltaTime * (GameManager.Instance != null ? GameManager.Instance.planet.rotateSpeedRatio : 1.0f);
            if(totalTime >= fireCoolTime)
            {
                totalTime -= fireCoolTime;
                StartCoroutine(Fire());
            }

            yield return null;
        }
    }

    IEnumerator Fire()
    {
        GameObject newObj = null;
        WaitForSeconds wait = new WaitForSeconds(0.1f);

        
        string poolName = "ProjectileLaser";
        if (GameManager.Instance != null)
        {
            if (GameManager.Instance.IsRecipeHave(myTurretType))
            {
                poolName = "ProjectileLaserUp";
            }
            else
            {
                poolName = "ProjectileLaser";
            }
        }

        // A shot whose pool request fails is skipped, but the 0.1 s gap is still kept.
        for (int i = 0; i < 3; i++)
        {
            if (ObjectPoolManager.TryGetNextObject(poolName, myFireTrans.position, myFireTrans.rotation, out newObj))
            {
                AudioManager.Instance.PlaySFX("turret_missile_shoot");

                Projectile projectile = newObj.GetComponent<Projectile>();

                if (projectile)
                {
                    projectile.transform.localScale = Vector3.one * (GameManager.Instance != null ? GameManager.Instance.planet.투사체스케일 : 1f);
                    projectile.Fire(myFireTrans.up);
                }
            }
            yield return wait;
        }
    }

}
