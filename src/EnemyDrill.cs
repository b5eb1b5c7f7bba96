/*
 * Hurts the planet while something stays inside the drill's trigger; the drill moves itself to the
 * enemy projectile layer on enable. Entering sets a single shared flag and zeroes the timer. Each
 * stay step adds fixedDeltaTime, and every 0.2 s the planet is hit. Any exit clears the flag.
 * Starting and stopping fire only switch the animation between Spin and Idle.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemyDrill : TurretBase {
    public float damageCountPerSec = 5f;

    private float totalTime;
    private float intervalTime;

    private Dictionary<EnemyHealth, float> enemyHealthSet = new Dictionary<EnemyHealth, float>();
    private Animator anim;
    private bool isEnterTrigger = false;
    float myTotalTime;
    float myIntervalTime = 0.2f;

    protected override void Awake() {
        base.Awake();
        anim = GetComponentInChildren<Animator>();
    }

    protected override void OnEnable() {
        gameObject.layer = LayerMask.NameToLayer("EnemyProjectile");
    }

    protected override void FireStartBefore() {
        if (anim) {
            anim.Play("Spin");
        }
    }

    protected override void FireStopBefore() {
        if (anim) {
            anim.Play("Idle");
        }
    }

    void OnTriggerEnter2D(Collider2D col) {
        isEnterTrigger = true;
        myTotalTime = 0;
    }

    void OnTriggerStay2D(Collider2D col) {
        if(isEnterTrigger) {
            myTotalTime += Time.fixedDeltaTime;
            // With fixedDeltaTime 0.02, ten steps reach 0.2. Attack speed does not scale this
            // timer, and no hit lands without a GameManager.
            if(myTotalTime >= myIntervalTime) {
                myTotalTime -= myIntervalTime;
                if (GameManager.Instance) {
                    GameManager.Instance.planet.HitMe(collider2D);
                }
            }
        }
    }

    void OnTriggerExit2D(Collider2D col) {
        isEnterTrigger = false;
    }
}
