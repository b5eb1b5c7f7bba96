/*
 * Launches one pooled missile per cooldown: each Fire grows the missile in at the fire point,
 * holds it there for 0.4 seconds and then launches it along its up direction. projectileTrans
 * records the latest held missile. When both references are set, the start, stop and disable hooks
 * reparent that missile under projectileTransParent and clear both references.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;

public class MissileTurret : TurretBase
{
    [SerializeField]
    Transform myFireTrans;
    float fireCoolTime;
    bool isFire;
    
    [SerializeField]
    float firePerSec = 0.2f;

    public Transform projectileTrans;
    public Transform projectileTransParent;

    protected override void Awake()
    {
        base.Awake();
    }

    protected override void OnEnable()
    {
        base.OnEnable();
    }

    protected override void FireStartBefore()
    {
        if (projectileTrans != null && projectileTransParent != null)
        {
            projectileTrans.SetParent(projectileTransParent);
            projectileTrans = null;
            projectileTransParent = null;
        }
        // StopAllCoroutines ends every coroutine on this component, including Fire coroutines
        // still holding a missile, so none of them launches after a restart.
        fireCoolTime = 0.8f;
        StopAllCoroutines();
    }

    protected override void FireStopBefore()
    {
        if (projectileTrans != null && projectileTransParent != null)
        {
            projectileTrans.SetParent(projectileTransParent);
            projectileTrans = null;
            projectileTransParent = null;
        }
    }

    public override IEnumerator FireCoroutine()
    {
        float totalTime = 0.0f;
        while (true)
        {
            // The 0.8 s cooldown is scaled by attackSpeedRatio: at ratio 1.6 a shot is started
            // every 0.5 s of real time, and any overshoot carries over.
            totalTime += Time.deltaTime * (GameManager.Instance != null ? GameManager.Instance.planet.attackSpeedRatio : 1.0f);
            if (totalTime >= fireCoolTime)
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
        float duration = 0.4f;
        WaitForEndOfFrame wait = new WaitForEndOfFrame();

        string poolName = "ProjectileMissile";
        // ProjectileMissileUp is used when GameManager reports the recipe for this turret type;
        // otherwise ProjectileMissile is used.
        if (GameManager.Instance != null)
        {
            if (GameManager.Instance.IsRecipeHave(myTurretType))
            {
                poolName = "ProjectileMissileUp";
            }
            else
            {
                poolName = "ProjectileMissile";
            }
        }

        if (ObjectPoolManager.TryGetNextObject(poolName, myFireTrans.position, myFireTrans.rotation, out newObj))
        {
            ProjectileMissile projectile = newObj.GetComponent<ProjectileMissile>();
            
            projectileTrans = newObj.transform;
            projectileTrans.localScale = Vector3.zero;
            projectileTrans.DOScale(GameManager.Instance != null ? GameManager.Instance.planet.투사체스케일 : 1f, 0.2f).SetEase(Ease.OutCubic);

            while (true)
            {
                totalTime += Time.deltaTime;
                // The missile follows the fire point on every frame of the 0.4 s hold, whether or
                // not projectileTrans is still set.
                newObj.transform.position = myFireTrans.position;
                newObj.transform.rotation = myFireTrans.rotation;

                if (totalTime >= duration)
                {
                    break;
                }
                yield return null;
            }

            AudioManager.Instance.PlaySFX("turret_missile_shoot");
            // The launch direction comes from the missile's own transform, which the hold loop
            // last set to the fire point's rotation.
            projectile.Fire(projectile.transform.up);

        }
    }

}
