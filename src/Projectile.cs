using System.Collections;
using UnityEngine;

/// <summary>
/// Base pooled projectile: flies straight after Fire and is deactivated on hit or after leaving the
/// screen.
/// </summary>
public class Projectile : MonoBehaviour
{
    [HideInInspector]
    public Transform transform;

    protected bool isFire = false;

    public float speedPerSec = 4f;
    protected Vector3 fireDir = Vector3.zero;

    protected bool isHitParticleOn = true;
    public GameObject destroyExplosionSrc;

    public float damage = 1f;

    protected virtual void Awake()
    {
        transform = GetComponent<Transform>();
    }

    public virtual void OnEnable()
    {
        // Resets firing state so a pooled projectile can fire again after being enabled; a delayed
        // call left from the last shot (a zone, blast or well) is cancelled too.
        isFire = false;
        fireDir = Vector3.zero;
        transform.localScale = Vector3.one;
        
        StopAllCoroutines();
        CancelInvoke();

        StartCoroutine(CheckOutSideCamera());
    }

    public virtual void Fire(Vector3 dir)
    {
        // Ignores repeated Fire calls until the object is enabled again.
        if (isFire) return;

        isFire = true;
        fireDir = dir.normalized;
        if (gameObject.activeSelf)
        {
            // Started by name; this form can also be stopped by name.
            StartCoroutine("Move");
        }
    }

    IEnumerator Move()
    {
        WaitForFixedUpdate wait = new WaitForFixedUpdate();

        while (true)
        {
            // Moves in world space along fireDir at speedPerSec units per second.
            transform.Translate(fireDir * speedPerSec * Time.fixedDeltaTime, Space.World);
            yield return wait;
        }
    }

    IEnumerator CheckOutSideCamera()
    {
        WaitForSeconds wait = new WaitForSeconds(1f);

        // The first check waits one second, giving a fresh shot time to get on screen.
        yield return wait;
        Camera temp = Camera.main;
        while (true)
        {
            // 카메라 밖으로 나갔는지 검사.
            Vector3 screenPoint = temp.WorldToScreenPoint(transform.position);
            // Gives a 100 pixel margin past each screen edge before the projectile counts as gone.
            if (screenPoint.x < -100
                || screenPoint.y < -100
                || screenPoint.x > temp.pixelWidth + 100
                || screenPoint.y > temp.pixelHeight + 100)
            {
                // 카메라 밖으로 벗어났다 == 화면에서 보이지 않는다.
                Disable();
                yield break;
            }

            yield return wait;
        }
    }

    void Disable()
    {
        gameObject.SetActive(false);
    }

    public virtual void OnTriggerEnter2D(Collider2D col)
    {
        if (isHitParticleOn && destroyExplosionSrc)
        {
            Instantiate(destroyExplosionSrc, transform.position, Quaternion.identity);
        }
        gameObject.SetActive(false);
    }
}
