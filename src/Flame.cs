/*
 * Flame projectile: Fire pushes it out by 1.2 times dir while scaling it up, then after 1.5 s it
 * fades out over 0.3 s and deactivates. An enemy touching it takes damage on entry and, while it
 * is tracked in enemyHealthSet, again in FixedUpdate each time its accumulated time passes
 * 1/damageCountPerSec. Leaving the trigger or becoming inactive drops the enemy from tracking.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class Flame : MonoBehaviour {
    private float intervalTime;

    [HideInInspector]
    public new Transform transform;
    private SpriteRenderer spriteRenderer;

    private new Collider2D collider2D;

    public float damage;

    private Animator anim;

    public float damageCountPerSec = 3f;

    private Dictionary<EnemyHealth, float> enemyHealthSet = new Dictionary<EnemyHealth, float>();
    private List<EnemyHealth> enemyHealthRemoveList = new List<EnemyHealth>();

    private void Awake() {
        collider2D = GetComponentInChildren<Collider2D>();
        transform = GetComponent<Transform>();
        spriteRenderer = GetComponentInChildren<SpriteRenderer>();
        anim = GetComponentInChildren<Animator>();
    }

    void OnEnable() {
        transform.DOKill();

        // Undoes the fade from Disable so a re-enabled flame is visible again.
        spriteRenderer.color = Color.white;
        // Reset to 3 before Fire derives intervalTime from it, which gives one tick about every
        // 0.33 s.
        damageCountPerSec = 3f;

        if (Random.value <= 0.5f) {
            anim.Play("fire01");
        }
        else {
            anim.Play("fire02");
        }

        // Forgets the enemies tracked during the previous activation.
        enemyHealthSet.Clear();
    }

    public void Fire(Vector3 dir) {
        transform.DOKill();
        transform.DOMove(dir * 1.2f, 0.6f).SetRelative().SetEase(Ease.OutCubic);
        // Target scale comes from the GameManager's planet, or is 1 when there is no GameManager.
        transform.DOScale((GameManager.Instance != null) ? GameManager.Instance.planet.투사체스케일 : 1f, 0.2f).SetEase(Ease.OutBack);

        // intervalTime is only set here, so tick damage depends on Fire having been called after
        // enabling.
        intervalTime = 1f / damageCountPerSec;
        // Replaces any pending Disable so the 1.5 s lifetime counts from the latest Fire.
        if(IsInvoking("Disable")) {
            CancelInvoke("Disable");
        }

        Invoke("Disable", 1.5f);
    }

    void TryFireCorou() {
        if (gameObject.activeSelf) {
            StartCoroutine(FireCorou());
        }
    }

    void Disable() {
        spriteRenderer.DOColor(new Color(1f, 1f, 1f, 0f), 0.3f).OnComplete(()=> {
            this.gameObject.SetActive(false);
        });
    }

    void OnDisable() {
        if(IsInvoking("Disable")) {
            CancelInvoke("Disable");
        }
    }

    IEnumerator FireCorou() {
        WaitForSeconds wait = new WaitForSeconds(0.5f);
        while (true) {
            Vector3 dir = new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), 0f);
            dir.Normalize();
            transform.DOKill();
            transform.DOMove(dir * 0.1f, 0.5f).SetRelative();
            yield return wait;
        }
    }

    void OnTriggerEnter2D(Collider2D col) {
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
    private void OnTriggerExit2D(Collider2D col) {
        EnemyHealth enemyHealth = col.GetComponentInChildren<EnemyHealth>();
        if (enemyHealth == null) {
            enemyHealth = col.GetComponentInParent<EnemyHealth>();
        }
        if (enemyHealth != null && enemyHealthSet.ContainsKey(enemyHealth)) {
            enemyHealthSet.Remove(enemyHealth);
        }
    }

    private void FixedUpdate() {
        enemyHealthRemoveList.Clear();

        // Loops over a copy of the keys, because writing enemyHealthSet[key] while enumerating the
        // dictionary itself could invalidate the enumerator.
        List<EnemyHealth> enemyHealthKeys = new List<EnemyHealth>(enemyHealthSet.Keys);
        foreach(EnemyHealth key in enemyHealthKeys) {
            // Inactive enemies are not hit; they are queued and removed after the loop.
            if (key.gameObject.activeSelf) {
                float value = enemyHealthSet[key];
                value += Time.fixedDeltaTime;
                if (value >= intervalTime) {
                    // Leftover time carries over: with intervalTime 0.333 and 0.02 s steps, the
                    // 17th step reaches 0.34, deals a hit and keeps about 0.0067.
                    value -= intervalTime;
                    key.HitMe(damage);
                }
                enemyHealthSet[key] = value;
            }
            else {
                enemyHealthRemoveList.Add(key);
            }
        }

        foreach(EnemyHealth key  in enemyHealthRemoveList) {
            if (enemyHealthSet.ContainsKey(key)) {
                enemyHealthSet.Remove(key);
            }
        }
    }
}
