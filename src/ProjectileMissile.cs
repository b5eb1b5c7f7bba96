/*
 * A homing projectile. Its first trigger contact, made through the findTargetColliderObj sensor,
 * picks a target and turns the sensor off, and later contacts hit as in the base class. Each frame
 * while fired, the heading turns toward the target and the up axis follows it.
 */
using UnityEngine;

public class ProjectileMissile : Projectile
{
    public GameObject findTargetColliderObj;
    private Transform target;

    private void Update()
    {
        if (!isFire)
        {
            return;
        }

        if (target != null)
        {
            // A target exactly at the origin is not steered toward.
            if (target.position != Vector3.zero)
            {
                Vector3 dir = target.position - transform.position;
                if (dir != Vector3.zero)
                {
                    // The blend factor is deltaTime times 4, so at 60 frames per second about
                    // 0.067 of the gap to the target direction closes each frame.
                    fireDir = Vector3.Lerp(fireDir, dir.normalized, Time.deltaTime * 4f);
                    transform.up = fireDir;
                }
            }
        }
    }

    public override void OnEnable()
    {
        base.OnEnable();
        findTargetColliderObj.SetActive(true);
        target = null;
    }

    public override void OnTriggerEnter2D(Collider2D col)
    {
        if (target == null)
        {
            target = col.transform;
            findTargetColliderObj.SetActive(false);
            return;
        }
        base.OnTriggerEnter2D(col);
    }
}
