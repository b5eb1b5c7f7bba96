/*
 * Configures an inherited single-shot turret to use the ProjectileSplash pool, with
 * ProjectileSplashUp as the recipe pool, and stops a coroutine named FireCoroutine when firing
 * stops.
 */
using UnityEngine;

public class SplashTurret : BasicSingleTurret
{
    Transform myFireTrans;
    float fireCoolTime;
    bool isFire;

    protected override void Awake()
    {
        base.Awake();
    }

    protected override void OnEnable()
    {
        base.OnEnable();
    }

    protected override void FireStartBefore()
    {
        poolName = "ProjectileSplash";
        poolNameNotRecipe = "ProjectileSplash";
        poolNameRecipe = "ProjectileSplashUp";
    }

    protected override void FireStopBefore()
    {
        StopCoroutine("FireCoroutine");
    }
}
