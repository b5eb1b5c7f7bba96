/*
 * Fires one pooled ProjectileDam from the first fire transform every 4 seconds through the
 * inherited timed loop, and hands each projectile the turret's durationTime.
 */
using UnityEngine;

public class DamagingTurret : BasicSingleTurret {

    float durationTime = 2f;
    protected override void Awake() {
        base.Awake();
    }

    protected override void FireStartBefore() {
        
        intervalTime = 4f;
        durationTime = 2f;
        damage = 1f;

        // Any copy of the loop started under this name is stopped before a new one starts.
        // fireTotalTime is not reset, so time already counted carries over into the restart.
        StopCoroutine("FireCoroutine");
        StartCoroutine("FireCoroutine");

    }

    protected override void FireStopBefore() {
        StopCoroutine("FireCoroutine");

    }

    protected override void Fire() {
        GameObject newObj = null;
        if (ObjectPoolManager.TryGetNextObject("ProjectileDam", fireTrans[0].position, fireTrans[0].rotation, out newObj)) {
            ProjectileDam projectile = newObj.GetComponent<ProjectileDam>();
            if (projectile) {
                // durationTime is assigned after Fire, and no sound plays for this shot.
                projectile.Fire(fireTrans[0].up, 0.5f);
                projectile.durationTime = durationTime;
                projectile.transform.localScale = Vector3.one * (GameManager.Instance != null ? GameManager.Instance.planet.투사체스케일 : 1);
            }
        }
    }

    public override void RecipeOn() {
    }
}
