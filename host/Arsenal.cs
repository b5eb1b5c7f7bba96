// The host building the turret, projectile and pool prefabs in code, because the prefab assets are not here.
using System;
using System.Collections.Generic;
using EZObjectPools;
using UnityEngine;

/// <summary>
/// Builds the player's turret prefabs, their shots, blasts and effects, and the named object pools,
/// and sets the 2D layer collision matrix; the enemy builders use the small helpers too. Each
/// cached builder goes through Once, which keeps the result by name in a dictionary that is emptied
/// on every world reset. Turret passes a type to MakeTurret, which starts from Base and adds the
/// type's parts, wiring them into the turret script through public fields or by name through
/// Build.Set. AddPools adds one EZObjectPool child per pool name, and each template comes from the
/// same cache.
/// </summary>
public static class Arsenal
{
    // Layers of the project's physics settings (8 "EnemyProjectile" and 9 "RayCastTurret" are named by the scripts).
    public const int EnemyProjectileLayer = 8, RayCastTurretLayer = 9, EnemyLayer = 10, FireLayer = 11, TurretLayer = 12;

    // An effect that ends by itself, as a particle system set to stop (pooled) or to destroy does.
    public class Expire : MonoBehaviour
    {
        /// <summary>
        /// Seconds from each enable until End runs; Effect and Blast set it to the effect's life.
        /// </summary>
        public float seconds = 0.5f;
        public bool pooled;
        /// <summary>
        /// Each enable schedules a fresh End, so a pooled object gets its full time again every
        /// time it is taken out again.
        /// </summary>
        void OnEnable() { Invoke("End", seconds); }
        /// <summary>
        /// Cancelling on disable keeps an End scheduled during an earlier use from cutting the next
        /// use short.
        /// </summary>
        void OnDisable() { CancelInvoke("End"); }
        /// <summary>
        /// Pooled effects are only switched off, so they can be reused; all others are destroyed.
        /// </summary>
        void End() { if (pooled) gameObject.SetActive(false); else Destroy(gameObject); }
    }

    /// <summary>
    /// Name to built object for the current world, shared by every Once call here and in the enemy
    /// builders.
    /// </summary>
    static readonly Dictionary<string, GameObject> made = new Dictionary<string, GameObject>();
    /// <summary>
    /// Emptied on every world reset, so the first request for a name after a reset builds it again.
    /// </summary>
    static Arsenal() { PlayerLoop.WorldReset += made.Clear; }

    // One prefab per name per world.
    internal static GameObject Once(string name, Func<GameObject> build)
    {
        GameObject go;
        // Builds when the name is absent or the cached object compares equal to null, as a
        // destroyed one does. The key is only the name, so a later call with the same name but
        // another builder gets the first object: every Shot asks for "HitParticle" with 0.3 s, and
        // only the first build counts.
        if (!made.TryGetValue(name, out go) || go == null) made[name] = go = build();
        return go;
    }

    // The project's layer collision matrix, set once at the start: fire meets only enemies, enemy shots only the
    // default layer (planet, moons...), enemies the default layer and fire, garbage turrets and pick-ups (items,
    // shop, portal) the default layer (the planet), ray-cast colliders nothing.
    public static void Matrix()
    {
        // Which layers each listed layer meets; 0 is the default layer. The keys must be distinct,
        // because a repeated key in a collection initializer throws, so GamePrefabs.ItemLayer must
        // differ from the other layers here.
        var meets = new Dictionary<int, int[]> {
            { FireLayer, new[] { EnemyLayer } }, { EnemyProjectileLayer, new[] { 0 } }, { RayCastTurretLayer, new int[0] },
            { EnemyLayer, new[] { 0, FireLayer } }, { TurretLayer, new[] { 0 } }, { GamePrefabs.ItemLayer, new[] { 0 } } };
        // A pair is ignored unless either side lists the other, so the rule is symmetric and the
        // loop order does not matter. Fire (11) and enemy (10) list each other and collide. Enemy
        // fire (8) lists only 0, and enemy does not list 8, so they pass through each other.
        // Layers absent from the map keep their settings with each other. A listed layer with an
        // empty list, like the ray-cast layer, meets nothing, not even itself.
        foreach (var kv in meets)
            for (int other = 0; other < 32; other++)
                Physics2D.IgnoreLayerCollision(kv.Key, other, Array.IndexOf(kv.Value, other) < 0
                    && !(meets.ContainsKey(other) && Array.IndexOf(meets[other], kv.Key) >= 0));
    }

    // ---- small builders shared with Enemies
    internal static GameObject At(GameObject go, float x, float y, float angle = 0f)
    {
        // Local values, so position and z rotation are relative to the parent; the same object is
        // returned for chaining.
        go.transform.localPosition = new Vector3(x, y, 0f);
        go.transform.localRotation = Quaternion.Euler(0f, 0f, angle);
        return go;
    }

    internal static SpriteRenderer Look(GameObject parent, string name, string sprite, float scale = 1f, params Type[] comps)
    {
        // The child gets the given components before the renderer is looked up, so a
        // SpriteRenderer among them is reused rather than added twice.
        var go = Build.Child(parent, name, comps);
        var sr = go.GetComponent<SpriteRenderer>() ?? go.AddComponent<SpriteRenderer>();
        sr.sprite = Build.Blank(sprite);
        // The scale goes on the sprite child only, so colliders on the parent stay unscaled.
        go.transform.localScale = Vector3.one * scale;
        return sr;
    }

    internal static BoxCollider2D Box(GameObject go, float w, float h, float y, int layer)
    {
        // Circle makes the collider a trigger and sets a radius only on circle colliders, so the 0
        // here has no effect on the box.
        var b = Build.Circle<BoxCollider2D>(go, 0f);
        b.size = new Vector2(w, h);
        // The offset moves the box along local Y; an offset of half the height makes the box start
        // at the object's origin and reach forward, as in IceRoad and the smite beam.
        b.offset = new Vector2(0f, y);
        // The layer is set on the whole object, so every collider on it shares that layer.
        go.layer = layer;
        return b;
    }

    internal static CircleCollider2D Round(GameObject go, float r, int layer)
    {
        // The layer decides, through Matrix, what this trigger meets.
        go.layer = layer;
        return Build.Circle<CircleCollider2D>(go, r);
    }

    internal static Rigidbody2D Body(GameObject go, bool kinematic = true)
    {
        var rb = go.GetComponent<Rigidbody2D>() ?? go.AddComponent<Rigidbody2D>();
        // Kinematic by default, so scripts move the body rather than forces; gravity is zeroed in
        // both cases.
        rb.isKinematic = kinematic;
        rb.gravityScale = 0f;
        return rb;
    }

    internal static GameObject Effect(string name, float life, bool pooled = false)
    {
        return Once(name, () =>
        {
            var go = Build.Prefab(name, typeof(ParticleSystem), typeof(Expire));
            // The particle duration and the Expire time are both set to life, so the object goes
            // when its particles' duration runs out.
            go.GetComponent<ParticleSystem>().duration = life;
            var e = go.GetComponent<Expire>();
            e.seconds = life;
            e.pooled = pooled;
            return go;
        });
    }

    // A shot that flies straight: "Projectile" tag (EnemyHealth takes its damage), on the fire layer.
    internal static GameObject Shot(string name, Type type, float radius, float speed, float damage, bool hurts = true, int layer = FireLayer)
    {
        var go = Build.Prefab(name, type);
        // A shot that does not hurt gets neither the tag nor a collider, so it meets nothing; its
        // layer is still set.
        if (hurts) { go.tag = "Projectile"; Round(go, radius, layer); }
        go.layer = layer;
        // The model is scaled to four times the radius: radius 0.12 gives a scale of 0.48.
        Look(go, "Model", name.ToLower(), radius * 4f);
        // The type must be Projectile or derive from it, because the component is looked up as
        // Projectile.
        var p = go.GetComponent<Projectile>();
        p.speedPerSec = speed;
        p.damage = damage;
        // Every shot shares the one cached, unpooled "HitParticle", so each copy of it is
        // destroyed after 0.3 s.
        p.destroyExplosionSrc = Effect("HitParticle", 0.3f);
        return go;
    }

    // A blast that hurts every enemy it touches once, then goes.
    static GameObject Blast(string name, float radius, float damage, float life = 0.4f)
    {
        return Once(name, () =>
        {
            // Attack carries the damage, and Expire removes the blast after life seconds by
            // destroying it, because it is not pooled.
            var go = Build.Prefab(name, typeof(Attack), typeof(Expire));
            go.GetComponent<Attack>().damage = damage;
            go.GetComponent<Expire>().seconds = life;
            Round(go, radius, FireLayer);
            // The model is scaled to the diameter, twice the collider radius.
            Look(go, "Model", name.ToLower(), radius * 2f);
            return go;
        });
    }

    // ---- turrets
    public static GameObject Turret(ETurret t)
    {
        // NONE has no prefab and gives null; every other type is built once per world under
        // "Turret_" plus its name.
        return t == ETurret.NONE ? null : Once("Turret_" + t, () => MakeTurret(t));
    }

    public static GameObject[] AllTurrets()
    {
        // Indexed by enum value, so every value must lie in 0..21; slots no type fills stay null.
        var all = new GameObject[22];
        foreach (ETurret t in Enum.GetValues(typeof(ETurret)))
            if (t != ETurret.NONE) all[(int)t] = Turret(t);
        return all;
    }

    // Root: the script, a body, tag "Turret" and a pick-up trigger; "Model"; "CustomizeCollider2D" (ray-cast by the
    // change-turret popup); the muzzle "FireTrans" 0.5 above the slot, pointing out of the planet.
    static GameObject Base(ETurret t, Type type, out GameObject fire, string fireName = "FireTrans")
    {
        var go = Build.Prefab("Turret_" + t, typeof(Rigidbody2D), type);
        go.tag = "Turret";
        // A dynamic body with drag 1, so forces can move the turret and it then slows down; Body
        // sets gravity to zero.
        var rb = Body(go, false);
        rb.drag = 1f;
        rb.angularDrag = 1f;
        // The turret layer meets only the default layer under Matrix, so this trigger touches the
        // planet but not enemies or fire.
        Round(go, 0.35f, TurretLayer);
        Look(go, "Model", "turret_" + t.ToString().ToLower());
        // The ray-cast layer meets nothing under Matrix, so ray casts are the only way to find
        // this collider.
        Round(Build.Child(go, "CustomizeCollider2D"), 0.45f, RayCastTurretLayer);
        fire = At(Build.Child(go, fireName), 0f, 0.5f);
        // The type must derive from TurretBase, because the turret type is set through that
        // component.
        go.GetComponent<TurretBase>().myTurretType = t;
        return go;
    }

    static GameObject Particle(GameObject parent, string name)
    {
        // A particle child at muzzle height, 0.5 above the slot.
        return At(Build.Child(parent, name, typeof(ParticleSystem)), 0f, 0.5f);
    }

    static GameObject MakeTurret(ETurret t)
    {
        GameObject fire;
        switch (t)
        {
            // BASIC_MULTI's three muzzles fan out at -20, 0 and 20 degrees, and Y's two at -25 and
            // 25.
            case ETurret.BASIC_SINGLE: return Gun(t, typeof(BasicSingleTurret), 0.2f, 0f);
            case ETurret.BASIC_MULTI: return Gun(t, typeof(BasicMultiTurret), 0.2f, -20f, 0f, 20f);
            case ETurret.Y: return Gun(t, typeof(YTurret), 0.33f, -25f, 25f);
            case ETurret.SPLASH: return Gun(t, typeof(SplashTurret), 0.5f, 0f);
            case ETurret.LASER:
            {
                var go = Base(t, typeof(LaserTurret), out fire);
                // The laser root sits at the muzzle, with the start and loop sprites under it; the
                // loop's trigger box is the part that hurts enemies.
                var laser = At(Build.Child(go, "Laser"), 0f, 0.5f);
                var start = Look(laser, "Start", "laser_start");
                var loop = Look(laser, "Loop", "laser_loop");      // stretched along Y to 60: a 12-unit beam
                // The box is 0.2 high with offset 0.1, so it starts at the loop's origin; scaling
                // the loop along Y lengthens the box along with the sprite.
                Box(loop.gameObject, 0.25f, 0.2f, 0.1f, FireLayer);
                var c = go.GetComponent<LaserTurret>();
                // These fields are set by name, so a field name that does not exist in LaserTurret
                // makes Build.Set throw MissingFieldException.
                Build.Set(c, "laserTrans", loop.transform);
                Build.Set(c, "laserObj", laser);
                Build.Set(c, "startRenderer", start);
                Build.Set(c, "loopRenderer", loop);
                // Fills the four sprite fields; for example, the field "start_up" gets the sprite
                // "laser_start_up".
                foreach (var s in new[] { "start_non", "start_up", "loop_non", "loop_up" }) Build.Set(c, s, Build.Blank("laser_" + s));
                return go;
            }
            case ETurret.DRILL:
            {
                var go = Base(t, typeof(DrillTurret), out fire);
                // The bit sits 0.6 above the slot, just past the muzzle, with its own Animator;
                // its box on the fire layer is what meets enemies.
                var bit = At(Build.Child(go, "Drill", typeof(Animator)), 0f, 0.6f);
                Look(bit, "DrillModel", "drill_bit");
                Box(bit, 0.4f, 0.6f, 0f, FireLayer);
                return go;
            }
            case ETurret.SMITE:
            {
                var go = Base(t, typeof(SmiteTurret), out fire);
                var c = go.GetComponent<SmiteTurret>();
                c.laserObj = At(Build.Child(go, "SmiteLaser"), 0f, 0.5f);
                Look(c.laserObj, "Model", "smite_laser");
                // The box is 12 high with offset 6, so it runs from the beam's origin out to 12
                // units, from 0.5 to 12.5 above the slot.
                Box(c.laserObj, 0.6f, 12f, 6f, FireLayer);
                c.chargeParticle = Particle(go, "ChargeParticle");
                c.chargeCompleteParticle = Particle(go, "ChargeCompleteParticle");
                c.shootParticle = Particle(go, "ShootParticle");
                return go;
            }
            case ETurret.MISSILE:
            {
                var go = Base(t, typeof(MissileTurret), out fire);
                Build.Set(go.GetComponent<MissileTurret>(), "myFireTrans", fire.transform);
                return go;
            }
            case ETurret.MISSILE_MULTI:
            {
                var go = Base(t, typeof(MissileMultiTurret), out fire);
                // Muzzles run left to right at x -0.3, -0.1, 0.1 and 0.3, all 0.45 high and tilted
                // 30, 10, -10 and -30 degrees, so the outer ones lean outward; the first reuses
                // "FireTrans".
                float[] angles = { 30f, 10f, -10f, -30f };
                var muzzles = new Transform[4];
                for (int i = 0; i < 4; i++)
                    muzzles[i] = At(i == 0 ? fire : Build.Child(go, "FireTrans" + i), -0.3f + 0.2f * i, 0.45f, angles[i]).transform;
                Build.Set(go.GetComponent<MissileMultiTurret>(), "myFireTrans", muzzles);
                return go;
            }
            case ETurret.PUSH:
            {
                var go = Base(t, typeof(PushTurret), out fire);   // "FireTrans" is the plate, pushed out 1 unit
                // Moves the plate from the default 0.5 to 0.54 above the slot.
                At(fire, 0f, 0.54f);
                Look(fire, "Plate", "push_plate");
                var c = go.GetComponent<PushTurret>();
                // The plate is a 1.2 by 0.4 trigger on the fire layer, so it meets enemies.
                c.plateCol = Box(fire, 1.2f, 0.4f, 0f, FireLayer);
                // Look returns the Bar sprite, so .parent gives the LoopBar transform, which sits
                // 0.3 above the slot.
                c.loopBarTrans = Look(At(Build.Child(go, "LoopBar"), 0f, 0.3f), "Bar", "push_bar").transform.parent;
                return go;
            }
            case ETurret.EMP:
            {
                var go = Base(t, typeof(EMPTurret), out fire);
                // The shared pulse is cached as "EMPPulse" and moved to the fire layer, so under
                // Matrix it meets enemies.
                go.GetComponent<EMPTurret>().empObjSrc = Once("EMPPulse", () => { var e = GamePrefabs.Emp(); e.layer = FireLayer; return e; });
                return go;
            }
            case ETurret.FREEZER:
            {
                var go = Base(t, typeof(FreezerTurret), out fire);
                var c = go.GetComponent<FreezerTurret>();
                Build.Set(c, "fireTrans", new[] { fire.transform });
                // The plain look is the "Model" child that Base made, found by name.
                Build.Set(c, "modelNonUp", go.transform.FindChild("Model").gameObject);
                var up = Look(go, "ModelUp", "turret_freezer_up").gameObject;
                // The upgraded look starts hidden; the script gets both looks to switch between.
                up.SetActive(false);
                Build.Set(c, "modelUp", up);
                Build.Set(c, "iceRoadSrc", IceRoad("IceRoad", 0.2f, 1f, 6f));
                Build.Set(c, "iceRoadUpSrc", IceRoad("IceRoadUp", 0f, 1.4f, 7f));   // the recipe road freezes
                return go;
            }
            case ETurret.GRAVITY: return Muzzle(t, typeof(GravityTurret));
            case ETurret.RAPID:
            {
                GameObject go = Base(t, typeof(RapidTurret), out fire, "Firetrans");  // the name RapidTurret looks up
                return go;
            }
            case ETurret.EXPLOSION: return Muzzle(t, typeof(ExplosionTurret));
            case ETurret.DAMAGING: return Muzzle(t, typeof(DamagingTurret));
            case ETurret.VENUS:
            {
                var go = Base(t, typeof(VenusTurret), out fire);   // "FireTrans" is the head that reaches out
                // The head sits 0.84 above the slot, beyond the default muzzle height.
                At(fire, 0f, 0.84f);
                Look(fire, "Head", "venus_head", 1f, typeof(Animator));
                var c = go.GetComponent<VenusTurret>();
                Build.Set(c, "loopTrans", At(Build.Child(go, "Loop"), 0f, 0.55f).transform);
                var line = Build.Child(go, "Line", typeof(LineRenderer)).GetComponent<LineRenderer>();
                // Two points, so the line is a single segment.
                line.positionCount = 2;
                Build.Set(c, "lineRenderer", line);
                var grab = At(Build.Child(go, "Grab"), 0f, 2.2f);   // what comes into reach in front of it
                // The grab circle's centre is 2.2 out and its radius 1.8, so it covers 0.4 to 4.0
                // above the slot along the turret's axis.
                Build.Set(c, "myCol", Round(grab, 1.8f, FireLayer));
                return go;
            }
            case ETurret.SHOCKWAVE:
            {
                var go = Muzzle(t, typeof(ShockWaveTurret));
                go.GetComponent<ShockWaveTurret>().airBombObjSrc = Once("ShockWave", () =>
                {
                    var w = Build.Prefab("ShockWave", typeof(ShockWaveObj), typeof(Animator));
                    w.GetComponent<Animator>().stateLength = 0.6f;
                    // The wave's trigger has radius 4 and its model scale 8, the diameter; it is
                    // built once per world as "ShockWave".
                    Round(w, 4f, FireLayer);
                    Look(w, "Model", "shockwave", 8f);
                    return w;
                });
                return go;
            }
            case ETurret.MINE: return Muzzle(t, typeof(MineTurret));
            case ETurret.FLAMETHROWER:
            {
                var go = Muzzle(t, typeof(FlameThrower));
                var audio = go.AddComponent<AudioSource>();
                audio.clip = Build.Clip("turret_flamethrower");
                audio.loop = true;
                // It does not play on awake, so it stays silent until played through the script's
                // audioSource.
                audio.playOnAwake = false;
                go.GetComponent<FlameThrower>().audioSource = audio;
                return go;
            }
            case ETurret.PODLASER: return Muzzle(t, typeof(PodLaserTurret));
            case ETurret.GHOSTWAVE:
            {
                var go = Base(t, typeof(GhostWaveTurret), out fire);
                var c = go.GetComponent<GhostWaveTurret>();
                c.myFireTrans = fire.transform;
                c.chargeParticle = Particle(go, "ChargeParticle");
                c.shootParticle = Particle(go, "ShootParticle");
                c.chargeParticleUp = Particle(go, "ChargeParticleUp");
                c.shootParticleUp = Particle(go, "ShootParticleUp");
                return go;
            }
        }
        // Reached for any type without a case here, NONE included; Turret filters out NONE before
        // calling this.
        throw new ArgumentException("no turret " + t);
    }

    // A BasicSingleTurret kind: one muzzle per angle, the interval between volleys.
    static GameObject Gun(ETurret t, Type type, float interval, params float[] angles)
    {
        GameObject fire;
        var go = Base(t, type, out fire);
        var muzzles = new List<Transform>();
        for (int i = 0; i < angles.Length; i++)
        {
            var m = i == 0 ? fire : Build.Child(go, "FireTrans" + i);
            // Each muzzle sits 0.5 up, turned by its angle and moved 0.3·sin(-angle) sideways, so
            // it leans with its aim: at 20 degrees x is about -0.10, at -20 about +0.10, at 0 it
            // stays centred. The first muzzle reuses Base's "FireTrans", and the others are
            // "FireTrans1", "FireTrans2" and so on.
            muzzles.Add(At(m, Mathf.Sin(-angles[i] * Mathf.Deg2Rad) * 0.3f, 0.5f, angles[i]).transform);
        }
        // The type must be BasicSingleTurret or derive from it, because the component is looked up
        // that way.
        var c = go.GetComponent<BasicSingleTurret>();
        Build.Set(c, "fireTrans", muzzles.ToArray());
        c.intervalTime = interval;
        return go;
    }

    // A turret that finds its "FireTrans" itself (BasicSingleTurret kinds also get it as their muzzle list).
    static GameObject Muzzle(ETurret t, Type type)
    {
        GameObject fire;
        var go = Base(t, type, out fire);
        var single = go.GetComponent<BasicSingleTurret>();
        if (single != null) Build.Set(single, "fireTrans", new[] { fire.transform });
        return go;
    }

    // The freezer's road: a strip in front of the muzzle that slows (or, at 0, freezes) what is on it for 4 s.
    static GameObject IceRoad(string name, float slow, float width, float length)
    {
        var go = Build.Prefab(name, typeof(IceSlowObj));
        go.GetComponent<IceSlowObj>().slowPower = slow;
        // Offset length/2 places the box from the road's origin to length ahead, so a 6-long road
        // spans 0 to 6.
        Box(go, width, length, length / 2f, FireLayer);
        // The model is scaled by the width only.
        Look(go, "Model", name.ToLower(), width);
        return go;
    }

    // ---- pooled player fire
    static GameObject Missile(string name, float damage, float reach)
    {
        // Missiles fly at speed 5 with radius 0.15 on the fire layer.
        var go = Shot(name, typeof(ProjectileMissile), 0.15f, 5f, damage);
        Body(go);   // the finder's contacts reach the missile's script
        var finder = Build.Child(go, "FindTarget");
        // The finder is a separate trigger of radius reach on the fire layer, so it meets enemies
        // around the missile: 3 for the single missile, 2.5 for the multi.
        Round(finder, reach, FireLayer);
        go.GetComponent<ProjectileMissile>().findTargetColliderObj = finder;
        return go;
    }

    static GameObject Mine(string name, float damage, float blastRadius)
    {
        var go = Build.Prefab(name, typeof(Mine));
        Round(go, 0.3f, FireLayer);
        Look(go, "Model", name.ToLower());
        // The blast is cached under the mine's name plus "Explosion", so "Mine" and "MineUp" each
        // get their own blast.
        go.GetComponent<Mine>().mineExplosionObj = Blast(name + "Explosion", blastRadius, damage);
        return go;
    }

    static GameObject Flame(string name, float radius)
    {
        var go = Build.Prefab(name, typeof(Flame));
        Round(go, radius, FireLayer);
        // The model scale is the diameter, twice the radius, and the sprite child gets an
        // Animator.
        Look(go, "Model", name.ToLower(), radius * 2f, typeof(Animator));
        return go;
    }

    static GameObject Pod(string name, float width)
    {
        var go = Build.Prefab(name, typeof(PodLaserObj));
        Body(go);   // the beam's contacts reach the pod's script
        var c = go.GetComponent<PodLaserObj>();
        // Cannon and head are drawn at half scale.
        c.laserCannonTrans = Look(go, "Cannon", "pod_cannon", 0.5f).transform;
        c.laserHeadTrans = Look(go, "LaserHead", "pod_laser_head", 0.5f).transform;
        var beam = Build.Child(go, "Laser");    // stretched along Y to 130: a 13-unit beam (26 at the pod's scale 2)
        Look(beam, "Model", "pod_laser");
        // The box is width wide and 0.1 high with offset 0.05, so it starts at the beam's origin
        // and stretches with the beam along Y.
        Box(beam, width, 0.1f, 0.05f, FireLayer);
        c.laserObjTrans = beam.transform;
        // A curve from 0 to 1 over the interval 0 to 1, easing in and out.
        c.animCurve = AnimationCurve.EaseInOut(0f, 0f, 1f, 1f);
        return go;
    }

    static GameObject Carrier(string name, Type type, GameObject payload, string field)
    {
        // Carriers do not hurt: speed 4 and damage 0, and with hurts false they get no tag or
        // collider; the type must still derive from Projectile.
        var go = Shot(name, type, 0.2f, 4f, 0f, false);
        // The payload goes by field name into the carrier's own script type.
        Build.Set(go.GetComponent(type), field, payload);
        return go;
    }

    static GameObject DamageZone()
    {
        return Once("DamagingObj", () =>
        {
            var go = Build.Prefab("DamagingObj", typeof(DamagingObj), typeof(AudioSource));
            var d = go.GetComponent<DamagingObj>();
            d.damage = 0.5f;                 // ten ticks a second: 5 a second, like the laser
            d.damageCountPerSec = 10f;
            Round(go, 1.5f, FireLayer);
            // The model's scale of 3 is the zone's diameter.
            Look(go, "Model", "damaging_zone", 3f, typeof(Animator)).GetComponent<Animator>().stateLength = 0.5f;
            return go;
        });
    }

    static GameObject GravityWell()
    {
        return Once("Gravity", () =>
        {
            var go = Build.Prefab("Gravity", typeof(Gravity));
            // The end effect is cached as "GravityEnd" and is not pooled, so each copy is
            // destroyed after 0.5 s.
            go.GetComponent<Gravity>().gravityEndSrc = Effect("GravityEnd", 0.5f);
            // Radius 2.5 on the fire layer, with the model scaled to the 5-unit diameter.
            Round(go, 2.5f, FireLayer);
            Look(go, "Model", "gravity", 5f);
            return go;
        });
    }

    // ---- pools: every name the scripts ask ObjectPoolManager for
    public static void AddPools(GameObject poolManager)
    {
        Action<string, int, Func<GameObject>> add = (name, size, build) =>
        {
            // Each pool is an active child of the manager, named "Pool " plus its name.
            var pool = Build.Child(poolManager, "Pool " + name, typeof(EZObjectPool)).GetComponent<EZObjectPool>();
            pool.PoolName = name;
            pool.PoolSize = size;
            // Templates are cached as "Pool_" plus the name, so a second AddPools call in the same
            // world reuses them; for a new name, the builder runs at once inside Once.
            pool.Template = Once("Pool_" + name, build);
        };
        // enemies and their fire
        add("Enemy", 30, Enemies.Normal);
        // Boss templates come from Enemies.Boss, which is itself cached by kind.
        add("EnemyBoss", 1, () => Enemies.Boss(0));
        add("EnemyEyeBoss", 1, () => Enemies.Boss(1));
        add("EnemyEyeChargerBoss", 1, () => Enemies.Boss(2));
        add("EnemyEyeHeadBoss", 1, () => Enemies.Boss(3));
        add("EnemyProjectile", 40, () => Enemies.Shot("EnemyProjectile", 3f));
        add("EnemyLaserProjectile", 20, () => Enemies.Shot("EnemyLaserProjectile", 6f));
        add("EnemyMine", 10, Enemies.Mine);
        // The only pooled effect: with pooled true, Expire switches it off after 0.5 s instead of
        // destroying it.
        add("EnemyDieParticle", 30, () => Effect("EnemyDieParticle", 0.5f, true));
        // drops
        add("Coin", 40, () => GamePrefabs.Item(EItem.COIN));
        add("Gem", 10, () => GamePrefabs.Item(EItem.GEM));
        add("Key", 10, () => GamePrefabs.Item(EItem.KEY));
        add("Heart", 10, () => GamePrefabs.Item(EItem.HEART));
        // player fire: plain and recipe ("Up") forms
        add("Projectile", 60, () => Shot("Projectile", typeof(Projectile), 0.12f, 8f, 1f));
        // Each "Up" form is a stronger copy: the plain shot has radius 0.12 and damage 1, the Up
        // shot radius 0.16 and damage 2, both at speed 8.
        add("ProjectileUp", 60, () => Shot("ProjectileUp", typeof(Projectile), 0.16f, 8f, 2f));
        add("ProjectileLaser", 30, () => Shot("ProjectileLaser", typeof(Projectile), 0.1f, 12f, 1f));
        add("ProjectileLaserUp", 30, () => Shot("ProjectileLaserUp", typeof(Projectile), 0.14f, 12f, 2f));
        foreach (var up in new[] { false, true })
        {
            string s = up ? "Up" : "";
            // s names the form and k scales damage, 1 for plain and 2 for Up; both are declared
            // inside the loop, so each iteration's lambdas see their own values.
            float k = up ? 2f : 1f;
            add("ProjectileSplash" + s, 20, () =>
            {
                var go = Shot("ProjectileSplash" + s, typeof(ProjectileSplash), 0.15f, 7f, 1f);
                // Splash radius is 0.8 plain and 0.8 × 1.4 = 1.12 Up, with damage k; the blast is
                // cached as "Splash" or "SplashUp".
                go.GetComponent<ProjectileSplash>().splashObjSrc = Blast("Splash" + s, 0.8f * (up ? 1.4f : 1f), k);
                return go;
            });
            // Missile damage is 2 or 4; multi-missile damage is 1 or 2, with a shorter reach.
            add("ProjectileMissile" + s, 10, () => Missile("ProjectileMissile" + s, 2f * k, 3f));
            add("ProjectileMissileMulti" + s, 20, () => Missile("ProjectileMissileMulti" + s, k, 2.5f));
            // The explosion blast has radius 1 or 1.2 and damage 3 or 6, cached as "Explosion" or
            // "ExplosionUp".
            add("ProjectileExplo" + s, 5, () => Carrier("ProjectileExplo" + s, typeof(ProjectileExplo), Blast("Explosion" + s, up ? 1.2f : 1f, 3f * k), "exploObjSrc"));
            add("ProjectileGhost" + s, 5, () => Shot("ProjectileGhost" + s, typeof(ProjectileGhost), up ? 0.7f : 0.5f, 5f, 2f * k));
            // Mine blasts have radius 0.5 and damage 3 or 6.
            add("Mine" + s, 10, () => Mine("Mine" + s, 3f * k, 0.5f));
            add("PodLaserObj" + s, 5, () => Pod("PodLaserObj" + s, up ? 0.25f : 0.15f));
            add("Flame" + s, 30, () => Flame("Flame" + s, up ? 1f : 0.7f));
        }
        // These two have only a plain form; each payload is cached once per world.
        add("ProjectileDam", 5, () => Carrier("ProjectileDam", typeof(ProjectileDam), DamageZone(), "dotDmgObjSrc"));
        add("ProjectileGravity", 5, () => Carrier("ProjectileGravity", typeof(ProjectileGravity), GravityWell(), "gravityObjSrc"));
    }
}
