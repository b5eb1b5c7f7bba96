/*
 * Flies like its base projectile, then after duration seconds spawns a gravity well at its
 * position and hides itself one frame later. The well is scaled by planet.투사체스케일 when a
 * GameManager exists. Gravity.ReserveDestroy gives it durationTime, which sets how long it pulls
 * before it is destroyed. Contacts are ignored.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ProjectileGravity : Projectile
{
    public GameObject gravityObjSrc;

    public float durationTime = 3f;

    public void Fire(Vector3 dir, float duration)
    {
        if (isFire) return;

        isFire = true;
        fireDir = dir.normalized;
        if (gameObject.activeSelf)
        {
            StartCoroutine("Move");
        }
        Invoke("ActiveGravity", duration);
        
    }

    private void ActiveGravity()
    {
        if (gravityObjSrc)
        {
            GameObject go = Instantiate(gravityObjSrc, transform.position, Quaternion.identity);
            if (go != null)
            {
                go.transform.localScale = Vector3.one * (GameManager.Instance != null ? GameManager.Instance.planet.투사체스케일 : 1f);
            }
            Gravity gravity = go.GetComponent<Gravity>();
            if (gravity)
            {
                // This is the well's lifetime, which is separate from the flight time passed to
                // Fire.
                gravity.ReserveDestroy(durationTime);
            }
        }

        if (gameObject.activeSelf)
        {
            StartCoroutine(Disappear());
        }
    }

    IEnumerator Disappear()
    {
        yield return null;
        gameObject.SetActive(false);
    }

    public override void OnTriggerEnter2D(Collider2D col)
    {
        // 충돌처리 무시
    }
}
