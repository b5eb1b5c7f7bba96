/*
 * Launches pooled PodLaserObj pods: the cooldown loop starts a Fire coroutine every 2.3 scaled
 * seconds. Each Fire grows a pod in, pins it to the fire point for 0.9 seconds and then launches
 * it along its up direction. projectileTrans is shared with FireStartBefore and FireStopBefore,
 * which hide the held pod; FireStartBefore also clears the reference.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;

public class PodLaserTurret : TurretBase
{
    Transform myFireTrans;
    float fireCoolTime;
    bool isFire;

    public Transform projectileTrans;
    public Transform projectileTransParent;

    [SerializeField]
    float firePerSec = 0.2f;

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
        
		// Per-round values replace the field initialisers, so exploScale becomes 3 and the
		// cooldown becomes 2.3 s.
		targetScale = 1.5f;
		exploScale = 3f;
		fireCoolTime = 2.3f;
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
            // Each frame adds deltaTime times attackSpeedRatio. At ratio 1 and 60 fps, about 138
            // frames (2.3 / 0.0167) pass before a pod is started.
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
        if (projectileTrans != null && projectileTransParent != null)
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
        float duration = 0.9f;

        string poolName = "PodLaserObj";
        if (GameManager.Instance != null)
        {
            if (GameManager.Instance.IsRecipeHave(myTurretType))
            {
                poolName = "PodLaserObjUp";
            }
            else
            {
                poolName = "PodLaserObj";
            }
        }

        if (ObjectPoolManager.TryGetNextObject(poolName, myFireTrans.position, myFireTrans.rotation, out newObj))
        {
            PodLaserObj projectile = newObj.GetComponent<PodLaserObj>();
            // An object without a PodLaserObj component gets no scale-in or damage and is never
            // launched below, though the 0.9 s hold still runs.
            if (projectile)
            {
                projectileTrans = newObj.transform;
                projectileTrans.localScale = Vector3.zero;
                projectileTrans.DOScale(GameManager.Instance != null ? GameManager.Instance.planet.투사체스케일 : 1f, 0.3f).SetEase(Ease.OutCubic);
                projectile.damage = damage;
            }
            

            while (true)
            {
                totalTime += Time.deltaTime;
                // Pinning depends on projectileTrans being set, so after FireStartBefore clears it
                // the pod stays where it is until launch.
                if (projectileTrans)
                {
                    newObj.transform.position = myFireTrans.position;
                    newObj.transform.rotation = myFireTrans.rotation;
                }

                if (totalTime >= duration)
                {
                    break;
                }
                yield return null;
            }

            AudioManager.Instance.PlaySFX("turret_missile_shoot");

            if(projectile)
                projectile.Fire(projectile.transform.up);
            // Launched, so no longer held: a later FireStop or FireStart leaves it in play.
            if (projectileTrans == newObj.transform)
                projectileTrans = null;

        }
    }
}
