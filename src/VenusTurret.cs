/*
 * Flytrap turret that grabs enemies with a head joined to its body by a drawn line. While it is
 * firing its extra collider is on; an enemy entering within 80 degrees of its facing becomes the
 * target if none is held, and that enemy's collider is disabled. FlyTrapMove then reaches
 * fireTrans out to the enemy over 0.3 s, drags it back over 0.2 s, plays the chop and calls Die,
 * with both times scaled by attackSpeedRatio. LateUpdate redraws the line every frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class VenusTurret : TurretBase {

    private Transform fireTrans;
    [SerializeField]
    private Transform loopTrans;
    [SerializeField]
    private LineRenderer lineRenderer;

    private Animator anim;
    /// <summary>
    /// Set false while a grab is in progress and true again when it finishes.
    /// </summary>
    private bool isReadyToFire = true;

    private Transform targetTrans;
    private EnemyBase targetEnemy;

    [SerializeField]
    private Collider2D myCol;

    protected override void Awake() {
        base.Awake();
        this.transform = GetComponent<Transform>();
        fireTrans = transform.FindChild("FireTrans");
        // Draws the line on the "Planet" sorting layer.
        lineRenderer.sortingLayerID = SortingLayer.NameToID("Planet");

        // The grab collider and the line stay hidden until firing starts.
        if (myCol != null) {
            myCol.enabled = false;
        }
        lineRenderer.enabled = false;
        anim = GetComponentInChildren<Animator>();
    }

    protected override void FireStartBefore() {
        if (myCol != null) {
            myCol.enabled = true;
        }
        lineRenderer.enabled = true;


    }

    /// <summary>
    /// Shows no recipe particle, unlike TurretBase.RecipeOn.
    /// </summary>
    public override void RecipeOn() {
        // 레시피에서 생략
    }

    protected override void FireStopBefore() {
        if (myCol != null) {
            myCol.enabled = false;
        }
        lineRenderer.enabled = false;
    }

    protected override void OnEnable() {
        base.OnEnable();

        // A re-enabled turret must not keep the target from its last use; one held when it was
        // disabled is released with its collider back on.
        if (targetEnemy && !targetEnemy.isPreviewEnemy) {
            targetEnemy.collider2D.enabled = true;
        }
        targetTrans = null;
        targetEnemy = null;
    }
    


    private void OnTriggerEnter2D(Collider2D col) {
        if (col.CompareTag("Enemy")) {
            // 각도 체크
            Vector3 targetDir = col.transform.position - transform.position;
            float angle = Vector3.Angle(transform.up, targetDir);
            // Vector3.Angle is unsigned, so this accepts an 80-degree half cone around
            // transform.up, 160 degrees in all.
            if (angle > 80f) {
                return;
            }

            // Grabs one enemy at a time: entries while a target is held are ignored until
            // FlyTrapMove clears targetTrans.
            if (targetTrans == null) {
                targetTrans = col.transform;
                targetEnemy = targetTrans.GetComponentInParent<EnemyBase>();

                if (targetEnemy && !targetEnemy.isPreviewEnemy) {
                    // Turning off the grabbed enemy's collider stops it from raising further
                    // trigger events; preview enemies keep theirs.
                    targetEnemy.collider2D.enabled = false;
                }
                isReadyToFire = false;

                StartCoroutine(FlyTrapMove());
            }
        }
    }

    void LateUpdate() {
        // When the target died by other means, the head snaps back to its rest point, 0.84 up, and
        // turns home.
        if (targetEnemy != null && targetEnemy.isDie) {
            fireTrans.localPosition = new Vector3(0f, 0.84f, 0f);
            fireTrans.DOLocalRotateQuaternion(Quaternion.identity, 0.4f);
        }

        lineRenderer.SetPosition(0, fireTrans.position);
        // The line's end point is fixed in local space, so it follows the turret's rotation.
        lineRenderer.SetPosition(1, transform.position + transform.TransformDirection(new Vector3(0f, 0.5466f, 0f)));
    }

    IEnumerator FlyTrapMove() {
        float totalTime = 0;
        float duration = 0.3f;


        WaitForEndOfFrame wait = new WaitForEndOfFrame();
        if (targetTrans != null) {
            while (true) {
                // attackSpeedRatio scales time: at a ratio of 2, the 0.3 s reach takes 0.15 s.
                totalTime += Time.deltaTime * (GameManager.Instance != null ? GameManager.Instance.planet.attackSpeedRatio : 1f);

                // Capped at 0.98 and applied each frame from the head's current position, so the
                // head closes in fast and ends near the target, not exactly on it.
                float ratio = Mathf.Clamp(totalTime / duration, 0f, 0.98f);


                // 방향
                Vector3 targetDir = targetTrans.position - transform.position;
                targetDir.Normalize();
                fireTrans.position = Vector3.Lerp(fireTrans.position, targetTrans.position, ratio);
                fireTrans.up = targetDir;

                if (totalTime >= duration) {
                    if (targetEnemy != null) {
                        // Moves the enemy onto the head so that it is carried back with the pull.
                        targetEnemy.transform.position = fireTrans.position;
                    }

                    totalTime = 0;
                    duration = 0.2f;
                    bool chopOnce = false;
                    while (true) {
                        totalTime += Time.deltaTime * (GameManager.Instance != null ? GameManager.Instance.planet.attackSpeedRatio : 1f);

                        ratio = Mathf.Clamp01(totalTime / duration);

                        // ratio reaches 1 at the end of the pull, so the head lands exactly at
                        // rest (0, 0.84, 0).
                        fireTrans.localPosition = Vector3.Lerp(fireTrans.localPosition, new Vector3(0f, 0.84f, 0f), ratio);
                        // The rotation time is divided by the speed ratio: 0.4 s becomes 0.2 s at
                        // a ratio of 2.
                        fireTrans.DOLocalRotateQuaternion(Quaternion.identity, 0.4f * (1f / (GameManager.Instance != null ? GameManager.Instance.planet.attackSpeedRatio : 1f)));

                        if (targetEnemy != null) {
                            targetEnemy.transform.position = fireTrans.position;
                        }
                        // Plays the chop animation and sound once, after 20% of the pull, which is
                        // 0.04 s at normal speed.
                        if(ratio >= 0.2f && anim && !chopOnce) {
                            anim.Play("Chop");
                            AudioManager.Instance.PlaySFX("turret_venus_chop");
                            chopOnce = true;
                        }

                        if (ratio >= 1f) {
                            isReadyToFire = true;
                            if (targetEnemy != null) {
                                targetEnemy.Die();
                            }
                            break;
                        }
                        yield return wait;
                    }

                    // Clearing targetTrans opens OnTriggerEnter2D to a new target; targetEnemy
                    // stays set until the next grab or enable.
                    targetTrans = null;
                    fireTrans.DOLocalRotateQuaternion(Quaternion.identity, 0.4f * (1f / (GameManager.Instance != null ? GameManager.Instance.planet.attackSpeedRatio : 1f)));
                    yield break;
                }
                yield return wait;
            }
        }
    }
}
