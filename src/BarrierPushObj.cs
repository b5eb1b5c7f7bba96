/*
 * Barrier effect that pushes each enemy straight away from its centre with power 5 minus distance,
 * passing 0.3 as Push's third argument.
 */
using UnityEngine;

public class BarrierPushObj : BarrierObjBase {

    protected override void ActionBarrier(EnemyBase enemy)
    {
        Vector3 pushVector = enemy.transform.position - transform.position;
        float power = 5f - pushVector.magnitude;
        enemy.Push(pushVector.normalized, power, 0.3f);
    }
}
