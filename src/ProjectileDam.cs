/*
 * Flies like its base projectile, then after duration seconds drops a damaging zone at its
 * position and disappears. The zone from dotDmgObjSrc is scaled by planet.투사체스케일 when a
 * GameManager exists, and DamagingObj.ReserveDestroy gives it durationTime as its lifetime.
 * Contacts are ignored, so only the timer ends the flight.
 */
using System.Collections;
using UnityEngine;

public class ProjectileDam : Projectile
{
    public GameObject dotDmgObjSrc;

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
        // The base OnEnable calls CancelInvoke, so this pending call is dropped if the projectile
        // is enabled again before it fires.
        Invoke("ActiveDotDamage", duration);
    }

    private void ActiveDotDamage()
    {
        if (dotDmgObjSrc)
        {
            GameObject go = Instantiate(dotDmgObjSrc, transform.position, Quaternion.identity);
            if (go != null)
            {
                go.transform.localScale = Vector3.one * (GameManager.Instance != null ? GameManager.Instance.planet.투사체스케일 : 1f);
            }
            DamagingObj damagingObj = go.GetComponent<DamagingObj>();
            if (damagingObj)
            {
                damagingObj.ReserveDestroy(durationTime);
            }
        }

        if (gameObject.activeSelf)
        {
            // Disappear waits one frame before deactivating the projectile.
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
