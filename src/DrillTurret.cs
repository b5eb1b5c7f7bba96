/*
 * Deals damage over time to enemies inside the drill's trigger. Entering the trigger deals one hit
 * at once and starts a timer for that enemy in enemyHealthSet. While isFire is set, FixedUpdate
 * advances each timer and hits again whenever it passes intervalTime. Exiting the trigger, or the
 * enemy's object going inactive, removes its entry. FireCoroutine only plays the spin animation
 * and sets isFire, which FireStopBefore clears.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DrillTurret : TurretBase {
    public float damageCountPerSec = 5f;

    private float intervalTime;
    private bool isFire = false;
    private Animator drilAnim;

    private Dictionary<EnemyHealth, float> enemyHealthSet = new Dictionary<EnemyHealth, float>();
    private List<EnemyHealth> enemyHealthRemoveList = new List<EnemyHealth>();

    protected override void Awake () {
        base.Awake();

        drilAnim = GetComponentInChildren<Animator>();
    }

    protected override void OnEnable () {
        base.OnEnable();

        // Overwrites any inspector value. 5 hits per second gives an interval of 0.2 s.
        damageCountPerSec = 5f;
        intervalTime = 1f / damageCountPerSec;
        enemyHealthSet.Clear();
    }
    
    public override IEnumerator FireCoroutine () {
        drilAnim.Play("Spin");
        isFire = true;
        yield return null;
    }

    protected override void FireStopBefore () {
        isFire = false;
    }


    void OnTriggerEnter2D (Collider2D col) {
        // The health component may sit below or above the collider, so children are searched first
        // and parents second.
        EnemyHealth enemyHealth = col.GetComponentInChildren<EnemyHealth>();
        if( enemyHealth == null ) {
            enemyHealth = col.GetComponentInParent<EnemyHealth>();
        }
        if(enemyHealth != null ) {
            // This first hit does not check isFire.
            enemyHealth.HitMe(damage);
            if(! enemyHealthSet.ContainsKey(enemyHealth)) {
                enemyHealthSet.Add(enemyHealth, 0);
            }
        }
    }

    void OnTriggerExit2D (Collider2D col) {
        EnemyHealth enemyHealth = col.GetComponentInChildren<EnemyHealth>();
        if( enemyHealth == null ) {
            enemyHealth = col.GetComponentInParent<EnemyHealth>();
        }
        if( enemyHealth != null && enemyHealthSet.ContainsKey(enemyHealth) ) {
            enemyHealthSet.Remove(enemyHealth);
        }
    }

    private void FixedUpdate () {

        if(!isFire) return;

        enemyHealthRemoveList.Clear();
        // The loop works on a copy of the keys, so timer values can be written back without
        // enumerating the dictionary being changed.
        List<EnemyHealth> dicKeys = new List<EnemyHealth>(enemyHealthSet.Keys);
        foreach (var item in dicKeys) {
            if(item.gameObject.activeSelf) {
                float value = enemyHealthSet[item];
                // With fixedDeltaTime 0.02 and ratio 1, a timer reaches 0.2 after ten steps,
                // giving five hits per second. Ratio 2 gives ten hits per second.
                value += Time.fixedDeltaTime * (GameManager.Instance != null ? GameManager.Instance.planet.attackSpeedRatio : 1);
                if(value >= intervalTime) {
                    value -= intervalTime;
                    item.HitMe(damage);
                }
                enemyHealthSet[item] = value;
            } else {
                enemyHealthRemoveList.Add(item);
            }
        }
        foreach (var item in enemyHealthRemoveList) {
            if(enemyHealthSet.ContainsKey(item)) {
                enemyHealthSet.Remove(item);
            }
        }
    }

    public override void RecipeOn() {

    }
}
