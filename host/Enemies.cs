// The host building the enemy, boss, enemy-turret and enemy-fire prefabs in code, because the prefab assets are not here.
using System;
using UnityEngine;

public static class Enemies
{
    // Root: the enemy script with EnemyHealth, a kinematic body and its trigger on the enemy layer.
    static GameObject Root(string name, Type type, string tag, float radius)
    {
        var go = Build.Prefab(name, typeof(Rigidbody2D), type, typeof(EnemyHealth));
        go.tag = tag;
        Arsenal.Body(go);
        Arsenal.Round(go, radius, Arsenal.EnemyLayer);
        if (tag == "EnemyBoss") go.AddComponent<EnemyItemDrop>();
        return go;
    }

    // The spawner's plain enemy: one hit point (the spawner sets it again), a slow and a freeze look.
    public static GameObject Normal()
    {
        var go = Root("Enemy", typeof(EnemyBase), "Enemy", 0.3f);
        var e = go.GetComponent<EnemyBase>();
        var model = Arsenal.Look(go, "Model", "enemy_normal", 0.6f);
        Build.Set(e, "modelSpriteRenderer", model);
        Build.Set(e, "normalSprite", model.sprite);
        Build.Set(e, "slowSprite", Build.Blank("enemy_normal_slow"));
        Build.Set(e, "freezeSprite", Build.Blank("enemy_normal_freeze"));
        Build.Set(go.GetComponent<EnemyHealth>(), "hpMax", 1f);
        Build.Set(go.GetComponent<EnemyHealth>(), "hpNow", 1f);
        return go;
    }

    // 0 EnemyBoss, 1 EnemyEyeBoss, 2 EnemyEyeChargerBoss, 3 EnemyEyeHeadBoss (the pool names EnemySpawnManager asks for).
    public static GameObject Boss(int kind)
    {
        return Arsenal.Once("Boss" + kind, () =>
        {
            switch (kind)
            {
                case 0:
                {
                    var go = Root("EnemyBoss", typeof(EnemyBoss), "EnemyBoss", 1f);
                    Arsenal.Look(go, "Model", "enemy_boss", 2f);
                    return go;
                }
                case 1:
                {
                    GameObject weapon;
                    var go = Eye("EnemyEyeBoss", typeof(EnemyEyeBoss), out weapon);
                    Gun(weapon, typeof(EnemyNormalSingle), 0f, 1.3f);
                    Gun(weapon, typeof(EnemyMineTurret), 90f, 1.3f);
                    Gun(weapon, typeof(EnemyNormalSingle), 180f, 1.3f);
                    Gun(weapon, typeof(EnemyMineTurret), 270f, 1.3f);
                    return go;
                }
                case 2:
                {
                    GameObject weapon;
                    var go = Eye("EnemyEyeChargerBoss", typeof(EnemyEyeChargerBoss), out weapon);
                    go.GetComponent<Rigidbody2D>().mass = 4f;   // the charge's impulse of 30 starts it at 7.5 units/s
                    Gun(weapon, typeof(EnemyPercentTurret), 0f, 1.3f, "Firetrans");
                    Gun(weapon, typeof(EnemyNormalSingle), 90f, 1.3f);
                    Gun(weapon, typeof(EnemyPercentTurret), 180f, 1.3f, "Firetrans");
                    Gun(weapon, typeof(EnemyNormalSingle), 270f, 1.3f);
                    return go;
                }
                default:
                {
                    GameObject weapon;
                    var go = Eye("EnemyEyeHeadBoss", typeof(EnemyEyeHeadBoss), out weapon);
                    go.GetComponent<EnemyEyeHeadBoss>().tailSrc = Tail();
                    return go;
                }
            }
        });
    }

    // An eye boss: "AnimModel" plays the intro (1.5 s), then "Model" (body, eye, spinning "Weapon") takes over.
    static GameObject Eye(string name, Type type, out GameObject weapon)
    {
        var go = Root(name, type, "EnemyBoss", 1.3f);
        var anim = Arsenal.Look(go, "AnimModel", name.ToLower() + "_intro", 2.6f, typeof(Animator), typeof(EnemyEyeSound));
        anim.GetComponent<Animator>().stateLength = 1.5f;
        var real = Build.Child(go, "Model");
        Arsenal.Look(real, "Body", name.ToLower(), 2.6f);
        var eye = Arsenal.Look(real, "Eye", "boss_eye", 0.8f);
        weapon = Build.Child(real, "Weapon", typeof(Animator), typeof(EnemyEyeWeaponSound));
        var e = go.GetComponent(type);
        Build.Set(e, "eyeSpriteTrans", eye.transform);
        Build.Set(e, "animModelObj", anim.gameObject);
        Build.Set(e, "realModelObj", real);
        Build.Set(e, "animModelAnimator", anim.GetComponent<Animator>());
        if (type != typeof(EnemyEyeHeadBoss))
        {
            Build.Set(e, "weaponTrans", weapon.transform);
            Build.Set(e, "weaponAnim", weapon.GetComponent<Animator>());
        }
        return go;
    }

    // A snake segment with a drill on one side (it grinds the planet while it touches it) and a gun on the other.
    static GameObject Tail()
    {
        return Arsenal.Once("EnemyEyeTail", () =>
        {
            var go = Build.Prefab("EnemyEyeTail", typeof(EnemyEyeTailBoss));
            Arsenal.Look(go, "Model", "enemy_eye_tail", 1.6f);
            var drill = Gun(go, typeof(EnemyDrill), -90f, 0.7f);
            Arsenal.Look(drill, "DrillModel", "enemy_drill", 1f, typeof(Animator));
            Arsenal.Box(drill, 0.5f, 0.8f, 0.4f, Arsenal.EnemyProjectileLayer);
            Gun(go, typeof(EnemyNormalSingle), 90f, 0.7f);
            return go;
        });
    }

    // An enemy turret on a boss part, pointing out at `angle` (degrees from up), `dist` from the centre.
    static GameObject Gun(GameObject parent, Type type, float angle, float dist, string fireName = "FireTrans")
    {
        float a = angle * Mathf.Deg2Rad;
        var go = Arsenal.At(Build.Child(parent, type.Name, typeof(Rigidbody2D), type), -Mathf.Sin(a) * dist, Mathf.Cos(a) * dist, angle);
        Arsenal.Body(go);
        Arsenal.Look(go, "Model", type.Name.ToLower());
        var fire = Arsenal.At(Build.Child(go, fireName), 0f, 0.4f);
        if (type == typeof(EnemyNormalSingle)) Build.Set(go.GetComponent<EnemyNormalSingle>(), "fireTrans", new[] { fire.transform });
        return go;
    }

    // Enemy fire: hits the planet (EnemyProjectile) and stops on what it meets (Projectile), on the enemy-fire layer.
    public static GameObject Shot(string name, float speed)
    {
        var go = Build.Prefab(name, typeof(EnemyProjectile), typeof(Projectile));
        Arsenal.Round(go, 0.08f, Arsenal.EnemyProjectileLayer);
        Arsenal.Look(go, "Model", name.ToLower(), 0.3f);
        var p = go.GetComponent<Projectile>();
        p.speedPerSec = speed;
        p.destroyExplosionSrc = Arsenal.Effect("HitParticle", 0.3f);
        return go;
    }

    // The boss mine: blinks and blows up 3 s after landing, or at once on contact; its blast hits the planet.
    public static GameObject Mine()
    {
        var go = Build.Prefab("EnemyMine", typeof(EnemyMine));
        Arsenal.Round(go, 0.15f, Arsenal.EnemyProjectileLayer);
        Arsenal.Look(go, "Model", "enemy_mine", 0.3f, typeof(Animator), typeof(EnemyMineSound));
        go.GetComponent<EnemyMine>().mineExplosionObj = Arsenal.Once("EnemyMineExplosion", () =>
        {
            var x = Build.Prefab("EnemyMineExplosion", typeof(EnemyProjectile), typeof(Arsenal.Expire));
            Arsenal.Round(x, 0.5f, Arsenal.EnemyProjectileLayer);
            Arsenal.Look(x, "Model", "enemy_mine_explosion");
            x.GetComponent<Arsenal.Expire>().seconds = 0.3f;
            return x;
        });
        return go;
    }
}
