/*
 * Screen-wide kill effect: on enable it plays its sound and waits for its animation, while every
 * non-boss enemy its trigger touches is stopped, has its collider disabled and is set to die after
 * delayTime; once the first animator layer finishes, it shakes the camera, waits 0.9 seconds and
 * destroys itself.
 */
using UnityEngine;
using System.Collections;

public class ALLKILL : MonoBehaviour {

    private Animator anim;

    public float delayTime = 0.8f;


    private void Awake() {
        anim = GetComponent<Animator>();
    }

    private void OnEnable() {
        StartCoroutine(AnimSync());
        delayTime = 0.8f;


        AudioManager.Instance.PlaySFX("turret_allkill");
    }

    IEnumerator AnimSync() {
        // Waiting one frame lets the animator enter its new state before normalizedTime is read.
        yield return null;

        while (true) {
            AnimatorStateInfo info = anim.GetCurrentAnimatorStateInfo(0);
            if (info.normalizedTime >= 1f) {
                break;
            }
            yield return null;
        }

        GameManager.Instance.ShakeCamera();
        yield return new WaitForSeconds(0.9f);

        Destroy(this.gameObject);
    }


    private void OnTriggerEnter2D(Collider2D col) {
        if (col.CompareTag("Enemy")) {
            // 무조건 EnemyBase 나옴
            EnemyBase e = col.GetComponentInParent<EnemyBase>();
            if (e == null) {
                e = col.GetComponentInChildren<EnemyBase>();
            }
            if (e && !(e is EnemyBoss)) {
                e.collider2D.enabled = false; e.MoveStop();
                e.Invoke("Die", delayTime);
            }
        }
    }
}
