/*
 * Runs a charge-and-shoot cycle using two particle pairs, normal and upgraded, chosen by whether
 * the recipe for this turret type is owned. FireCoroutine adds time scaled by the planet's attack
 * speed ratio to totalTime. At coolTime it shows the shot effect, waits, fires a pooled ghost
 * projectile, waits shootDuration, restores the charge effect and zeroes the total. Awake,
 * FireStartBefore and FireStopBefore all put the turret in the charge state. Each state change
 * checks the recipe again, so a recipe gained mid-cycle changes the particles of the next step.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Charges, shows a shot effect for 0.3 s, fires a ghost projectile, holds it for shootDuration,
/// then returns to the charging state.
/// </summary>
public class GhostWaveTurret : TurretBase {
    public Transform myFireTrans;
    public GameObject chargeParticle;
    public GameObject shootParticle;
    public GameObject chargeParticleUp;
    public GameObject shootParticleUp;
    float totalTime;
    float coolTime = 1.5f;
    float shootDuration = 0.8f;

    protected override void Awake () {
        base.Awake();

        // Only the charge particle of the active pair is lit, and the other pair is hidden.
        if (GameManager.Instance != null) {
            if (GameManager.Instance.IsRecipeHave(myTurretType)) {
                chargeParticleUp.SetActive(true);
                shootParticleUp.SetActive(false);
                chargeParticle.SetActive(false);
                shootParticle.SetActive(false);
            } else {
                chargeParticle.SetActive(true);
                shootParticle.SetActive(false);
                chargeParticleUp.SetActive(false);
                shootParticleUp.SetActive(false);
            }
        } else {
            // Without a GameManager only the normal pair is set here, and the upgraded pair is
            // left as the scene has it; FireStartBefore hides it.
            chargeParticle.SetActive(true);
            shootParticle.SetActive(false);
        }
    }

    protected override void FireStartBefore () {
        if (GameManager.Instance != null) {
            if (GameManager.Instance.IsRecipeHave(myTurretType)) {
                chargeParticleUp.SetActive(true);
                shootParticleUp.SetActive(false);
                chargeParticle.SetActive(false);
                shootParticle.SetActive(false);
            } else {
                chargeParticle.SetActive(true);
                shootParticle.SetActive(false);
                chargeParticleUp.SetActive(false);
                shootParticleUp.SetActive(false);
            }
        } else {
            chargeParticle.SetActive(true);
            shootParticle.SetActive(false);
            chargeParticleUp.SetActive(false);
            shootParticleUp.SetActive(false);
        }
        // Starting from zero means a full 1.5 s charge after each start.
        totalTime = 0;
    }

    protected override void FireStopBefore () {
        // Stopping shows the charge effect again and hides any lit shot particle.
        if (GameManager.Instance != null) {
            if (GameManager.Instance.IsRecipeHave(myTurretType)) {
                chargeParticleUp.SetActive(true);
                shootParticleUp.SetActive(false);
                chargeParticle.SetActive(false);
                shootParticle.SetActive(false);
            } else {
                chargeParticle.SetActive(true);
                shootParticle.SetActive(false);
                chargeParticleUp.SetActive(false);
                shootParticleUp.SetActive(false);
            }
        } else {
            chargeParticle.SetActive(true);
            shootParticle.SetActive(false);
            chargeParticleUp.SetActive(false);
            shootParticleUp.SetActive(false);
        }
    }


    public override IEnumerator FireCoroutine () {
        
        while(true) {
            // Attack speed shortens only this charging phase.
            totalTime += Time.deltaTime * (GameManager.Instance != null ? GameManager.Instance.planet.attackSpeedRatio : 1);

            if (totalTime >= coolTime) {
                if (GameManager.Instance != null) {
                    if (GameManager.Instance.IsRecipeHave(myTurretType)) {
                        // Shot state: the charge particle is swapped for the shot particle of the
                        // same pair.
                        chargeParticleUp.SetActive(false);
                        shootParticleUp.SetActive(true);
                        chargeParticle.SetActive(false);
                        shootParticle.SetActive(false);
                    } else {
                        chargeParticle.SetActive(false);
                        shootParticle.SetActive(true);
                        chargeParticleUp.SetActive(false);
                        shootParticleUp.SetActive(false);
                    }
                } else {
                    chargeParticle.SetActive(false);
                    shootParticle.SetActive(true);
                    chargeParticleUp.SetActive(false);
                    shootParticleUp.SetActive(false);
                }

                // This wait and the shootDuration wait use WaitForSeconds, so the attack speed
                // ratio does not shorten them, and totalTime does not grow during them.
                yield return new WaitForSeconds(0.3f);

                GameObject newObj = null;
                string poolName = "ProjectileGhost";
                if (GameManager.Instance != null) {
                    if (GameManager.Instance.IsRecipeHave(myTurretType)) {
                        poolName = "ProjectileGhostUp";
                    } else {
                        poolName = "ProjectileGhost";
                    }
                }

                // The sound plays whenever the pool yields an object, even if it has no
                // ProjectileGhost.
                if (ObjectPoolManager.TryGetNextObject(poolName, myFireTrans.position, myFireTrans.rotation, out newObj)) {
                    ProjectileGhost projectile = newObj.GetComponent<ProjectileGhost>();
                    if (projectile) {
                        projectile.Fire(myFireTrans.up);
                        projectile.transform.localScale = Vector3.one * (GameManager.Instance != null ? GameManager.Instance.planet.투사체스케일 : 1);
                    }
                    AudioManager.Instance.PlaySFX("turret_shoot_ghost");
                }

              
                yield return new WaitForSeconds(shootDuration);

                if (GameManager.Instance != null) {
                    if (GameManager.Instance.IsRecipeHave(myTurretType)) {
                        chargeParticleUp.SetActive(true);
                        shootParticleUp.SetActive(false);
                        chargeParticle.SetActive(false);
                        shootParticle.SetActive(false);
                    } else {
                        chargeParticle.SetActive(true);
                        shootParticle.SetActive(false);
                        chargeParticleUp.SetActive(false);
                        shootParticleUp.SetActive(false);
                    }
                } else {
                    chargeParticle.SetActive(true);
                    shootParticle.SetActive(false);
                    chargeParticleUp.SetActive(false);
                    shootParticleUp.SetActive(false);
                }
                // Zeroing instead of subtracting drops the overshoot. At ratio 1 a cycle takes
                // about 1.5 + 0.3 + 0.8 = 2.6 s; at ratio 2 it takes 0.75 + 1.1 = 1.85 s.
                totalTime = 0;

            }
            // Yields one frame between checks, so after a shot the total starts counting again on
            // the next frame.
            yield return null;
        }
    }

}
