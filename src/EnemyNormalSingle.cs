/*
 * Enemy turret that fires one pooled EnemyProjectile from each fire transform. The interval is
 * picked at random on each start, and attack speed does not scale it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
public class EnemyNormalSingle : TurretBase {
    [SerializeField]
    protected Transform[] fireTrans;

    protected float fireTotalTime;
    protected float intervalTime = 0.2f;
    protected string poolName = "EnemyProjectile";

    protected override void Awake() {
        base.Awake();
        poolName = "EnemyProjectile";
    }
    protected override void FireStartBefore() {
        // Because of 3f the float overload is used, so the interval can be any value from 2 to 3
        // seconds.
        intervalTime = UnityEngine.Random.Range(2, 3f);
    }


    public override IEnumerator FireCoroutine() {
        while (true) {
            fireTotalTime += Time.deltaTime;

            if (fireTotalTime >= intervalTime) {
                Fire();
                // Leftover time is kept, and fireTotalTime is never reset, so a restart continues
                // from the old total.
                fireTotalTime -= intervalTime;
            }

            yield return null;
        }
    }

    protected virtual void Fire() {
        GameObject newObj = null;
        AudioManager.Instance.PlaySFX("turret_missile_shoot");
        foreach (var item in fireTrans) {
            if (ObjectPoolManager.TryGetNextObject(poolName, item.position, item.rotation, out newObj)) {
                Projectile projectile = newObj.GetComponent<Projectile>();
                if (projectile) {
                    projectile.Fire(item.up);
                    // Scale is set after Fire, at three times normal size.
                    projectile.transform.localScale = Vector3.one * 3;
                }
            }
        }
    }
}
