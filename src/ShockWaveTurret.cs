/*
 * Sets the inherited intervalTime to 11. On each Fire it instantiates airBombObjSrc at the
 * turret's position with no rotation, scaled to the planet projectile scale.
 */
using UnityEngine;

public class ShockWaveTurret : BasicSingleTurret
{
    Transform myFireTrans;
    float fireCoolTime;
    bool isFire;

    public GameObject airBombObjSrc;

    [SerializeField]
    float firePerSec = 2.0f;

    protected override void Awake()
    {
        base.Awake();
        myFireTrans = transform.FindChild("FireTrans");
    }

    protected override void FireStartBefore()
    {
        intervalTime = 11.0f;
    }

    protected override void Fire()
    {
        AudioManager.Instance.PlaySFX("turret_shockwave");
        // The object is created with Instantiate rather than taken from a pool.
        GameObject go = Instantiate(airBombObjSrc, transform.position, Quaternion.identity);
        go.transform.localScale = Vector3.one * (GameManager.Instance != null ? GameManager.Instance.planet.투사체스케일 : 1f);
    }

    public override void RecipeOn()
    {
        
    }
}
