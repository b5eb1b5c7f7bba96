/*
 * Barrier effect that calls SlowOn(0.2f) on every enemy it reaches.
 */
using UnityEngine;

public class BarrierSlowObj : BarrierObjBase {

    protected override void ActionBarrier(EnemyBase enemy)
    {
        enemy.SlowOn(0.2f);
    }
}
