using System.Linq;
using UnityEngine;
using Xunit;

// Each planet, moon and item applies its effect: picked in the garage with the real slot clicks, then the
// menu's play button, the planet onto the middle start turret (wave 1).
public class PlanetMoonTests : FlowTest
{
    static void Pick(EPlanet planet, ESATELLITE moon = ESATELLITE.END)
    {
        Run("click PlayerInfo.BuyPlanet " + planet, "click MainUIManager.MainToGarage");
        Run("click PlanetSlot#" + Object.FindObjectsOfType<PlanetSlot>().ToList().FindIndex(s => s.myPlanetType == planet) + ".OnClick");
        if (moon != ESATELLITE.END)
        {
            Run("click PlayerInfo.BuyMoon " + moon, "click MainUIManager.MoonScrollOn");
            Run("click MoonSlot#" + Object.FindObjectsOfType<MoonSlot>().ToList().FindIndex(s => s.mySatelliteType == moon) + ".OnClick");
        }
        Play();
        Run("click TutorialButtons.Close", "drag 0 1.85");
    }

    static void Invincible() => Run("click PlanetBase.BuffInvincible 1000");

    static float Turned(Transform t, float seconds = 1f)
    {
        float before = t.eulerAngles.z;
        PlayerLoop.Run(seconds);
        return Delta(before, t.eulerAngles.z);
    }

    static float Delta(float from, float to) => ((to - from) % 360f + 540f) % 360f - 180f;

    static EnemyBase Enemy(Vector3 at)
    {
        Assert.True(ObjectPoolManager.TryGetNextObject("Enemy", at, Quaternion.identity, out GameObject go));
        return go.GetComponent<EnemyBase>();
    }

    static Transform Slots => Get<Transform>(Planet, "slotsTrans");

    [Theory]
    [InlineData(EPlanet.PLANET_BLOOD)]
    [InlineData(EPlanet.PLANET_FAST)]
    [InlineData(EPlanet.PLANET_SOBIG)]
    [InlineData(EPlanet.PLANET_ONEHEART)]
    [InlineData(EPlanet.PLANET_MYWAY)]
    [InlineData(EPlanet.PLANET_TRIPLETS)]
    [InlineData(EPlanet.PLANET_HAVESATELLITE)]
    [InlineData(EPlanet.PLANET_NOTURRET)]
    public void EachPlanetAppliesItsEffect(EPlanet planet)
    {
        Pick(planet);
        Assert.True(GM.isGameStart);
        switch (planet)
        {
            case EPlanet.PLANET_BLOOD:      // "Heal HP Every 80 Kills": one heart back on the 80th kill
                Planet.HitMe(null);
                Planet.HitMe(null);
                var blood = Planet.GetComponent<BloodSucker>();
                for (int k = Get<int>(blood, "killCount"); k < 79; k++) Enemy(new Vector3(8f, 8f)).enemyHealth.HitMe(9999);
                Assert.Equal(4, Hp);
                Enemy(new Vector3(8f, 8f)).enemyHealth.HitMe(9999);
                Assert.Equal(6, Hp);
                break;
            case EPlanet.PLANET_FAST:       // "Speed +50%": turrets fire and slots turn 1.5 times as fast
                Assert.Equal(1.5f, Planet.attackSpeedRatio);
                Assert.Equal(-90f, Turned(Slots), 1);
                break;
            case EPlanet.PLANET_SOBIG:      // the big one: five slots, slower
                Assert.Equal(5, Planet.spawnList.Count);
                Assert.Equal(0.7f, Planet.attackSpeedRatio, 4);
                Assert.Equal(-42f, Turned(Slots), 1);
                break;
            case EPlanet.PLANET_ONEHEART:   // "Ultra Fast, But Has Only 1 Heart"
                Assert.Equal(2f, Planet.attackSpeedRatio);
                Assert.Equal(-120f, Turned(Slots), 1);
                Assert.Equal(1, Active("heartObjs"));
                break;
            case EPlanet.PLANET_MYWAY:      // "Only One Turret, But Powerful!": one slot, shots six times the size
                Assert.Single(Planet.spawnList);
                Run("wait 0.5");
                var shots = Object.FindObjectsOfType<Projectile>();
                Assert.NotEmpty(shots);
                Assert.All(shots, p => Assert.Equal(6f, p.transform.localScale.x));
                break;
            case EPlanet.PLANET_TRIPLETS:   // three bodies, one slot each, each turning on its own
                var bodies = ((PlanetTriplets)Planet).slotTransArr;
                Assert.Contains(Object.FindObjectOfType<TurretBase>().transform.parent, Planet.spawnList);
                Assert.Equal(3, Planet.spawnList.Count(s => s.parent != Slots && s.Find("SlotTrans")));
                float[] before = bodies.Select(b => b.eulerAngles.z).ToArray();
                PlayerLoop.Run(1f);
                Assert.All(bodies.Select((b, i) => Delta(before[i], b.eulerAngles.z)), a => Assert.Equal(-60f, a, 1));
                break;
            case EPlanet.PLANET_HAVESATELLITE: // "Has Very Own Moon": 3 away on its own pivot at -25°/s
                var own = Object.FindObjectOfType<MoonBase>();
                Assert.Equal(3f, Vector3.Distance(own.transform.position, Planet.transform.position), 2);
                Assert.Equal(-25f, Turned(own.transform.parent), 1);
                break;
            case EPlanet.PLANET_NOTURRET:   // "No Turrets. Peace Out! Has 10 Heart": the start turret goes, the portal needs no boss kill
                Assert.Empty(Object.FindObjectsOfType<TurretBase>());
                Assert.Equal(20, Hp);
                Assert.Equal(10, Active("heartObjs"));
                Invincible();
                string boss = Run("wait 10.3");
                Assert.Contains("EnemyBoss x1", boss);
                Assert.True(Get<NextWave>(GM, "nextWave").col.enabled);
                break;
        }
    }

    [Theory]
    [InlineData(ESATELLITE.NORMAL)]
    [InlineData(ESATELLITE.PLANETSCALEDOWN)]
    [InlineData(ESATELLITE.PLANETSPEEDUP)]
    [InlineData(ESATELLITE.PLANETHEARTUP)]
    [InlineData(ESATELLITE.TOOSACHEUP)]
    [InlineData(ESATELLITE.ROTATESPEEDUP)]
    [InlineData(ESATELLITE.SCALEDOUBLE)]
    [InlineData(ESATELLITE.SLOWAURA)]
    [InlineData(ESATELLITE.DROPBONUSCOIN)]
    [InlineData(ESATELLITE.JUSTDOUBLE)]
    [InlineData(ESATELLITE.SHOOTING)]
    [InlineData(ESATELLITE.EMP)]
    [InlineData(ESATELLITE.DESTROY)]
    [InlineData(ESATELLITE.COFFEE)]
    public void EachMoonAppliesItsEffect(ESATELLITE moon)
    {
        Pick(EPlanet.PLANET_NORMAL, moon);
        Run("wait 0.5");
        MoonBase m = Planet.myMoonTrans[0].GetComponent<MoonBase>();
        Assert.Equal(moon, m.moonType);
        Vector3 outward = (m.transform.position - Planet.transform.position).normalized;
        switch (moon)
        {
            case ESATELLITE.NORMAL:           // no buff; a boss it finishes off clears "kill a boss with a moon"
                Planet.FireStop();
                GameObject last = null;
                EnemySpawnManager.Instance.SpawnEnemyBoss(ref last);
                Build.Set(last.GetComponent<EnemyBase>().enemyHealth, "hpNow", 1f);
                for (int i = 0; i < 150 && !last.GetComponent<EnemyBase>().isDie; i++) { last.transform.position = m.transform.position; PlayerLoop.Step(0.02f); }
                Assert.True(last.GetComponent<EnemyBase>().isDie);
                Assert.True(PlayerInfo.Instance.IsClearAchievement(EAchievement.BOSSKILLUSEMOON));
                Assert.True(PlayerInfo.Instance.IsHaveMoon(ESATELLITE.SHOOTING));
                break;
            case ESATELLITE.PLANETSCALEDOWN:  // "Planet Scale -10%"
                Assert.Equal(0.9f, Planet.transform.localScale.x, 3);
                break;
            case ESATELLITE.PLANETSPEEDUP:    // "Planet Speed +10%"
                Assert.Equal(1.1f, Planet.attackSpeedRatio, 4);
                Assert.Equal(-66f, Turned(Slots), 1);
                break;
            case ESATELLITE.PLANETHEARTUP:    // "Planet Heart +1"
                Assert.Equal(8, Hp);
                Assert.Equal(4, Active("heartObjs"));
                break;
            case ESATELLITE.TOOSACHEUP:       // "Turret Ammo Scale +10%"
                Run("wait 0.3");
                Assert.NotEmpty(Object.FindObjectsOfType<Projectile>());
                Assert.All(Object.FindObjectsOfType<Projectile>(), p => Assert.Equal(1.1f, p.transform.localScale.x, 3));
                break;
            case ESATELLITE.ROTATESPEEDUP:    // "Super Fast Moon": the ring turns at twice its 30°/s
                Assert.Equal(60f, Turned(Planet.satelliteTrans), 1);
                break;
            case ESATELLITE.SCALEDOUBLE:      // "Sooooooo BIG!"
                Assert.Equal(2f, m.transform.lossyScale.x);
                break;
            case ESATELLITE.SLOWAURA:         // "Slow Nearby Enemies": half speed inside the aura, off the moon's way
                EnemyBase slowed = Enemy(Planet.transform.position - outward * 2.2f);
                PlayerLoop.Run(0.06f);
                Assert.Equal(0.5f, Get<float>(slowed, "slowRatio"));
                break;
            case ESATELLITE.DROPBONUSCOIN:    // "2% Coin Drop For Every Kill", dropped at the moon
                for (int i = 0; i < 300; i++) Enemy(new Vector3(8f, 8f)).enemyHealth.HitMe(9999);
                Assert.Contains(Object.FindObjectsOfType<Coin>(), c => Vector3.Distance(c.transform.position, m.transform.position) < 0.1f);
                break;
            case ESATELLITE.JUSTDOUBLE:       // "We are Twins": a second moon across the planet; each blows up where it is when the planet dies
                Assert.Equal(2, Planet.myMoonTrans.Count);
                Assert.Equal(new Vector3(-2f, 0f, 0f), Planet.myMoonTrans[1].localPosition);
                while (Hp > 0) Planet.HitMe(null);
                Vector3[] moons = null;
                while (Planet.gameObject.activeSelf) { moons = Planet.myMoonTrans.Select(t => t.position).ToArray(); PlayerLoop.Step(0.02f); }
                var blasts = Object.FindObjectsOfType<Transform>().Where(t => t.name.StartsWith("ExplosionParticle") && t.localScale.x < 0.5f);
                Assert.All(moons, at => Assert.Single(blasts, b => Vector3.Distance(b.position, at) < 0.01f));
                break;
            case ESATELLITE.SHOOTING:         // "I Can Shoot !": a shot from the moon straight outward
                Planet.FireStop();
                PlayerLoop.Run(0.3f);                 // the turret's last shots are far out by now
                Projectile shot = null;
                Vector3 at = Vector3.zero, from = Planet.transform.position;
                for (int i = 0; i < 150 && shot == null; i++)
                {
                    PlayerLoop.Step(0.02f);
                    at = m.transform.position;
                    shot = Object.FindObjectsOfType<Projectile>().FirstOrDefault(p => Vector3.Distance(p.transform.position, at) < 0.3f);
                }
                Assert.NotNull(shot);
                PlayerLoop.Run(0.2f);
                Assert.InRange(Vector3.Angle(shot.transform.position - from, at - from), 0f, 3f);
                Assert.True(Vector3.Distance(shot.transform.position, from) > 3f);
                break;
            case ESATELLITE.EMP:              // "Activate EMP Every 15Sec": enemies near the moon stop
                Invincible();
                PlayerLoop.Run(13.9f);
                Assert.Empty(Object.FindObjectsOfType<EMP>());
                for (int i = 0; i < 50 && Object.FindObjectOfType<EMP>() == null; i++) PlayerLoop.Step(0.02f);
                Assert.Single(Object.FindObjectsOfType<EMP>());
                EnemyBase stopped = Enemy(m.transform.position - outward * 2.5f);
                PlayerLoop.Run(0.06f);
                Assert.True(Get<bool>(stopped, "isMovePause"));
                break;
            case ESATELLITE.DESTROY:          // "Kill All Enemy Every 60Sec"
                Invincible();
                PlayerLoop.Run(58.9f);
                Assert.Empty(Object.FindObjectsOfType<ALLKILL>());
                Planet.FireStop();
                EnemyBase[] doomed = { Enemy(new Vector3(-6f, 9f)), Enemy(new Vector3(6f, -9f)) };
                for (int i = 0; i < 50 && Object.FindObjectOfType<ALLKILL>() == null; i++) PlayerLoop.Step(0.02f);
                Assert.Single(Object.FindObjectsOfType<ALLKILL>());
                PlayerLoop.Run(1f);
                Assert.All(doomed, e => Assert.True(e.isDie));
                Run("wait 2");
                Assert.Empty(Object.FindObjectsOfType<ALLKILL>());
                break;
            case ESATELLITE.COFFEE:           // no buff, the coffee UFO crosses; as every moon it kills enemies it touches, hurts bosses 1 a second
                Invincible();
                Assert.Equal(1f, Planet.attackSpeedRatio);
                Assert.Contains("CoffeeMessageText", Run("show"));
                EnemyBase touched = Enemy(m.transform.position + outward * 0.3f);
                PlayerLoop.Run(0.06f);
                Assert.True(touched.isDie);
                Planet.FireStop();
                GameObject boss = null;
                EnemySpawnManager.Instance.SpawnEnemyBoss(ref boss);
                var health = boss.GetComponent<EnemyBase>().enemyHealth;
                float hp = Get<float>(health, "hpNow");
                for (int i = 0; i < 150 && Get<float>(health, "hpNow") == hp; i++) { boss.transform.position = m.transform.position; PlayerLoop.Step(0.02f); }
                for (int i = 0; i < 52; i++) { boss.transform.position = m.transform.position; PlayerLoop.Step(0.02f); }
                Assert.Equal(hp - 2, Get<float>(health, "hpNow"));
                Assert.DoesNotContain("CoffeeMessageText", Run("wait 20"));
                break;
        }
    }

    // "Sometimes Find Gold At Shop": 20 coins when the 1% roll at the shop comes up.
    [Fact]
    public void JackpotMoonDropsTwentyCoinsAtTheShopOnALuckyRoll()
    {
        Pick(EPlanet.PLANET_NORMAL, ESATELLITE.LUCKYJACKPOTSHOP);
        Invincible();
        Run("wait 10.3", "click EnemyBoss.Die", "wait 0.5", "click GameManager.AddKey 1", "drag -5 -10");
        Assert.True(GM.isNowShop);
        var block = Get<GameObject>(UIManager.Instance, "touchBlockObj");
        int coins = Count<Coin>("Coin");
        while (block.activeSelf) { UnityEngine.Random.InitState(LuckySeed); PlayerLoop.Step(0.02f); }
        Assert.Equal(coins + 20, Count<Coin>("Coin"));
    }

    // The roll is the first draw of its frame; this seed's first value is 0.03 on the 0-100 scale.
    const int LuckySeed = 146;

    static T Offer<T>(string field) where T : Item
    {
        var item = Get<GameObject>(GM, field);
        item.SetActive(true);
        item.transform.position = new Vector3(4f, -3f);
        GM.AddCoin(100);
        return item.GetComponent<T>();
    }

    // The buff item sold in the shop: paid for, then its kind applies.
    [Theory]
    [InlineData(EBuff.SCALEDOWN)]
    [InlineData(EBuff.FASTSATELLITE)]
    [InlineData(EBuff.LARGEOBJECT)]
    [InlineData(EBuff.SLOWAURA)]
    [InlineData(EBuff.SUPERFAST)]
    public void BoughtBuffAppliesItsKind(EBuff kind)
    {
        Pick(EPlanet.PLANET_NORMAL);
        Offer<Buff>("shopBuffObj").buffType = kind;
        int coins = GM.GAMECOIN;
        Run("drag 4 -3", "wait 1");
        Assert.Equal(coins - 16, (int)GM.GAMECOIN);
        switch (kind)
        {
            case EBuff.SCALEDOWN:
                Assert.Equal(0.75f, Planet.transform.localScale.x, 3);
                break;
            case EBuff.FASTSATELLITE:
                Assert.Equal(60f, Turned(Planet.satelliteTrans), 1);
                break;
            case EBuff.LARGEOBJECT:
                Run("wait 0.3");
                Assert.Contains(Object.FindObjectsOfType<Projectile>(), p => Mathf.Approximately(p.transform.localScale.x, 1.5f));
                break;
            case EBuff.SLOWAURA:
                Planet.FireStop();
                EnemyBase slowed = Enemy(Planet.transform.position + Vector3.up * 2.2f);
                PlayerLoop.Run(0.06f);
                Assert.True(Get<float>(slowed, "slowRatio") < 1f);
                break;
            case EBuff.SUPERFAST:
                Assert.Equal(1.33f, Planet.attackSpeedRatio, 3);
                break;
        }
    }

    // Barriers take hits last in, first out; each burst acts on the enemies around, bosses only for some.
    [Fact]
    public void BarriersAbsorbHitsLastInFirstOutEachActingOnTheEnemiesAround()
    {
        Pick(EPlanet.PLANET_NORMAL);
        Run("click EnemySpawnManager.SpawnStop");
        Planet.FireStop();
        Build.Set(Offer<Barrier>("shopBarrierObj"), "barrierType", EBarrier.FREEZE);
        Run("drag 4 -3", "drag 0 0", "wait 1");
        foreach (var b in new[] { EBarrier.SLOW, EBarrier.BOMB, EBarrier.DOUBLE }) GM.AddPlanetBarrier(b);
        Assert.Equal(5, Planet.GetComponentsInChildren<BarrierBase>().Length);

        EnemyBase Hit()
        {
            PlayerLoop.Run(0.5f);                                          // the last burst has faded
            EnemyBase near = Enemy(new Vector3(3f, 0f));
            Planet.HitMe(null);
            PlayerLoop.Run(0.3f);
            return near;
        }
        for (int i = 0; i < 2; i++)                                       // DOUBLE: two pushes
            Assert.True(Hit().transform.position.x > 3.5f);
        GameObject boss = null;
        EnemySpawnManager.Instance.SpawnEnemyBoss(ref boss);
        boss.transform.position = new Vector3(-3f, 0f);
        EnemyBase husk = Husk(new Vector3(0f, 3f));
        var errors = new System.IO.StringWriter();
        var stderr = System.Console.Error;
        System.Console.SetError(errors);
        Assert.True(Hit().isDie);                                         // BOMB kills, but not the boss
        System.Console.SetError(stderr);
        Assert.False(boss.GetComponent<EnemyBase>().isDie);
        Assert.True(husk.transform.position.y > 3.5f);                    // pushed; it has no health to take
        Assert.DoesNotContain("Exception", errors.ToString());
        husk.gameObject.SetActive(false);
        boss.SetActive(false);                                            // before it reaches the planet
        Assert.Equal(0.2f, Get<float>(Hit(), "slowRatio"));               // SLOW
        EnemyBase frozen = Hit();                                         // FREEZE
        Assert.Equal(0f, Get<float>(frozen, "slowRatio"));
        Assert.Equal(6, Hp);
        Planet.HitMe(null);
        Assert.Equal(5, Hp);
    }

    // The ad coin in the shop: the rewarded video calls back, 15 coins drop, and it is offered once.
    [Fact]
    public void AdCoinDropsFifteenCoinsAfterTheVideo()
    {
        Pick(EPlanet.PLANET_NORMAL);
        var ad = Offer<ShowADSCoin>("shopShowADSObj");
        int coins = GM.GAMECOIN;
        Run("drag 4 -3", "drag 0 0", "wait 2");
        Assert.True(GM.watchShopADS);
        Assert.False(ad.gameObject.activeSelf);
        Assert.True(GM.GAMECOIN - coins + Count<Coin>("Coin") >= 15);
    }
}
