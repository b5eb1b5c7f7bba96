/*
 * Spawns a new copy of empObjSrc at the FireTrans child every 5 seconds, counted in time scaled by
 * the planet's attack speed ratio. Each copy is sized by planet.투사체스케일 and comes with a sound.
 * FireStartBefore zeroes the timer, so every start waits a full cycle before the first pulse.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EMPTurret : TurretBase {
    float totalTime;

    public GameObject empObjSrc;
    private Transform myFireTrans;
    HashSet<EnemyBase> enemySet = new HashSet<EnemyBase>();
    private float coolTime = 5f;
    private float laserDuration = 0.7f;

    protected override void Awake () {
        base.Awake();
        myFireTrans = transform.FindChild("FireTrans");
    }

    protected override void FireStartBefore () {
        totalTime = 0;
    }

    protected override void FireStopBefore () {
    }

    public override IEnumerator FireCoroutine () {
        while(true) {
            totalTime += Time.deltaTime * (GameManager.Instance != null ? GameManager.Instance.planet.attackSpeedRatio : 1);
            
            if (totalTime >= coolTime) {
                // Subtracting keeps the overshoot. At ratio 2 a pulse comes every 2.5 s.
                totalTime -= coolTime;

                GameObject go = GameObject.Instantiate(empObjSrc, myFireTrans.position, Quaternion.identity);
                go.transform.localScale = Vector3.one * (GameManager.Instance != null ? GameManager.Instance.planet.투사체스케일 : 1);

                AudioManager.Instance.PlaySFX("turret_cc");
            }
            yield return null;
        }
    }

    public override void RecipeOn() {

    }
}
