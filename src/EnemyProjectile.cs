/*
 * An enemy shot that calls HitMe(null) on the planet it touches, checking the hit collider's
 * children first and then its parents for PlanetBase.
 */
using UnityEngine;

public class EnemyProjectile : MonoBehaviour {

    void OnTriggerEnter2D(Collider2D col)
    {
        PlanetBase planet_base = col.GetComponentInChildren<PlanetBase>();
        if(planet_base == null)
        {
            planet_base = col.GetComponentInParent<PlanetBase>();
        }

        if(planet_base != null)
        {
            planet_base.HitMe(null);
        }
    }

    void OnEnable()
    {
        // Reapplied on every enable, so the layer is set by name whenever the object is reused.
        gameObject.layer = LayerMask.NameToLayer("EnemyProjectile");
    }
}
