using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The game scene's main loop, played from the menu with typed commands as `dotnet run` reads them.
public abstract class FlowTest : GameTest
{
    protected static GameManager GM => GameManager.Instance;
    protected static PlanetBase Planet => GameManager.Instance.planet;

    /// <summary>
    /// The setter is reached through reflection, so a wave can be chosen without playing up to it.
    /// </summary>
    protected static void SetWave(int n) => typeof(GameManager).GetProperty("WaveNum").SetValue(GM, n);
    protected static int Hp => Get<int>(Planet, "hpNow");
    protected static int Active(string field) => Get<GameObject[]>(UIManager.Instance, field).Count(g => g.activeSelf);
    /// <summary>
    /// Matches by name prefix, so instances whose names carry a suffix after the prefab name still
    /// count.
    /// </summary>
    protected static int Count<T>(string name) where T : Component => Object.FindObjectsOfType<T>().Count(c => c.name.StartsWith(name));

    // Menu play button twice (buff popup, then load), then the planet onto the middle start turret.
    protected static string Play() => Run("click MainUIManager.GameStart", "click MainUIManager.GameStart", "wait 2");
    /// <summary>
    /// Drags the planet onto the middle start turret.
    /// </summary>
    protected static string Mount() => Run("drag 0 1.85");
}

public class GameFlowTests : FlowTest
{
    [Fact]
    public void SelectedPlanetMoonAndStartBuffComeOnceAndTheTutorialShowsUntilWatched()
    {
        var data = PlayerInfo.Instance.myData;
        data.selectPlanet = EPlanet.PLANET_MANYHEART;
        data.selectSatellite = ESATELLITE.COFFEE;
        data.buffBooster = true;
        // Saved before the menu's play button is pressed, so the game scene opens with these
        // choices.
        PlayerInfo.Instance.SaveData();

        string game = Play();
        Assert.Contains("Planet_MANYHEART x1", game);
        Assert.Contains("Satellite_COFFEE x1", game);
        Assert.Contains("TutoPage01", game);
        // Each full heart is two hp, so eight full hearts means 16 or 17 hp.
        Assert.Equal(8, Active("heartObjs"));
        Assert.Equal(1.5f, Planet.attackSpeedRatio);
        // The start buff is spent once used, which is why the second game below runs at a ratio of
        // 1.
        Assert.False(data.buffBooster);
        // Three start turrets wait more than one unit above the planet.
        Assert.Equal(3, GM.startTurretList.Count(t => t.transform.position.y > Planet.transform.position.y + 1f));

        string started = Run("click TutorialButtons.Next", "click TutorialButtons.Close", "drag 0 1.85", "wait 0.1");
        Assert.DoesNotContain("Text: Tuto", started);
        // Once mounted, only the chosen start turret is still active.
        Assert.Single(Object.FindObjectsOfType<TurretBase>());

        string again = Run("click UIManager.GoHome", "wait 1.5") + Play();
        Assert.Contains("== scene MainGame", again);
        // The tutorial counts as watched after the first game and stays hidden.
        Assert.DoesNotContain("TutoPage01", again);
        Assert.Equal(1f, Planet.attackSpeedRatio);
    }

    [Fact]
    public void TimerWarningBossPortalAndTheNextWaveWithItsGoalTime()
    {
        Play();
        // Invincibility keeps enemies from ending the run while the wave clock runs down.
        Run("drag 0 1.85", "click PlanetBase.BuffInvincible 1000");
        // With wave 1's 10-second goal, 7.3 more seconds leave under three seconds, while the boss
        // warning is showing.
        string warned = Run("wait 7.3");
        Assert.Matches("LeftTimeText = \"0[0-2]:", warned);
        Assert.Contains("BossWarning x1", warned);

        // Past the goal time, the clock reads BOSS and the warning makes way for the boss.
        string boss = Run("wait 3");
        Assert.Contains("LeftTimeText = \"BOSS\"", boss);
        Assert.Contains("EnemyBoss x1", boss);
        Assert.DoesNotContain("BossWarning", boss);
        var portal = Get<NextWave>(GM, "nextWave");
        Assert.True(portal.gameObject.activeSelf);
        // The portal shows as soon as the boss comes, but it cannot be entered until the boss
        // dies.
        Assert.False(portal.col.enabled);

        string killed = Run("click EnemyBoss.Die", "wait 0.5");
        Assert.True(portal.col.enabled);
        Assert.Contains("Shop x1", killed);
        Assert.False(GM.isGameStart);

        // Starting from 15 makes the portal lead to wave 16, where the wave-goal achievement
        // clears.
        SetWave(15);
        string next = Run("drag 5 -10", "wait 4");
        Assert.Equal(16, GM.WaveNum);
        Assert.True(GM.isGameStart);
        Assert.Contains("LeftTimeText = \"59:", next);
        Assert.True(PlayerInfo.Instance.IsClearAchievement(EAchievement.WAVEGOAL));
        Assert.Contains("AchievementText", next);
    }

    [Fact]
    public void EnemiesComeFromOffScreenTakeAHeartUnlessABarrierTakesItAndDieOnFire()
    {
        Play();
        Mount();
        EnemyBase first;
        while ((first = Object.FindObjectsOfType<EnemyBase>().FirstOrDefault(e => e.tag == "Enemy")) == null) PlayerLoop.Step(0.02f);
        Vector3 view = Camera.main.WorldToViewportPoint(first.transform.position);
        // Enemies spawn outside the camera's viewport, not on screen.
        Assert.True(view.x < 0f || view.x > 1f || view.y < 0f || view.y > 1f, view.ToString());

        // Takes a pooled enemy half a unit above the planet, so it is already touching.
        EnemyBase Touching()
        {
            Assert.True(ObjectPoolManager.TryGetNextObject("Enemy", Planet.transform.position + Vector3.up * 0.5f, Quaternion.identity, out GameObject go));
            return go.GetComponent<EnemyBase>();
        }
        var blood = Get<Image>(UIManager.Instance, "bloodScreenImage");
        EnemyBase hit = Touching();
        PlayerLoop.Step(0.02f);
        PlayerLoop.Step(0.02f);
        Assert.Equal(5, Hp);
        Assert.True(hit.isDie);
        Assert.True(blood.gameObject.activeSelf);
        // The hit shows as the blood overlay and as a shake that leaves the camera rotated.
        Assert.NotEqual(Quaternion.identity, Camera.main.transform.rotation);

        GM.AddPlanetBarrier(EBarrier.NORMAL);
        EnemyBase blocked = Touching();
        PlayerLoop.Run(0.06f);
        Assert.Equal(5, Hp);
        Assert.True(blocked.isDie);
        // The barrier soaks up one hit and is used up.
        Assert.Null(Planet.GetComponentInChildren<BarrierBase>());

        int kills = PlayerInfo.Instance.achievementData.killEnemyCount;
        Run("wait 4");
        // Over four seconds the mounted turret kills at least one enemy.
        Assert.True(PlayerInfo.Instance.achievementData.killEnemyCount > kills);

        // After 300 drop rolls at least one heart has dropped, and never more than nine are out.
        for (int i = 0; i < 300; i++) first.enemyHealth.RequestSpawnItem();
        Assert.InRange(Count<Heart>("Heart"), 1, 9);

        while (Hp > 0) Planet.HitMe(null);
        Assert.True(GM.isGameOver);
    }

    [Fact]
    public void BossDropsGoldPlanetCoinsAndDebrisAndThePlanetCollectsDropsWithCountersFollowing()
    {
        PlayerInfo.Instance.myData.selectPlanet = EPlanet.PLANET_DROPGOLD;
        Play();
        Mount();
        GameObject boss = null;
        EnemySpawnManager.Instance.SpawnEnemyBoss(ref boss);
        // Placed away from the planet so the dropped coins are counted before it picks any up.
        boss.transform.position = new Vector3(0f, -8f, 0f);
        boss.GetComponent<EnemyBase>().Die();
        Assert.Equal(9, Count<Coin>("Coin"));
        GameObject second = null, third = null;
        GM.SpawnSpaceGarbageTurret(Vector3.zero, Quaternion.identity, ref second);
        GM.SpawnSpaceGarbageTurret(Vector3.zero, Quaternion.identity, ref third);
        // A third debris turret in a row is not spawned.
        Assert.Null(third);

        int gems = PlayerInfo.Instance.myData.gem;
        // The planet is hit first so the heart it picks up has hp to restore.
        Planet.HitMe(null);
        foreach (EItem item in new[] { EItem.COIN, EItem.KEY, EItem.GEM, EItem.HEART })
            GM.ItemDrop(Planet.transform.position, item);
        string shown = Run("wait 0.5");
        Assert.Equal(1, (int)GM.GAMEKEY);
        Assert.Equal(1, Active("keyImages"));
        Assert.Equal(gems + 1, (int)PlayerInfo.Instance.myData.gem);
        Assert.Equal(1, GM.getThisGameGemCount);
        Assert.Equal(6, Hp);
        Assert.True(GM.GAMECOIN > 0);
        // The coin counter shows the new total.
        Assert.Contains("CoinText = \"" + (int)GM.GAMECOIN + "\"", shown);

        GM.AddKey(2);                                  // three is the cap: a fourth key is left lying
        int lying = Count<Key>("Key");
        GM.ItemDrop(Planet.transform.position, EItem.KEY);
        Run("wait 0.5");
        Assert.Equal(3, (int)GM.GAMEKEY);
        Assert.Equal(lying + 1, Count<Key>("Key"));
    }

    [Fact]
    public void ShopNeedsAKeySellsOnlyWhatTheCoinsCoverAndItsPortalLeadsOn()
    {
        Play();
        // 10.3 seconds covers wave 1's 10-second goal, so the boss is out when it is killed.
        Run("drag 0 1.85", "click PlanetBase.BuffInvincible 1000", "wait 10.3", "click EnemyBoss.Die", "wait 0.5");
        // Without a key the planet cannot enter the shop and is kept more than 2.5 units from it.
        Run("drag -5 -10");
        Assert.False(GM.isNowShop);
        Assert.True(Vector3.Distance(Planet.transform.position, GM.shopObj.transform.position) > 2.5f);
        Assert.Contains("FirstKillBossGuideText = \"Need Key!\"", Run("wait 1"));

        GM.ItemDrop(Planet.transform.position, EItem.KEY);
        Run("wait 0.2", "drag -5 -10");
        Assert.True(GM.isNowShop);
        Assert.Equal(0, (int)GM.GAMEKEY);
        // Touch is blocked while the shop opens, then released after 4.5 seconds.
        Assert.True(Get<GameObject>(UIManager.Instance, "touchBlockObj").activeSelf);
        string shop = Run("wait 4.5");
        Assert.False(Get<GameObject>(UIManager.Instance, "touchBlockObj").activeSelf);
        Assert.Contains("ShopSeller x1", shop);
        Assert.Contains("PriceText \"x15\"", shop);
        // Three item price tags are shown.
        Assert.Equal(3, shop.Split('\n').Count(l => l.Contains("ItemPriceCanvas#")));

        var moon = Get<GameObject>(GM, "shopSpecialMoonObj");
        Assert.True(GM.GAMECOIN < 50);
        Assert.Contains("NOT ENOUGH COIN.", Run("drag 0 -1.5", "wait 1.5"));
        Assert.True(moon.activeSelf);
        // A failed purchase leaves the moon on sale and pushes the planet back below y -4.
        Assert.True(Planet.transform.position.y < -4f);

        GM.AddCoin(50);
        int coins = GM.GAMECOIN;
        Run("drag 0 -1.5", "wait 0.5");
        Assert.False(moon.activeSelf);
        // The moon costs exactly 50 coins.
        Assert.Equal(coins - 50, (int)GM.GAMECOIN);
        Assert.True(PlayerInfo.Instance.IsClearAchievement(EAchievement.SHOPBUYMOON));
        Assert.True(PlayerInfo.Instance.IsHaveMoon(ESATELLITE.LUCKYJACKPOTSHOP));

        // The shop's portal leads to wave 2 and closes the shop.
        Run("drag -6 -5", "wait 4");
        Assert.Equal(2, GM.WaveNum);
        Assert.False(GM.isNowShop);
        Assert.False(GM.shopObj.activeSelf);
    }

    [Fact]
    public void PauseHomeGameOverScoreScreenAdGemsOnceGarageAndReset()
    {
        Play();
        Mount();
        Run("click UIManager.GamePause");
        Assert.Equal(0f, Time.timeScale);
        Assert.Contains("Btn.GoHome", Run("wait 1"));
        Run("click UIManager.GamePause");
        Assert.Equal(1f, Time.timeScale);
        Run("click UIManager.GamePause");
        Assert.Contains("== scene MainUI", Run("click UIManager.GoHome", "wait 1.5"));
        // Going home from a paused game sets time back to normal speed.
        Assert.Equal(1f, Time.timeScale);

        Play();
        Assert.Contains("== scene MainUI", Run("click UIManager.Reset", "show"));

        // Wave 1 lands third in 5 3 0 0 0, giving 5 3 1 0 0. The third rank blinks, and the two
        // scores shown are 003 and 001.
        PlayerInfo.Instance.myData.highScore = new[] { 5, 3, 0, 0, 0 };
        Play();
        Mount();
        // One gem is collected, so the score screen shows 01.
        GM.ItemDrop(Planet.transform.position, EItem.GEM);
        Run("wait 0.2");
        while (Hp > 0) Planet.HitMe(null);
        string score = Run("wait 3.6");
        Assert.Contains("ScoreWaveNumText = \"01\"", score);
        Assert.Contains("GetGemCountText = \"01\"", score);
        Assert.Contains("WaveScoreText1 = \"003\"", score);
        Assert.Contains("WaveScoreText2 = \"001\"", score);
        Assert.Equal(new[] { 1 }, Get<System.Collections.Generic.List<int>>(SocialPlatformManager.Instance, "scores"));
        Assert.DoesNotContain("Enemy x", score);
        var ranks = Get<BlinkColorText[]>(UIManager.Instance, "ranksText");
        Assert.Equal(new[] { false, false, true, false, false }, ranks.Select(r => r.enabled));

        int reward = int.Parse(Get<Text>(UIManager.Instance, "showADBtnText").text);
        Assert.Contains(reward, new[] { 3, 5, 10 });
        int gems = PlayerInfo.Instance.myData.gem;
        string rewarded = Run("click UIManager.RequestShowRewardADS", "wait 2");
        Assert.Equal(gems + reward, (int)PlayerInfo.Instance.myData.gem);
        // The ad reward can be taken only once per score screen.
        Assert.DoesNotContain("Btn.RequestShowRewardADS", rewarded);
        Assert.Contains("GotGemAdsButton", rewarded);

        string garage = Run("click UIManager.GoMainGarageScene", "wait 1.5");
        Assert.Contains("== scene MainUI", garage);
        Assert.Contains("PlanetSlot#0", garage);
    }
}

// The rules the jobs rest on, on the game scene loaded directly.
public class GameRuleTests : FlowTest
{
    public GameRuleTests()
    {
        // LoadScene takes effect on the next frame. Two steps let the scene's objects exist and
        // start before a test uses GameManager.
        SceneManager.LoadScene(1);
        PlayerLoop.Step(0.02f);
        PlayerLoop.Step(0.02f);
    }

    [Fact]
    public void WaveGoalTimes()
    {
        var set = typeof(GameManager).GetMethod("SetWaveGoalTime", BindingFlags.Instance | BindingFlags.NonPublic);
        // Goal times rise by 5, 5, 4, 4, 4 and 3 seconds from wave 1, and wave 30 reaches 60.
        foreach (var (wave, goal) in new[] { (1, 10f), (2, 15f), (3, 20f), (4, 24f), (5, 28f), (6, 32f), (7, 35f), (30, 60f) })
        {
            SetWave(wave);
            set.Invoke(GM, null);
            Assert.Equal(goal, Get<float>(GM, "goalTime"));
        }
    }

    [Fact]
    public void SpawnIntervalAndSpeedByWave()
    {
        GM.GameStart();
        foreach (var (wave, interval, speed) in new[] { (5, 0.5f, 1.8f), (7, 0.4f, 2f), (10, 0.3f, 2.2f), (12, 0.25f, 2.4f),
                                                        (14, 0.2f, 2.5f), (17, 0.15f, 2.7f), (20, 0.1f, 3f), (21, 0.05f, 3.3f) })
        {
            // Stopping and restarting times each row from a fresh spawner start.
            EnemySpawnManager.Instance.SpawnStop();
            SetWave(wave);
            EnemySpawnManager.Instance.SpawnStart();
            float t = 0f;
            EnemyBase e;
            while ((e = Object.FindObjectsOfType<EnemyBase>().FirstOrDefault(x => x.tag == "Enemy")) == null) { PlayerLoop.Step(0.01f); t += 0.01f; }
            // The tolerance is one and a half 0.01 s steps.
            Assert.InRange(t, interval - 0.015f, interval + 0.015f);
            Assert.Equal(speed, e.moveSpeed);
        }
    }

    [Fact]
    public void BossKindHpAndSpeedByWave()
    {
        EnemyBase Boss(int wave)
        {
            SetWave(wave);
            GameObject go = null;
            EnemySpawnManager.Instance.SpawnEnemyBoss(ref go);
            // Deactivated so the boss does nothing while it is inspected.
            go.SetActive(false);
            return go.GetComponent<EnemyBase>();
        }
        float Hp(EnemyBase b) => Get<float>(b.enemyHealth, "hpNow");

        foreach (var (wave, hp, speed) in new[] { (1, 20f, 1.7f), (4, 50f, 1.85f), (11, 120f, 2f), (16, 170f, 2.4f) })
        {
            EnemyBase b = Boss(wave);
            Assert.IsType<EnemyBoss>(b);
            Assert.Equal(hp, Hp(b));
            Assert.Equal(speed, b.moveSpeed);
        }
        // From wave 5 on, a boss is one of three other kinds and never a plain EnemyBoss.
        var kinds = Enumerable.Range(0, 30).Select(i => Boss(i % 2 == 0 ? 5 : 10)).ToList();
        Assert.Equal(3, kinds.Select(b => b.GetType()).Distinct().Count());
        Assert.DoesNotContain(kinds, b => b is EnemyBoss);
        // Speed 1.85 marks a wave-5 boss with 80 hp. Wave-10 bosses have 155.
        Assert.All(kinds, b => Assert.Equal(b.moveSpeed == 1.85f ? 80f : 155f, Hp(b)));
    }

    [Fact]
    public void ShopTurretCostsFifteenAndTheCouponPlanetHasFixedItemPrices()
    {
        string[] items = { "shopHeartObj", "shopGemObj", "shopKeyObj", "shopBuffObj", "shopBarrierObj" };
        int[] designed = items.Select(f => Get<GameObject>(GM, f).GetComponent<Item>().itemPrice).ToArray();
        Get<NextWave>(GM, "nextWave").gameObject.SetActive(true);   // the portal is up once the boss has come
        GM.ShopEnter();
        // 2.1 seconds lets the shop finish setting its items.
        PlayerLoop.Run(2.1f);
        Assert.Equal(15, Get<GameObject>(GM, "shopTurretObj").GetComponent<Item>().itemPrice);
        Assert.Equal(designed, items.Select(f => Get<GameObject>(GM, f).GetComponent<Item>().itemPrice));

        PlayerInfo.Instance.myData.selectPlanet = EPlanet.PLANET_MERCHANT;
        GM.ShopEnter();
        PlayerLoop.Run(2.1f);
        var prices = items.Select(f => Get<GameObject>(GM, f).GetComponent<Item>()).ToList();
        // On the merchant planet prices are fixed, whatever the items were designed to cost.
        Assert.Equal(new[] { 5, 40, 5, 8, 3 }, prices.Select(i => i.itemPrice));
        var shown = prices.Where(i => i.gameObject.activeSelf).ToList();
        Assert.Equal(2, shown.Count);
        // Two-digit prices: 5 shows as "x05" and 40 as "x40".
        Assert.All(shown, i => Assert.Equal("x" + i.itemPrice.ToString("D2"), i.priceText.text));
    }

    [Fact]
    public void HighScoreTableInsertion()
    {
        PlayerInfo.Instance.myData.highScore = new[] { 20, 15, 10, 8, 5 };
        // The rank is zero-based. 12 takes index 2 and pushes 5 off. 3 doesn't place (-1). A tying
        // 8 takes index 4 and leaves the table unchanged.
        foreach (var (wave, rank, after) in new[] { (12, 2, "20 15 12 10 8"), (3, -1, "20 15 12 10 8"), (8, 4, "20 15 12 10 8") })
        {
            SetWave(wave);
            Assert.Equal(rank, PlayerInfo.Instance.SaveHighScore());
            Assert.Equal(after, string.Join(" ", PlayerInfo.Instance.myData.highScore));
        }
    }

    [Fact]
    public void HeartDisplayShowsFullHalfAndEmptyHearts()
    {
        foreach (var (hp, max) in new[] { (6, 6), (3, 6), (0, 6), (4, 7) })
        {
            UIManager.Instance.SetHeartHp(hp, max);
            int half = Get<GameObject>(UIManager.Instance, "heartHalfObj").activeSelf ? 1 : 0;
            Assert.Equal(hp / 2, Active("heartObjs"));
            Assert.Equal(hp % 2, half);
            // For example, 4 of 7 hp gives 2 full, no half and 2 blank hearts, since 7 hp needs
            // four heart slots.
            Assert.Equal((max + 1) / 2 - hp / 2 - half, Active("heartBlankObjs"));
        }
    }
}
