/*
 * Calls Emp(2f) on the EnemyBase of each collider tagged "Enemy", looking on the collider first
 * and then on its parents.
 */
using UnityEngine;

public class EMP : MonoBehaviour {
    private void OnTriggerEnter2D(Collider2D col) {
        if (col.CompareTag("Enemy")) {
            EnemyBase enemy = col.GetComponent<EnemyBase>();
            if (enemy == null) {
                enemy = col.GetComponentInParent<EnemyBase>();
            }
            enemy.Emp(2f);
        }
    }
}
