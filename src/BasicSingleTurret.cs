/*
 * Fires a volley of pooled projectiles, one from each fire transform, on a fixed interval that the
 * planet's attack speed ratio shortens. FireCoroutine runs once per frame, adding scaled time to
 * fireTotalTime and calling Fire whenever it reaches intervalTime. Fire picks the pool by whether
 * the recipe for this turret type is owned. Subclasses reuse the loop and override Fire or the
 * interval.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class BasicSingleTurret : TurretBase {

    [SerializeField]
    protected Transform[] fireTrans;
    
    protected float fireTotalTime;
    public float intervalTime = 0.2f;
    protected string poolName = "Projectile";
    protected string poolNameNotRecipe = "Projectile";
    protected string poolNameRecipe = "ProjectileUp";

    protected override void Awake() {
        base.Awake();
    }

    protected override void FireStartBefore() {
    }


    public override IEnumerator FireCoroutine() {

        while (true) {
            // With intervalTime 0.2 and a ratio of 2, the total fills twice as fast, so a volley
            // comes every 0.1 s. Subtracting the interval instead of zeroing keeps the overshoot.
            fireTotalTime += Time.deltaTime * (GameManager.Instance != null ? GameManager.Instance.planet.attackSpeedRatio : 1);

            if (fireTotalTime >= intervalTime) {
                Fire();
                fireTotalTime -= intervalTime;
            }

            yield return null;
        }
    }

    protected virtual void Fire() {
        GameObject newObj = null;
        AudioManager.Instance.PlaySFX("turret_missile_shoot");
        if (GameManager.Instance != null) {
            if (GameManager.Instance.IsRecipeHave(myTurretType)) {
                poolName = poolNameRecipe;
            } else {
                poolName = poolNameNotRecipe;
            }
        }
        foreach (var item in fireTrans) {
            if (ObjectPoolManager.TryGetNextObject(poolName, item.position, item.rotation, out newObj)) {
                Projectile projectile = newObj.GetComponent<Projectile>();
                if (projectile) {
                    projectile.transform.localScale = Vector3.one * (GameManager.Instance != null ? GameManager.Instance.planet.투사체스케일 : 1);
                    projectile.Fire(item.up);
                }
            }
        }
    }
}
