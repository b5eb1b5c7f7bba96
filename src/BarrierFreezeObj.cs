/*
 * Barrier effect that halts each enemy it reaches and calls SlowOn with zero.
 */
using UnityEngine;

public class BarrierFreezeObj : BarrierObjBase {

    protected override void ActionBarrier(EnemyBase enemy)
    {
        enemy.MoveStop();
        enemy.SlowOn(0f);
    }
}
