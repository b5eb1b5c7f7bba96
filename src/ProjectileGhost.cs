/*
 * A base projectile that flies through everything it touches without stopping.
 */
using UnityEngine;

public class ProjectileGhost : Projectile
{
    public override void OnTriggerEnter2D(Collider2D col)
    {
        // 충돌처리 무시
    }
}
