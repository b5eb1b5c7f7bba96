/*
 * Deals damage over time to enemies inside the beam's trigger while the laser object is shown.
 * FireCoroutine shows the laser, sets isFire and stretches laserTrans to a Y scale of 60 over 0.6
 * s; FireStopBefore hides the laser and clears isFire. Entering the trigger deals one hit and
 * starts a timer for that enemy, and FixedUpdate advances the timers while firing. RecipeOn and
 * RecipeOff swap the beam's start and loop sprites.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
public class LaserTurret : TurretBase {

    private float intervalTime;
    [SerializeField]
    private Transform laserTrans;
    [SerializeField]
    private GameObject laserObj;
    private bool isFire = false;

    [SerializeField]
    private Sprite start_non, start_up, loop_non, loop_up;

    [SerializeField]
    private SpriteRenderer loopRenderer, startRenderer;

    public float damageCountPerSec = 5f;

    private Dictionary<EnemyHealth, float> enemyHealthSet = new Dictionary<EnemyHealth, float>();
    private List<EnemyHealth> enemyHealthRemoveList = new List<EnemyHealth>();


    public override void RecipeOn() {
        base.RecipeOn();
        loopRenderer.sprite = loop_up;
        startRenderer.sprite = start_up;
    }

    public override void RecipeOff() {
        base.RecipeOff();
        loopRenderer.sprite = loop_non;
        startRenderer.sprite = start_non;
    }
    protected override void Awake() {
        base.Awake();
    }

    protected override void OnEnable() {
        base.OnEnable();

        // Overwrites any inspector value on each enable. 5 hits per second makes intervalTime 0.2
        // s, and the laser starts hidden.
        damageCountPerSec = 5f;
        intervalTime = 1f / damageCountPerSec;
        enemyHealthSet.Clear();

        laserObj.SetActive(false);
    }

    public override IEnumerator FireCoroutine() {
        laserObj.SetActive(true);
        isFire = true;
        // Only the Y scale changes, so the beam grows longer without growing wider.
        laserTrans.DOScaleY(60f, 0.6f);
        yield return null;
    }

    protected override void FireStopBefore() {
        laserObj.SetActive(false);
        isFire = false;
    }


    void OnTriggerEnter2D(Collider2D col) {
        // Children are searched first and parents second, because the health component may sit on
        // either side of the collider.
        EnemyHealth enemyHealth = col.GetComponentInChildren<EnemyHealth>();
        if (enemyHealth == null) {
            enemyHealth = col.GetComponentInParent<EnemyHealth>();
        }
        if (enemyHealth != null) {
            // This hit on entry does not check isFire.
            enemyHealth.HitMe(damage);
            if (!enemyHealthSet.ContainsKey(enemyHealth)) {
                enemyHealthSet.Add(enemyHealth, 0);
            }
        }
    }

    void OnTriggerExit2D(Collider2D col) {
        EnemyHealth enemyHealth = col.GetComponentInChildren<EnemyHealth>();
        if (enemyHealth == null) {
            enemyHealth = col.GetComponentInParent<EnemyHealth>();
        }
        if (enemyHealth != null && enemyHealthSet.ContainsKey(enemyHealth)) {
            enemyHealthSet.Remove(enemyHealth);
        }
    }

    private void FixedUpdate() {

        if (!isFire) return;

        enemyHealthRemoveList.Clear();
        // Copying the keys lets the loop write timer values back and collect inactive enemies
        // without enumerating the dictionary it changes.
        List<EnemyHealth> dicKeys = new List<EnemyHealth>(enemyHealthSet.Keys);
        foreach (var item in dicKeys) {
            if (item.gameObject.activeSelf) {
                float value = enemyHealthSet[item];
                value += Time.fixedDeltaTime * (GameManager.Instance != null ? GameManager.Instance.planet.attackSpeedRatio : 1);
                // At fixedDeltaTime 0.02 and ratio 1, ten steps reach 0.2 s. At ratio 2.5 it takes
                // four steps, which is one hit every 0.08 s.
                if (value >= intervalTime) {
                    value -= intervalTime;
                    item.HitMe(damage);
                }
                enemyHealthSet[item] = value;
            } else {
                enemyHealthRemoveList.Add(item);
            }
        }
        foreach (var item in enemyHealthRemoveList) {
            if (enemyHealthSet.ContainsKey(item)) {
                enemyHealthSet.Remove(item);
            }
        }
    }
}
