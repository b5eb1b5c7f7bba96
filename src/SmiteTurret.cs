/*
 * Cycles a laser: after a scaled cooldown, the charge particle gives way to the charge-complete
 * particle for 0.6 s. The laser object and shoot particle are then shown for 0.6 s before the
 * charge state returns. Enemies entering this object's triggers take damage once per cycle; they
 * are tracked in enemySet, which each cycle clears at its end.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;


public class SmiteTurret : TurretBase
{
    public GameObject laserObj;

    public GameObject chargeParticle;
    public GameObject chargeCompleteParticle;
    public GameObject shootParticle;

    float totalTime;

    HashSet<EnemyBase> enemySet = new HashSet<EnemyBase>();
    float coolTime = 1.2f;
    float laserDuration = 0.7f;

    protected override void Awake()
    {
        base.Awake();
        chargeParticle.SetActive(true);
        shootParticle.SetActive(false);
        laserObj.SetActive(false);
        chargeCompleteParticle.SetActive(false);
    }

    protected override void FireStartBefore()
    {
        enemySet.Clear();
        chargeParticle.SetActive(true);
        shootParticle.SetActive(false);
        laserObj.SetActive(false);
        totalTime = 0.0f;
        // The coroutine is started and stopped by name so that the string StopCoroutine calls can
        // stop it.
        StopCoroutine("CoolTimeCorou");
        StartCoroutine("CoolTimeCorou");
    }

    protected override void FireStopBefore()
    {
        laserObj.SetActive(false);
        if (shootParticle.activeSelf)
        {
            shootParticle.SetActive(false);
        }
        chargeParticle.SetActive(true);
        StopCoroutine("CoolTimeCorou");
    }

    IEnumerator CoolTimeCorou()
    {
        while (true)
        {
            totalTime += Time.deltaTime * (GameManager.Instance != null ? GameManager.Instance.planet.attackSpeedRatio : 1.0f);
            // The 1.2 s cooldown is scaled by attackSpeedRatio, but the two 0.6 s waits are not.
            // At ratio 2 a cycle therefore takes about 0.6 + 1.2 = 1.8 s.
            if (totalTime >= coolTime)
            {
                chargeParticle.SetActive(false);
                chargeCompleteParticle.SetActive(true);

                yield return new WaitForSeconds(0.6f);
                AudioManager.Instance.PlaySFX("turret_laser_shoot");
                laserObj.SetActive(true);
                chargeCompleteParticle.SetActive(false);
                shootParticle.SetActive(true);
                
                yield return new WaitForSeconds(0.6f);
                laserObj.SetActive(false);
                chargeParticle.SetActive(true);

                // Zeroing instead of subtracting discards any overshoot, so the next cooldown
                // starts only after the laser is switched off.
                totalTime = 0.0f;
                enemySet.Clear();
            }

            yield return null;
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        EnemyBase enemy = col.GetComponentInParent<EnemyBase>();
        if (enemy == null)
            enemy = col.GetComponentInChildren<EnemyBase>();

        // Because of enemySet, a second trigger entry by the same enemy within one cycle does
        // nothing.
        if (enemy != null && !enemySet.Contains(enemy))
        {
            enemySet.Add(enemy);
            EnemyHealth enemyHealth = enemy.enemyHealth;
            if (enemyHealth != null)
            { 
                enemyHealth.HitMe(damage);
            }
        }
    }

    public override void RecipeOn()
    {
        
    }
}
