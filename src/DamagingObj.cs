/*
 * Area damage zone: an enemy entering the trigger takes damage at once and is registered in
 * enemyHealthSet, then while it stays it is hit again each time its own accumulated time reaches
 * 1/damageCountPerSec. ReserveDestroy schedules the end, which stops the audio, plays the "End"
 * animation and destroys the object once that animation completes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DamagingObj : MonoBehaviour {
    private float intervalTime;

    private AudioSource audioS;
    private Animator anim;

    public float damageCountPerSec = 10f;
    public float damage = 15f;
    /// <summary>
    /// Time each enemy has accumulated since its last hit; keys are only added on entry, so
    /// OnTriggerStay2D ticks only enemies that entered.
    /// </summary>
    private Dictionary<EnemyHealth, float> enemyHealthSet = new Dictionary<EnemyHealth, float>();
    private float durationTime = 5f;

    private void Awake() {
        anim = GetComponentInChildren<Animator>();
        audioS = GetComponent<AudioSource>();
    }

    private void OnEnable() {

    }


    private void OnTriggerEnter2D(Collider2D col) {
        EnemyHealth enemyHealth = col.GetComponentInChildren<EnemyHealth>();
        if (enemyHealth == null) {
            enemyHealth = col.GetComponentInParent<EnemyHealth>();
        }
        if (enemyHealth != null) {
            enemyHealth.HitMe(damage);
            if (!enemyHealthSet.ContainsKey(enemyHealth)) {
                enemyHealthSet.Add(enemyHealth, 0f);
            }

        }
    }
    private void OnTriggerStay2D(Collider2D col) {
        // Recomputed on every call, so changes to damageCountPerSec take effect at once; at 10 per
        // second the interval is 0.1 s.
        intervalTime = 1f / damageCountPerSec;

        EnemyHealth enemyHealth = col.GetComponentInChildren<EnemyHealth>();
        if (enemyHealth == null) {
            enemyHealth = col.GetComponentInParent<EnemyHealth>();
        }
        if (enemyHealth != null && enemyHealthSet.ContainsKey(enemyHealth)) {
            enemyHealthSet[enemyHealth] += Time.fixedDeltaTime;

            if (enemyHealthSet[enemyHealth] >= intervalTime) {
                // Subtracting instead of resetting keeps leftover time: with a 0.1 s interval,
                // 0.12 accumulated deals a hit and leaves 0.02.
                enemyHealthSet[enemyHealth] -= intervalTime;

                enemyHealth.HitMe(damage);
            }
        }
    }

    public void ReserveDestroy(float durationTime) {
        this.durationTime = durationTime;
        Invoke("DestroyMe", this.durationTime);
    }

    void DestroyMe() {
        audioS.Stop();
        StartCoroutine(AnimSync());
    }

    IEnumerator AnimSync() {
        anim.Play("End");

        yield return null;

        while (true) {
            AnimatorStateInfo info = anim.GetCurrentAnimatorStateInfo(0);
            if (info.normalizedTime >= 1f) {
                Destroy(this.gameObject);
            }
            yield return null;
        }
    }
}
