/*
 * Pulls enemies toward its own centre for a set time and then removes itself. Each enemy tagged
 * "Enemy" that enters the trigger is pushed toward the centre once and recorded. Update pushes
 * every recorded living enemy again each intervalTime seconds, and a fixed-step coroutine drops
 * enemies whose isDie is set. ReserveDestroy schedules DestroyMe, which spawns gravityEndSrc and
 * destroys the object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Gravity : MonoBehaviour
{
    private List<EnemyBase> enemyList = new List<EnemyBase>();
    public float durationTime = 4; // 유지시간
    private float intervalTime = 1; // 타겟 위치 교정 주기
    private float totalTime = 0;
    public GameObject gravityEndSrc;

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.CompareTag("Enemy"))
        {
            EnemyBase enemy = col.GetComponentInParent<EnemyBase>();
            if (enemy == null)
            {
                // Falls back to child components when the enemy script is not on the collider or
                // its parents.
                enemy = col.GetComponentInChildren<EnemyBase>();
            }

            if (enemy && !enemyList.Contains(enemy))
            {
                Vector3 dir = transform.position - enemy.transform.position;

                // Push gets the unit direction to the centre and the distance, so an enemy 3 units
                // away gets (dir, 3, 0).
                enemy.Push(dir.normalized, dir.magnitude , 0);
                enemyList.Add(enemy);
            }
        }
    }

    private void OnEnable()
    {
        StartCoroutine(FixedCorou());
        AudioManager.Instance.PlaySFX("obj_skill_gravity");
    }

    void Update()
    {
        totalTime += Time.deltaTime;
        if (totalTime >= intervalTime)
        {
            // Resetting to 0 instead of subtracting drops any overshoot, so pulses come at least
            // intervalTime apart.
            totalTime = 0;

            foreach (var item in enemyList)
            {
                if (item != null && !item.isDie)
                {
                    Vector3 dir = transform.position - item.transform.position;
                    item.Push(dir.normalized, dir.magnitude, 0);
                }
            }
        }
        
    }

    IEnumerator FixedCorou()
    {
        WaitForFixedUpdate wait = new WaitForFixedUpdate();

        while (true)
        {
            for (int i = 0; i < enemyList.Count; i++)
            {
                if (enemyList[i].isDie)
                {
                    enemyList.Remove(enemyList[i]);
                    // i steps back because Remove shifts the next element into index i.
                    i--;
                }
            }
            yield return wait;
        }
    }

    public void ReserveDestroy(float durationTime)
    {
        this.durationTime = durationTime;
        // The argument overwrites the public durationTime, so the caller sets the lifetime.
        Invoke("DestroyMe", this.durationTime);
    }

    private void DestroyMe()
    {
        if (gravityEndSrc)
        {
            Instantiate(gravityEndSrc, transform.position, Quaternion.identity);
        }
        Destroy(gameObject);
    }
}
