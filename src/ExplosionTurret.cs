/*
 * Fires one pooled explosive projectile from the FireTrans child every 3 seconds, counted in time
 * scaled by the planet's attack speed ratio. FireStartBefore resets damage to 1 and the cooldown
 * to 3 on each start. The timer inside FireCoroutine starts from zero whenever the coroutine is
 * created. Fire uses the upgraded pool when the recipe for this turret type is owned.
 */
using UnityEngine;
using System.Collections;

public class ExplosionTurret : TurretBase {

    private Transform myFireTrans;
    private float fireCoolTime;
    private bool isFire = false;
    
    protected override void Awake() {
        base.Awake();
        myFireTrans = transform.FindChild("FireTrans");
    }

    protected override void FireStartBefore() {
        damage = 1;
        fireCoolTime = 3;
    }

    protected override void FireStopBefore() {
    }

    public override IEnumerator FireCoroutine() {
        float totalTime = 0f;
        while (true) {
            // At ratio 1.5 a shot comes every 2 s. Subtracting keeps the overshoot.
            totalTime += Time.deltaTime * (GameManager.Instance != null ? GameManager.Instance.planet.attackSpeedRatio : 1);
            if (totalTime >= fireCoolTime) {
                totalTime -= fireCoolTime;
                Fire();
            }
            yield return null;
        }
    }

    private void Fire() {
        GameObject newObj = null;

        // Without a GameManager the base pool is used.
        string poolName = "ProjectileExplo";
        if(GameManager.Instance != null) {
            if (GameManager.Instance.IsRecipeHave(myTurretType)) {
                poolName = "ProjectileExploUp";
            } else {
                poolName = "ProjectileExplo";
            }
        }

        if (ObjectPoolManager.TryGetNextObject(poolName, myFireTrans.position, myFireTrans.rotation, out newObj)) {
            ProjectileExplo projectile = newObj.GetComponent<ProjectileExplo>();
            if (projectile) {
				// Size is set before Fire, at planet.투사체스케일, or 1 without a GameManager.
				projectile.transform.localScale = Vector3.one * (GameManager.Instance != null ? GameManager.Instance.planet.투사체스케일 : 1);
                projectile.Fire(myFireTrans.up, 0.9f);
            }
        }
    }
}
