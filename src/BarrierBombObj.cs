/*
 * Barrier effect that pushes each enemy it reaches away and then hits it with a very large damage
 * amount.
 */
using UnityEngine;

public class BarrierBombObj : BarrierObjBase {

    protected override void ActionBarrier(EnemyBase enemy)
    {
        Vector3 pushVector = enemy.transform.position - transform.position;
        // Power falls off with distance: an enemy 2 units away gets 5 - 2 = 3.
        float power = 5f - pushVector.magnitude;
        enemy.Push(pushVector.normalized, power, 0.3f);

        if (enemy.enemyHealth) // enemies without health have a null enemyHealth
            enemy.enemyHealth.HitMe(999999f);
    }
}
