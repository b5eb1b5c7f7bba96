/*
 * Moon that, once its buff starts, fires a pooled projectile every coolTime seconds, 2 by default,
 * while the game is started. Each shot is aimed outward along the line from the planet's centre
 * through the moon. If the pool has no free projectile, or the object lacks a Projectile
 * component, that shot is skipped. Time keeps accumulating, with the remainder carried over.
 */
using UnityEngine;
using System.Collections;

public class MoonShooting : MoonBase {

    [SerializeField] float coolTime = 2f;

    protected override void BuffAction()
    {
        StartCoroutine("ShootCorou");
    }

    IEnumerator ShootCorou()
    {
        float totaltime = 0;

        while (true)
        {
            if (!GameManager.Instance.isGameStart)
            {
                yield return null;
                continue;
            }

            totaltime += Time.deltaTime;
            if (totaltime >= coolTime)
            {
                totaltime -= coolTime;
                GameObject go = null;
                if (ObjectPoolManager.TryGetNextObject("Projectile", transform.position, Quaternion.identity, out go))
                {
                    Projectile p = go.GetComponent<Projectile>();
                    if (p != null)
                    {
                        Vector3 dir = transform.position - GameManager.Instance.planet.transform.position;
                        p.Fire(dir);
                        AudioManager.Instance.PlaySFX("turret_missile_shoot");
                    }

                }
            }
            yield return null;
        }
    }
}
