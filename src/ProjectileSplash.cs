/*
 * On contact, spawns splashObjSrc at its position in place of the base hit particle, scaled by
 * planet.투사체스케일 when a GameManager exists, then deactivates through the base handler.
 */
using UnityEngine;

public class ProjectileSplash : Projectile
{
    public GameObject splashObjSrc;

    protected override void Awake()
    {
        base.Awake();

        // Turns off the base hit particle so that only the splash object appears.
        isHitParticleOn = false;
    }

    

    public override void OnTriggerEnter2D(Collider2D col)
    {
        if (splashObjSrc)
        {
            GameObject go = Instantiate(splashObjSrc, transform.position, Quaternion.identity);
            go.transform.localScale = Vector3.one * (GameManager.Instance != null ? GameManager.Instance.planet.투사체스케일 : 1f);
        }
        base.OnTriggerEnter2D(col);
    }
}
