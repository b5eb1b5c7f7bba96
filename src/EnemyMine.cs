/*
 * Enemy mine: Fire tweens it out by twice dir, relative to where it is, and it then grows and arms
 * its collider after 0.2 s. If nothing sets it off within three seconds of being enabled, it
 * blinks faster for two seconds and explodes by itself. Either explosion plays the sound, spawns
 * mineExplosionObj scaled by exploScale and deactivates the object so it can be enabled again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class EnemyMine : MonoBehaviour {

    [HideInInspector]
    public new Transform transform;
    private SpriteRenderer spriteRenderer;
    public GameObject mineExplosionObj;
    private Animator anim;

    private new Collider2D collider2D;

    private Vector3 moveDir;

    public float targetScale = 1f;
    public float exploScale = 1f;
    public float damage = 10f;


    private void Awake() {
        collider2D = GetComponentInChildren<Collider2D>();
        transform = GetComponent<Transform>();
        spriteRenderer = GetComponentInChildren<SpriteRenderer>();
        anim = GetComponentInChildren<Animator>();
    }

    void OnEnable() {
        // Kills tweens from an earlier activation so they do not keep moving or scaling the mine.
        transform.DOKill();

        // The collider stays off until FireCorou arms it, so the mine cannot go off while flying
        // out.
        collider2D.enabled = false;
        spriteRenderer.sortingOrder = 20;
        // A reused mine blinks at normal speed again after a self-explosion sped it up.
        anim.speed = 1f;

        if (IsInvoking("SelfExplosion")) {
            CancelInvoke("SelfExplosion");
        }
        // The three-second self-explosion timer counts from this enable, so it includes the flight
        // time.
        Invoke("SelfExplosion", 3f);

        gameObject.layer = LayerMask.NameToLayer("EnemyProjectile");
    }

    public void Fire(Vector3 dir) {
        transform.DOKill();
        transform.DOMove(dir * 2f, 0.5f).SetRelative().SetEase(Ease.OutCubic).OnComplete(() => {
            TryFireCorou();
        });
    }

    void SelfExplosion() {
        StartCoroutine(SelfExplosionCorou());
    }

    IEnumerator SelfExplosionCorou() {
        float totalTime = 0f;
        float duration = 2f;

        anim.Play("EnemyMineBlink");
        while (true) {
            totalTime += Time.deltaTime;

            float ratio = (totalTime / duration);
            // Blink speed rises linearly from 1x to 11x: after 1 s of the 2 s, ratio 0.5 gives 6x.
            float speed = 1f + (ratio * 10f);
            anim.speed = speed;


            if (ratio >= 1f) {
                break;
            }
            yield return null;
        }

        // 터진다
        AudioManager.Instance.PlaySFX("mine_explosion");
        if (mineExplosionObj != null) {
            GameObject obj = Instantiate(mineExplosionObj, transform.position, Quaternion.identity);

            if (obj != null) {
                obj.transform.localScale = new Vector3(exploScale, exploScale, exploScale);
            }
        }
        
        gameObject.SetActive(false);
    }

    void OnDisable() {
        if (IsInvoking("SelfExplosion")) {
            CancelInvoke("SelfExplosion");
        }
    }

    void TryFireCorou() {
        // The tween's OnComplete can run after the mine was deactivated, and a coroutine cannot
        // start on an inactive object.
        if (gameObject.activeSelf) {
            StartCoroutine(FireCorou());
        }
    }

    IEnumerator FireCorou() {
        // Moves from sorting order 20, set while flying, to -1 once it has landed.
        spriteRenderer.sortingOrder = -1;
        transform.DOKill();
        transform.DOScale(3.5f, 0.7f).SetEase(Ease.OutBack);
        yield return new WaitForSeconds(0.2f); // 너무 일찍 활성화시 튕김 현상 발생함
        collider2D.enabled = true;
    }

    /// <summary>
    /// Any collider that reaches the armed trigger sets off the mine; which objects can reach it
    /// depends on the EnemyProjectile layer set in OnEnable.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col) {
        AudioManager.Instance.PlaySFX("mine_explosion");

        if (mineExplosionObj != null) {
            GameObject obj = Instantiate(mineExplosionObj, transform.position, Quaternion.identity);
            if (obj != null) {
                obj.transform.localScale = new Vector3(exploScale, exploScale, exploScale);
            }
        }


        if (IsInvoking("SelfExplosion")) {
            CancelInvoke("SelfExplosion");
        }
        gameObject.SetActive(false);
    }
}
