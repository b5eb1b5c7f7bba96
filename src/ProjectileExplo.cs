/*
 * Flies like its base projectile. After duration seconds it spawns exploObjSrc at its position,
 * scaled to 2.5 times planet.투사체스케일 (or 2.5 when there is no GameManager), then hides itself one
 * frame later. Contacts are ignored, so only the timer stops it.
 */
using System.Collections;
using UnityEngine;

public class ProjectileExplo : Projectile
{
    public GameObject exploObjSrc;
    

    public void Fire(Vector3 dir, float duration)
    {
        if (isFire) return;

        isFire = true;
        fireDir = dir.normalized;
        if (gameObject.activeSelf)
        {
            StartCoroutine("Move");
        }
        // ActiveExplosion is called by name after duration seconds, and the base OnEnable cancels
        // the call if the projectile is enabled again first.
        Invoke("ActiveExplosion", duration);
    }

    private void ActiveExplosion()
    {
        if (exploObjSrc)
        {
            GameObject go = Instantiate(exploObjSrc, transform.position, Quaternion.identity);
            if (go != null)
            {
                go.transform.localScale = Vector3.one * 2.5f *(GameManager.Instance != null ? GameManager.Instance.planet.투사체스케일 : 1f);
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
