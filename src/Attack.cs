/*
 * Trigger hitbox that deals damage once to the EnemyBase on the touching collider or on its
 * parent, skipping enemies that have no enemyHealth.
 */
using UnityEngine;

public class Attack : MonoBehaviour {

    public float damage = 1f;

    public Attack(float  damage) {
        this.damage = damage;
    }

    void OnTriggerEnter2D(Collider2D other) {
        EnemyBase enemyBase = other.GetComponent<EnemyBase>();
        if (enemyBase == null) {
            enemyBase = other.GetComponentInParent<EnemyBase>();
        }

        if (enemyBase != null && enemyBase.enemyHealth) { // 체력이 없는 애들은 enemyHealth가 null이므로 쿼리 필요
            enemyBase.enemyHealth.HitMe(damage);
        }
    }
}
