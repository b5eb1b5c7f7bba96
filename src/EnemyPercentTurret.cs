/*
 * Every 3 seconds, starts a burst of three pooled EnemyLaserProjectiles from the fire transform,
 * each at triple size. Each burst runs in its own coroutine, so the timer loop keeps counting
 * while a burst plays.
 */
using UnityEngine;
using System.Collections;

public class EnemyPercentTurret : TurretBase {
    public Transform myFireTrans;

    private float fireCoolTime;
    private bool isFire = false;

    [SerializeField]
    private float firePerSec = 2f;


    protected override void Awake() {
        base.Awake();
        // A transform set in the inspector is used if present; otherwise the child named
        // "Firetrans" is looked up.
        if (myFireTrans == null) myFireTrans = transform.FindChild("Firetrans");
    }
    
    protected override void FireStartBefore() {
        fireCoolTime = 3;
    }

    protected override void FireStopBefore() {

    }
    public override IEnumerator FireCoroutine() {
        float totalTime = 0f;
        while (true) {
            totalTime += Time.deltaTime;
            if (totalTime >= fireCoolTime) {
                totalTime -= fireCoolTime;
                StartCoroutine(Fire());
            }
            yield return null;
        }
    }

    IEnumerator Fire() {
        GameObject newObj = null;
        WaitForSeconds wait = new WaitForSeconds(0.6f);
        // Shots leave at 0, 0.6 and 1.2 s, and the wait follows even a failed pool draw. A burst
        // therefore ends well inside the 3 s cycle.
        for (int i = 0; i < 3; i++) {
            if (ObjectPoolManager.TryGetNextObject("EnemyLaserProjectile", myFireTrans.position, myFireTrans.rotation, out newObj)) {
                Projectile projectile = newObj.GetComponent<Projectile>();
                if (projectile) {
                    projectile.Fire(myFireTrans.up);
                    projectile.transform.localScale = Vector3.one * 3;
                }
            }
            yield return wait;

        }
    }
}
