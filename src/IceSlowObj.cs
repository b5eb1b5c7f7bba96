/*
 * Slows every enemy inside its trigger. Four seconds after it is enabled, it lifts the slow from
 * the enemies it tracks, fades its sprite to clear over 0.6 seconds and destroys itself. enemySet
 * records who is inside, so leaving the trigger lifts the slow only for enemies this object
 * slowed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;

public class IceSlowObj : MonoBehaviour
{
    private SpriteRenderer spriteRenderer;

    private HashSet<EnemyBase> enemySet = new HashSet<EnemyBase>();
    public float slowPower = 0.2f;

    private void Awake()
    {
        spriteRenderer = GetComponentInChildren<SpriteRenderer>();
    }

    void OnEnable()
    {
        Invoke("Disppear", 4f);
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        EnemyBase enemy = col.GetComponentInParent<EnemyBase>();
        if (enemy == null)
        {
            enemy = col.GetComponentInChildren<EnemyBase>();
        }

        if (enemy)
        {
            if (!enemySet.Contains(enemy))
            {
                enemySet.Add(enemy);
            }

            // SlowOn runs on every entry, even for an enemy that is already in the set.
            enemy.SlowOn(slowPower);
        }
    }

    private void OnTriggerExit2D(Collider2D col)
    {
        EnemyBase enemy = col.GetComponentInParent<EnemyBase>();
        if (enemy == null)
        {
            enemy = col.GetComponentInChildren<EnemyBase>();
        }

        if (enemy && enemySet.Contains(enemy))
        {
            enemySet.Remove(enemy);
            enemy.SlowOff();
        }
    }

    void Disppear()
    {
        foreach (EnemyBase enemy in enemySet)
        {
            // Enemies that were deactivated in the meantime are skipped.
            if (enemy.gameObject.activeSelf)
            {
                enemy.SlowOff();
            }
        }

        spriteRenderer
            .DOColor(Color.clear, 0.6f)
            .OnComplete(() => { Destroy(gameObject); });
    }
}
