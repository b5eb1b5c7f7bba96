/*
 * Pushes each enemy that enters its trigger away from its centre, harder the closer it is, and
 * destroys itself once its animation has played through.
 */
using System.Collections;
using UnityEngine;

public class ShockWaveObj : MonoBehaviour
{
    private Animator anim;

    private void Awake()
    {
        anim = GetComponent<Animator>();
    }

    private void OnEnable()
    {
        StartCoroutine(AutoDisappear());
    }

    IEnumerator AutoDisappear()
    {
        bool isFirst = true;
        while (true)
        {
            AnimatorStateInfo info = anim.GetCurrentAnimatorStateInfo(0);

            if (info.normalizedTime >= 0.8f && isFirst)
            {
                isFirst = false;
            }

            // A normalizedTime of 1 marks the end of the current state's first pass, and
            // destruction waits one more fixed step after that.
            if (info.normalizedTime >= 1)
            {
                yield return new WaitForFixedUpdate();
                Destroy(gameObject);
            }

            yield return null;
        }
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.CompareTag("Enemy"))
        {
            EnemyBase enemy = col.GetComponentInParent<EnemyBase>();
            if (enemy)
            {
                Vector3 dir = col.transform.position - transform.position;

                // Push strength is 11 minus the distance, so an enemy 3 units away gets 8 and one
                // 11 units away gets 0.
                float dis = 11 - dir.magnitude;

                enemy.Push(dir.normalized, dis, 0.3f);
            }
        }
    }
}
