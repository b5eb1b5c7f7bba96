/*
 * Periodically grows a mine at the fire transform, holds it there, then launches it. FireCoroutine
 * counts time that is not scaled by attack speed, and starts one Fire coroutine per mine every
 * fireCoolTime. Fire takes a pooled EnemyMine, grows it, keeps it pinned to FireTrans for 0.7 s,
 * then fires it. projectileTrans tracks the mine still being held, so starting and stopping can
 * deactivate it and end its coroutine.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class EnemyMineTurret : TurretBase {
    private Transform myFireTrans;
    private float fireCoolTime;
    private bool isFire = false;
    public Transform projectileTrans;
    public Transform projectileTransParent;

    [SerializeField]
    private float firePerSec = 0.2f;
    float targetScale = 1.5f;
    float exploScale = 1.5f;

    protected override void Awake() {
        base.Awake();
        myFireTrans = transform.FindChild("FireTrans");

    }

    protected override void OnEnable() {
        // With the default of 0.2 shots per second this is 5 s, but FireStartBefore replaces it
        // with 6.
        fireCoolTime = 1 / firePerSec;
    }

    protected override void FireStartBefore() {
        // 코루틴 개수 유지를 위해 다시 시작할때 전 Projectile을 인위적으로 날려버림.
        if (projectileTrans != null) {
            projectileTrans.gameObject.SetActive(false);
        }
        // These values are copied onto each mine when Fire creates it.
        targetScale = 1.5f;
        exploScale = 3f;
        fireCoolTime = 6f;
        // Ends any Fire coroutine still holding a mine, so it never launches the mine deactivated
        // above.
        StopAllCoroutines();
        projectileTrans = null;
    }

    protected override void FireStopBefore() {
        // 코루틴 개수 유지를 위해 전 Projectile을 인위적으로 날려버림
        if (projectileTrans != null) {
            projectileTrans.gameObject.SetActive(false);
        }
        StopAllCoroutines();
    }

    public override IEnumerator FireCoroutine() {
        float totalTime = 0f;
        while (true) {
            totalTime += Time.deltaTime;
            if (totalTime >= fireCoolTime) {
                totalTime -= fireCoolTime;
                StartCoroutine(Fire());
            }
            yield return null;
        }
    }

    private void OnDisable() {
        if (projectileTrans != null && projectileTransParent != null) {
            projectileTrans.SetParent(projectileTransParent);
            projectileTrans = null;
            projectileTransParent = null;
        }
    }

    protected IEnumerator Fire() {
        GameObject newObj = null;
        float totalTime = 0f;
        float duration = 0.7f;
        WaitForEndOfFrame wait = new WaitForEndOfFrame();
        if (ObjectPoolManager.TryGetNextObject("EnemyMine", myFireTrans.position, myFireTrans.rotation, out newObj)) {
            EnemyMine projectile = newObj.GetComponent<EnemyMine>();
            projectileTrans = newObj.transform;
            projectileTrans.localScale = Vector3.zero;
            // The mine starts at zero size and eases to scale 3 over 0.3 s, which fits inside the
            // 0.7 s hold.
            projectileTrans.DOScale(3f, 0.3f).SetEase(Ease.OutCubic);
            projectile.damage = damage;
            projectile.targetScale = targetScale;
            projectile.exploScale = exploScale;
            while (true) {
                totalTime += Time.deltaTime;

                // Copying position and rotation every frame keeps the mine on the turret as it
                // moves or turns. It therefore launches along FireTrans's current up.
                projectileTrans.position = myFireTrans.position;
                projectileTrans.rotation = myFireTrans.rotation;

                if (totalTime >= duration) {
                    break;
                }
                yield return null;
            }
            AudioManager.Instance.PlaySFX("turret_missile_shoot");
            projectile.Fire(projectile.transform.up);
            // Launched, so no longer held: a later FireStop or FireStart leaves it in play.
            if (projectileTrans == newObj.transform) {
                projectileTrans = null;
            }
        }
    }
}
