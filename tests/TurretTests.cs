using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The turrets as a player meets them: debris picked up onto the planet's slots, firing at
// what comes; recipes; the change-turret popup; the bosses' own turrets.
public class TurretTests : GameTest
{
    static PlanetBase Planet => GameManager.Instance.planet;
    static string F(float v) => v.ToString(CultureInfo.InvariantCulture);

    // From the menu into the game on the chosen planet (the one that does not turn keeps a turret's aim).
    static void StartGame(EPlanet planet = EPlanet.PLANET_NOROTATE)
    {
        PlayerInfo.Instance.myData.selectPlanet = planet;
        Run("click MainUIManager.GameStart", "click MainUIManager.GameStart", "wait 2");
    }

    // Debris as the bosses drop it, picked up by dragging the planet onto it.
    static TurretBase Mount(ETurret t, float x, float y)
    {
        Run("click GameManager.SpawnSpaceGarbageTurret " + t + " " + F(x) + "," + F(y) + " 0 true", "wait 0.2", "drag " + F(x) + " " + F(y));
        return Planet.equipTurretList.Keys.LastOrDefault(k => k.myTurretType == t);
    }

    // One turret on the planet, the wave running, the field cleared of the spawner's enemies.
    static TurretBase Only(ETurret t)
    {
        StartGame();
        TurretBase turret = Mount(t, 3f, -3f);
        Assert.True(GameManager.Instance.isGameStart);
        Run("click EnemySpawnManager.SpawnStop", "click PlanetBase.BuffInvincible 1000");
        return turret;
    }

    // A point d units out along the turret's first muzzle (or its own up when it has none).
    static Vector3 Ahead(TurretBase t, float d)
    {
        Transform m = t.transform.FindChild("FireTrans") ?? t.transform.FindChild("Firetrans") ?? t.transform;
        return m.position + m.up * d;
    }

    static EnemyBase Enemy(Vector3 at, bool moving = false)
    {
        Assert.True(ObjectPoolManager.TryGetNextObject("Enemy", at, Quaternion.identity, out GameObject go));
        var e = go.GetComponent<EnemyBase>();
        e.enemyHealth.SetHp(100);
        if (moving) e.MoveStart();
        return e;
    }

    static float Hp(EnemyBase e) => Get<float>(e.enemyHealth, "hpNow");
    static int Hearts => Get<int>(Planet, "hpNow");

    // Runs frames until the condition holds (true) or the seconds pass (false).
    static bool Until(Func<bool> done, float seconds)
    {
        for (float t = 0f; t < seconds; t += 0.02f)
        {
            if (done()) return true;
            PlayerLoop.Step(0.02f);
        }
        return done();
    }

    [Theory]
    [InlineData(ETurret.BASIC_MULTI, 3f)]
    [InlineData(ETurret.Y, 3f)]
    [InlineData(ETurret.SPLASH, 3f)]
    [InlineData(ETurret.RAPID, 3f)]          // its muzzle is "Firetrans"
    [InlineData(ETurret.MISSILE, 4f)]        // held at the muzzle, then homes
    [InlineData(ETurret.MISSILE_MULTI, 3f)]
    [InlineData(ETurret.GHOSTWAVE, 3f)]      // flies through
    [InlineData(ETurret.EXPLOSION, 3.6f)]    // bursts where it is after 0.9 s
    [InlineData(ETurret.DAMAGING, 2.5f)]     // leaves a zone that hurts over time
    [InlineData(ETurret.MINE, 2.2f)]         // lands, arms, blows up on contact
    [InlineData(ETurret.PODLASER, 4f)]       // a pod that sweeps a beam
    [InlineData(ETurret.FLAMETHROWER, 1.2f)]
    public void PooledFireReachesAnEnemyAheadAndHurtsIt(ETurret type, float distance)
    {
        TurretBase turret = Only(type);
        EnemyBase enemy = Enemy(Ahead(turret, distance));
        Assert.True(Until(() => Hp(enemy) < 100f, 6f), type + " never hurt the enemy");
        Assert.True(enemy.gameObject.activeSelf);
    }

    // The missiles, mines and pods in play, each held on its muzzle before launch.
    static IEnumerable<Transform> HeldShots() =>
        UnityEngine.Object.FindObjectsOfType<ProjectileMissile>().Select(c => c.transform)
            .Concat(UnityEngine.Object.FindObjectsOfType<Mine>().Select(c => c.transform))
            .Concat(UnityEngine.Object.FindObjectsOfType<PodLaserObj>().Select(c => c.transform));

    // Missiles, mines and pods are held on the muzzle before launch; at four times the attack speed
    // the holds overlap, and each must still ride its own muzzle (none left behind as it turns).
    [Theory]
    [InlineData(ETurret.MISSILE)]
    [InlineData(ETurret.MINE)]
    [InlineData(ETurret.PODLASER)]
    public void AtFourTimesTheAttackSpeedEveryHeldShotStaysOnTheMuzzle(ETurret type)
    {
        StartGame(EPlanet.PLANET_NORMAL);
        TurretBase turret = Mount(type, 3f, -3f);
        Run("click EnemySpawnManager.SpawnStop", "click PlanetBase.BuffAddSpeed 3");
        Transform muzzle = turret.transform.FindChild("FireTrans");
        var last = new Dictionary<Transform, Vector3>();
        int held = 0;
        Until(() =>
        {
            foreach (Transform shot in HeldShots())
            {
                float off = Vector3.Distance(shot.position, muzzle.position);
                bool still = last.TryGetValue(shot, out Vector3 was) && was == shot.position;
                last[shot] = shot.position;
                if (off < 0.01f) held++;
                Assert.False(still && off > 0.01f && off < 0.6f, "left " + off + " behind the muzzle at t=" + Time.time);
            }
            return false;
        }, 4f);
        Assert.True(held > 0);
    }

    // FireStop (a swap or a new mount restarts every turret) takes back only what is still held:
    // a mine or pod already launched stays in play, and the push plate's collider goes off with it.
    [Theory]
    [InlineData(ETurret.MINE)]
    [InlineData(ETurret.PODLASER)]
    [InlineData(ETurret.PUSH)]
    public void FireStopLeavesLaunchedShotsInPlayAndRetractsThePushPlate(ETurret type)
    {
        TurretBase turret = Only(type);
        if (turret is PushTurret push)
        {
            Assert.True(Until(() => push.plateCol.enabled, 3f));
            Run("click PlanetBase.FireStop");
            Assert.False(push.plateCol.enabled);
            return;
        }
        Transform muzzle = turret.transform.FindChild("FireTrans"), shot = null;
        Assert.True(Until(() => (shot = HeldShots().FirstOrDefault(s => Vector3.Distance(s.position, muzzle.position) > 0.5f)) != null, 5f));
        Run("click PlanetBase.FireStop");
        Assert.True(shot.gameObject.activeSelf);
    }

    [Theory]
    [InlineData(ETurret.LASER, 3f)]
    [InlineData(ETurret.DRILL, 0.5f)]
    [InlineData(ETurret.SMITE, 3f)]
    public void BeamsKeepHurtingWhileFiringAndFireStopEndsThem(ETurret type, float distance)
    {
        TurretBase turret = Only(type);
        EnemyBase enemy = Enemy(Ahead(turret, distance));
        Run("wait 4");
        Assert.True(Hp(enemy) <= 98f, type + ": " + Hp(enemy));

        Run("click PlanetBase.FireStop", "wait 0.1");
        float left = Hp(enemy);
        Run("wait 4");
        Assert.Equal(left, Hp(enemy));
    }

    [Theory]
    [InlineData(ETurret.FREEZER)]      // slow on the ice road
    [InlineData(ETurret.EMP)]          // stop
    [InlineData(ETurret.GRAVITY)]      // pull into the well
    [InlineData(ETurret.PUSH)]         // pushed back by the plate
    [InlineData(ETurret.SHOCKWAVE)]    // thrown outward
    [InlineData(ETurret.VENUS)]        // grabbed and chopped
    public void CrowdControlActsOnTheEnemiesItReaches(ETurret type)
    {
        TurretBase turret = Only(type);
        Vector3 planet = Planet.transform.position;
        switch (type)
        {
            case ETurret.FREEZER:
            {
                Assert.True(Until(() => Find<IceSlowObj>() != null, 6f));
                EnemyBase e = Enemy(Ahead(turret, 5f), true);
                Run("wait 0.1");
                Vector3 from = e.transform.position;
                Run("wait 1");
                float moved = Vector3.Distance(from, e.transform.position);
                Assert.InRange(moved, 0.2f, 0.8f);   // 0.2 of its speed of 2
                break;
            }
            case ETurret.EMP:
            {
                Run("wait 4.8");
                EnemyBase e = Enemy(Ahead(turret, 3.2f), true);
                Assert.True(Until(() => Find<EMP>() != null, 1f));
                Run("wait 0.1");
                Vector3 held = e.transform.position;
                Run("wait 1.5");
                Assert.True(e.gameObject.activeSelf);
                Assert.Equal(held, e.transform.position);
                break;
            }
            case ETurret.GRAVITY:
            {
                Run("wait 3.5");
                EnemyBase e = Enemy(Ahead(turret, 2f) + turret.transform.right * 2f);
                Assert.True(Until(() => Find<Gravity>() != null, 2f));
                Vector3 well = Find<Gravity>().transform.position;
                Assert.True(Vector3.Distance(well, e.transform.position) > 1.5f);
                Assert.True(Until(() => Vector3.Distance(well, e.transform.position) < 0.5f, 1.5f));
                break;
            }
            case ETurret.PUSH:
            {
                var enemies = Enumerable.Range(0, 4).Select(i => Enemy(Ahead(turret, 4f + i), true)).ToList();
                var closest = enemies.ToDictionary(e => e, e => 99f);
                Assert.True(Until(() => enemies.Any(e =>
                {
                    float d = Vector3.Distance(e.transform.position, planet);
                    closest[e] = Mathf.Min(closest[e], d);
                    return e.gameObject.activeSelf && d > closest[e] + 0.5f;
                }), 6f), "no enemy was pushed back");
                break;
            }
            case ETurret.SHOCKWAVE:
            {
                Assert.True(Until(() => Find<ShockWaveObj>() != null, 12f));
                Run("wait 0.2");   // enemies met while the wave spreads
                Vector3 at = turret.transform.position;
                var enemies = new[] { turret.transform.up, turret.transform.right, -turret.transform.right }.Select(d => Enemy(at + d * 2.5f)).ToList();
                Assert.True(Until(() => enemies.All(e => Vector3.Distance(e.transform.position, at) > 5f), 2f));
                break;
            }
            case ETurret.VENUS:
            {
                EnemyBase e = Enemy(Ahead(turret, 1.3f));
                Assert.True(Until(() => e.isDie, 2f));
                Assert.False(e.gameObject.activeSelf);
                Assert.Equal(100f, Hp(e));   // chopped, not shot
                break;
            }
        }
    }

    // Shots taken from the plain and the recipe ("Up") pool over the next seconds: a pooled shot counts when it turns active.
    static (int plain, int up) Fired(float seconds)
    {
        var before = new HashSet<Projectile>(UnityEngine.Object.FindObjectsOfType<Projectile>());
        int plain = 0, up = 0;
        Until(() =>
        {
            var now = UnityEngine.Object.FindObjectsOfType<Projectile>();
            foreach (var s in now.Where(s => !before.Contains(s)))
                if (s.name == "ProjectileUp(Clone)") up++; else if (s.name == "Projectile(Clone)") plain++;
            before = new HashSet<Projectile>(now);
            return false;
        }, seconds);
        return (plain, up);
    }

    [Fact]
    public void ThreeBasicTurretsCompleteTheirRecipeAndLosingOneBreaksIt()
    {
        StartGame(EPlanet.PLANET_NORMAL);
        Mount(ETurret.BASIC_SINGLE, 3f, -3f);
        Run("click PlanetBase.BuffInvincible 1000");
        Mount(ETurret.BASIC_SINGLE, -3f, -3f);
        Assert.False(GameManager.Instance.IsRecipeHave(ETurret.BASIC_SINGLE));
        Assert.False(PlayerInfo.Instance.IsBehindClearRecipe(ETurret.BASIC_SINGLE));

        Mount(ETurret.BASIC_SINGLE, 0f, -6f);
        string on = Run("wait 0.3");
        Assert.Contains("RecipeText \"Basic 101 ON !\"", on);
        Assert.True(GameManager.Instance.IsRecipeHave(ETurret.BASIC_SINGLE));
        Assert.True(PlayerInfo.Instance.IsBehindClearRecipe(ETurret.BASIC_SINGLE));   // the menu's slot is unlocked
        var shots = Fired(0.5f);
        Assert.True(shots.up > 0 && shots.plain == 0, shots.ToString());

        // A fourth turret opens the change popup; one of the three is dragged to the trash.
        Mount(ETurret.LASER, 0f, 4f);
        Vector3 p = Planet.equipTurretList.Keys.First(k => k.myTurretType == ETurret.BASIC_SINGLE).transform.position;
        Run("wait 0.5", "drag " + F(p.x) + " " + F(p.y) + " " + F(p.x + 3f) + " " + F(p.y + 3f), "click UIManager.CustomizeModeOff");
        string off = Run("wait 1.5");
        Assert.Contains("RecipeText \"Basic 101 OFF\"", off);
        Assert.False(GameManager.Instance.IsRecipeHave(ETurret.BASIC_SINGLE));
        shots = Fired(0.5f);
        Assert.True(shots.plain > 0 && shots.up == 0, shots.ToString());
    }

    [Fact]
    public void FullSlotsOpenTheChangePopupWhereAMountedTurretIsSwappedForTheNewOne()
    {
        StartGame(EPlanet.PLANET_NORMAL);
        TurretBase laser = Mount(ETurret.LASER, 3f, -3f);
        Run("click PlanetBase.BuffInvincible 1000");
        Mount(ETurret.DRILL, -3f, -3f);
        Mount(ETurret.BASIC_MULTI, 0f, -6f);
        Assert.Equal(3, Planet.equipTurretList.Count);

        string popup = Run("click GameManager.SpawnSpaceGarbageTurret RAPID 0,4 0 true", "wait 0.2", "drag 0 4", "wait 0.5");
        Assert.Contains("NewTurretNameText = \"Rapid Turret\"", popup);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(GameManager.Instance.isFocusMode);
        Assert.Equal(4f, Camera.main.orthographicSize, 2);
        TurretBase rapid = Planet.changeTempTurret;
        Assert.Equal(ETurret.RAPID, rapid.myTurretType);
        Assert.False(rapid.gameObject.activeSelf);

        int slot = Planet.equipTurretList[laser];
        float stopped = Time.time;
        Vector3 p = laser.transform.position;
        Run("drag " + F(p.x) + " " + F(p.y) + " " + F(p.x - 3f) + " " + F(p.y + 3f));
        Assert.Equal(stopped, Time.time);
        Assert.False(laser.gameObject.activeSelf);
        Assert.False(Planet.equipTurretList.ContainsKey(laser));
        Assert.Equal(slot, Planet.equipTurretList[rapid]);
        Assert.Same(Planet.spawnList[slot], rapid.transform.parent);

        Run("click UIManager.CustomizeModeOff", "wait 1.5");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(UIManager.Instance.changeTurretPopup.gameObject.activeInHierarchy);
        Assert.False(GameManager.Instance.isFocusMode);
        Assert.Equal(15f, Camera.main.orthographicSize, 2);
        Assert.True(Time.time > stopped + 0.3f);
        Assert.True(Until(() => UnityEngine.Object.FindObjectsOfType<Projectile>().Any(s => s.name == "ProjectileLaser(Clone)"), 1.5f));   // the new one fires
    }

    // A new turret dropped from the change popup is destroyed while still listed as debris; game
    // over still clears the field and shows the score screen.
    [Fact]
    public void GameOverAfterThePopupsNewTurretWasDestroyedShowsTheScore()
    {
        StartGame(EPlanet.PLANET_NORMAL);
        Mount(ETurret.LASER, 3f, -3f);
        Mount(ETurret.DRILL, -3f, -3f);
        Mount(ETurret.BASIC_MULTI, 0f, -6f);
        Run("click GameManager.SpawnSpaceGarbageTurret RAPID 0,4 0 true", "wait 0.2", "drag 0 4", "wait 0.5");
        Run("click UIManager.TryDestroyPlanetTempTurret", "click UIManager.CustomizeModeOff", "wait 1.5");
        string score = Run("click GameManager.GameOver", "wait 3.6");
        Assert.Contains("ScoreWaveNumText = \"01\"", score);
    }

    // A boss from its pool as the spawner sends it, above the planet; the game is not started, so
    // no other enemy comes and nothing fires back.
    static EnemyBase Boss(string pool, Vector3 at)
    {
        Assert.True(ObjectPoolManager.TryGetNextObject(pool, at, Quaternion.identity, out GameObject go));
        go.SendMessage("SpawnDirection");
        return go.GetComponent<EnemyBase>();
    }

    [Theory]
    [InlineData("EnemyEyeBoss", "EnemyMine")]                    // single shots and thrown mines
    [InlineData("EnemyEyeChargerBoss", "EnemyLaserProjectile")]  // the percent turret's bursts
    public void ABossHoveringNearbyTakesHeartsWithItsTurrets(string pool, string fire)
    {
        StartGame(EPlanet.PLANET_NORMAL);
        Planet.SetHp(20);
        EnemyBase boss = Boss(pool, Planet.transform.position + new Vector3(0f, 5f, 0f));
        boss.moveSpeed = 0f;   // it hovers, its weapon turning
        bool fired = false;
        Assert.True(Until(() =>
        {
            fired |= UnityEngine.Object.FindObjectsOfType<Transform>().Any(t => t.name == fire + "(Clone)");
            return Planet.isTriggerStay || (fired && Hearts < 20);
        }, 16f), "hearts " + Hearts + ", fired " + fired);
        Assert.False(Planet.isTriggerStay);   // the boss itself never touched the planet
    }

    // Killed while its charge still carries it: the walls of the charge go off and it keeps no speed.
    [Fact]
    public void AChargerBossKilledMidChargeLeavesNoWallsAndNoSpeed()
    {
        StartGame(EPlanet.PLANET_NORMAL);
        Planet.SetHp(20);
        EnemyBase boss = Boss("EnemyEyeChargerBoss", Planet.transform.position + new Vector3(0f, 7f, 0f));
        GameObject wall = GameManager.Instance.wallBox.rightWallTrans.gameObject;
        boss.moveSpeed = 0f;   // it hovers until it charges
        Assert.True(Until(() => boss.rigidbody2D.velocity.magnitude > 4f, 16f));
        Assert.True(wall.activeSelf);
        boss.Die();
        Assert.False(wall.activeSelf);
        Assert.Equal(Vector2.zero, boss.rigidbody2D.velocity);
    }

    [Fact]
    public void TheSnakeBossTailDrillGrindsThePlanetItTouches()
    {
        StartGame(EPlanet.PLANET_NORMAL);
        Planet.SetHp(20);
        var head = (EnemyEyeHeadBoss)Boss("EnemyEyeHeadBoss", new Vector3(0f, 9f, 0f));
        Assert.True(Until(() => head.transform.position.y < 4.5f && head.tailList.Count >= 2, 8f));
        head.moveSpeed = 0f;
        Run("wait 0.5");
        Transform drill = head.tailList[0].GetComponentInChildren<EnemyDrill>().transform;
        Vector3 to = drill.position + drill.up * 1.4f;
        float side = Mathf.Sign(to.x) * 4.5f;
        // Around the start turrets floating above the planet, then against the drill.
        Run("drag " + F(side) + " -3", "drag " + F(side) + " " + F(to.y), "drag " + F(to.x) + " " + F(to.y));
        int hearts = Hearts;
        Run("wait 1");
        Assert.True(Hearts <= hearts - 3, hearts + " -> " + Hearts);
        Assert.False(Planet.isTriggerStay);
        Assert.False(GameManager.Instance.isGameStart);
    }
}
