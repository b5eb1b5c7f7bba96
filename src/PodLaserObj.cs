/*
 * Deploys a pod that fires a laser beam, sweeps it a quarter turn clockwise, then folds away,
 * damaging enemies the beam touches. Fire moves the pod 2 units along dir over 0.3 seconds.
 * CannonOn then scales the pod, slides the cannon out, opens the head and stretches the beam to
 * 130 along y. RotateCW turns the pod 90 degrees over 1.5 seconds, shaped by animCurve, and
 * Disable shrinks it to zero and deactivates it. Each enemy health in the beam is hit once on
 * entry, then at a fixed rate through its own timer.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class PodLaserObj : MonoBehaviour
{
    [HideInInspector] public Transform transform;
    public Transform laserCannonTrans;
    public Transform laserObjTrans;
    public Transform laserHeadTrans;
    public AnimationCurve animCurve;
    private float intervalTime = 0;
    public float damage = 1f;
    private float damageCountPerSec = 5f;
    /// <summary>
    /// Maps each touched EnemyHealth to the time built up since its last stay hit, and OnEnable
    /// clears it for a new deployment.
    /// </summary>
    private Dictionary<EnemyHealth , float> enemyHealthSet = new Dictionary<EnemyHealth, float>();

    private void Awake()
    {
        transform = GetComponent<Transform>();
    }

    private void OnEnable()
    {
        // Restores the starting pose, since the previous run ended with the beam stretched, the
        // head open and the cannon slid out.
        laserCannonTrans.localPosition = new Vector3(0, -0.07f, 0);
        laserObjTrans.localScale = Vector3.one;
        laserHeadTrans.localScale = new Vector3(1, 0, 1);
        enemyHealthSet.Clear();
    }

    public void Fire(Vector3 dir)
    {
        transform.DOMove(dir * 2.0f, 0.3f).SetRelative()
            .OnComplete(() => { CallCannonOnCorou(); });

        AudioManager.Instance.PlaySFX("podlaser_deploy");
    }

    private void OnDisable()
    {
        // Killing the tweens without completing them means their OnComplete callbacks never run
        // after the pod is disabled.
        transform.DOKill();
        laserObjTrans.DOKill();
        laserHeadTrans.DOKill();
        laserCannonTrans.DOKill();
    }

    void CallCannonOnCorou()
    {
        if (gameObject.activeSelf)
        {
            StartCoroutine(CannonOn());
        }
    }

    IEnumerator CannonOn()
    {
        // The target scale is 2, multiplied by planet.投사체스케일 when a GameManager exists.
        transform.DOScale(2 * (GameManager.Instance != null ? GameManager.Instance.planet.투사체스케일 : 1f), 0.2f);
        yield return new WaitForSeconds(0.2f);
        laserCannonTrans.DOLocalMoveY(0.1f, 0.2f);
        yield return new WaitForSeconds(0.3f);
        laserHeadTrans.DOScaleY(1, 0.1f);

        laserObjTrans.DOScaleY(130, 0.3f)
            .OnComplete(() => { StartCoroutine(RotateCW()); });
    }

    IEnumerator RotateCW()
    {
        float totalTime = 0;
        float duration = 1.5f;
        float startEulerZ = transform.rotation.eulerAngles.z;
        // The end angle is 90 degrees below the start, so a pod at z = 30 ends at z = -60, which
        // is a clockwise turn.
        float endEulerZ = startEulerZ - 90;
        Quaternion startQuat = transform.localRotation;

        AudioManager.Instance.PlaySFX("podlaser_laser");
        while (true)
        {
            totalTime += Time.deltaTime;
            float ratio = totalTime / duration;
            // animCurve maps the fraction of elapsed time to the blend between the two angles, and
            // on the last frame that fraction can go past 1.
            float realRatio = animCurve.Evaluate(ratio);
            transform.localRotation = Quaternion.Slerp(Quaternion.Euler(0, 0, startEulerZ), Quaternion.Euler(0, 0, endEulerZ), realRatio);
            // The rotation is set before this check, so the last frame still applies its angle
            // before the loop ends.
            if (totalTime >= duration)
            {
                break;
            }

            yield return null;
        }

        Disable();
    }

    void Disable()
    {
        // Stops the sweep coroutines so that only the shrink tween runs before deactivation.
        StopAllCoroutines();
        transform.DOScale(0, 0.4f)
            .SetEase(Ease.InBack)
            .OnComplete(() => { gameObject.SetActive(false); });
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        EnemyHealth enemyHealth = col.GetComponentInChildren<EnemyHealth>();
        if (enemyHealth == null)
        {
            enemyHealth = col.GetComponentInParent<EnemyHealth>();
        }

        if (enemyHealth != null)
        {
            // First contact hits at once; later hits come from the stay timer, which starts again
            // from 0 on each entry.
            enemyHealth.HitMe(damage);

            enemyHealthSet[enemyHealth] = 0;
        }
    }

    private void OnTriggerStay2D(Collider2D col)
    {
        // At 5 hits per second the interval is 0.2 seconds.
        intervalTime = 1f / damageCountPerSec;
        EnemyHealth enemyHealth = col.GetComponentInChildren<EnemyHealth>();
        if (enemyHealth == null)
        {
            enemyHealth = col.GetComponentInParent<EnemyHealth>();
        }

        if (enemyHealth != null)
        {
            // Only enemies recorded by OnTriggerEnter2D get repeated hits.
            if (enemyHealthSet.ContainsKey(enemyHealth))
            {
                // Each stay call adds fixedDeltaTime, so with a 0.02 step ten calls reach 0.2 and
                // cause a hit. Subtracting the interval instead of zeroing it keeps leftover time
                // for the next hit.
                enemyHealthSet[enemyHealth] += Time.fixedDeltaTime;
                if (enemyHealthSet[enemyHealth] >= intervalTime)
                {
                    enemyHealthSet[enemyHealth] -= intervalTime;
                    enemyHealth.HitMe(damage);
                }
            }
        }
    }
}
