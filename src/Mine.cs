/*
 * Throws a mine 2.2 units along a direction, then arms it so it explodes on its first trigger
 * contact. Fire tweens the position relative to where the mine is. When the move ends, FireCorou
 * moves the sprite behind others, springs the scale to targetScale and enables the collider after
 * 0.2 seconds. A contact plays a sound, spawns mineExplosionObj scaled by exploScale and
 * deactivates the mine, and OnEnable resets the collider and sort order when the mine is enabled
 * again.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class Mine : MonoBehaviour
{
    [HideInInspector]
    public Transform transform;

    private SpriteRenderer spriteRenderer;
    public GameObject mineExplosionObj;
    private Collider2D collider2D;

    private Vector3 moveDir;
    public float targetScale = 1f;
    public float exploScale = 1f;
    public float damage = 10;

    private void Awake()
    {
        collider2D = GetComponentInChildren<Collider2D>();
        transform = GetComponent<Transform>();
        spriteRenderer = GetComponentInChildren<SpriteRenderer>();
    }

    private void OnEnable()
    {
        transform.DOKill();
        // The collider stays off while the mine is in flight, so it cannot go off before it lands.
        collider2D.enabled = false;
        spriteRenderer.sortingOrder = 20;
    }

    public void Fire(Vector3 dir)
    {
        transform.DOKill();
        // dir is not normalized, so the distance moved is 2.2 times its magnitude.
        transform.DOMove(dir * 2.2f, 0.5f)
            .SetRelative()
            .SetEase(Ease.OutCubic)
            .OnComplete(() => { TryFireCorou(); });
    }

    void TryFireCorou()
    {
        // A coroutine cannot start on an inactive object, so it is started only while the object
        // is active.
        if (gameObject.activeSelf)
        {
            StartCoroutine(FireCorou());
        }
    }

    IEnumerator FireCorou()
    {
        AudioManager.Instance.PlaySFX("mine_deploy");
        spriteRenderer.sortingOrder = -20;
        transform.DOKill();
        transform.DOScale(targetScale, 0.7f)
            .SetEase(Ease.OutElastic);

        yield return new WaitForSeconds(0.2f);
        collider2D.enabled = true;
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        AudioManager.Instance.PlaySFX("mine_explosion");
        if (mineExplosionObj != null)
        {
            GameObject go = Instantiate(mineExplosionObj, transform.position, Quaternion.identity);
            if (go != null)
            {
                go.transform.localScale = new Vector3(exploScale, exploScale, exploScale);
            }
        }

        gameObject.SetActive(false);
    }
}
