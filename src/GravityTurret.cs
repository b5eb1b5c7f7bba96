/*
 * Fires one pooled gravity projectile from the FireTrans child every 4 seconds through
 * BasicSingleTurret's timed loop, scaled by attack speed.
 */
using UnityEngine;

public class GravityTurret : BasicSingleTurret {
    private Transform myFireTrans;
    private bool isFire = false;

    private float durationTime = 3f;

    protected override void Awake() {
        base.Awake();
        myFireTrans = transform.FindChild("FireTrans");
    }

    protected override void FireStartBefore() {

        intervalTime = 4f;
        // Replaces the field's initial 3 on each start. The duration is handed to each projectile
        // before Fire.
        durationTime = 2f;
    }


    protected override void Fire() {
        GameObject newObj = null;
        if (ObjectPoolManager.TryGetNextObject("ProjectileGravity", myFireTrans.position, myFireTrans.rotation, out newObj)) {
            ProjectileGravity projectile = newObj.GetComponent<ProjectileGravity>();
            if (projectile) {
                projectile.transform.localScale = Vector3.one * (GameManager.Instance != null ? GameManager.Instance.planet.투사체스케일 : 1);
                projectile.durationTime = durationTime;
                projectile.Fire(myFireTrans.up, 0.5f);
            }

        }
    }

    /// <summary>
    /// Empty, and does not call the base version.
    /// </summary>
    public override void RecipeOn() {

    }
}
