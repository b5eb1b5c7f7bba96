using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The start as `dotnet run` plays it.
public class StartTests : GameTest
{
    [Fact]
    public void MenuGaragePlayAndDragOntoAStartTurretBeginsWave1()
    {
        // Menu to garage to the game scene; the game must not have started yet, because starting
        // waits for the drag onto a turret below.
        string game = Run("click MainUIManager.MainToGarage", "click MainUIManager.GameStart", "click MainUIManager.GameStart", "wait 2");
        Assert.Contains("== scene MainGame", game);
        Assert.False(GameManager.Instance.isGameStart);
        // Takes the first turret's position from the screen text: a line such as "Turret_X x1 @
        // (-1.5, 2)" gives groups -1.5 and 2, which the drag command then uses.
        Match turret = Regex.Match(game, @"Turret_\w+ x1 @ \((-?[\d.]+), (-?[\d.]+)\)");
        Assert.True(turret.Success, game);

        string dragged = Run("drag " + turret.Groups[1].Value + " " + turret.Groups[2].Value);
        Assert.True(GameManager.Instance.isGameStart);
        Assert.Equal(1, GameManager.Instance.WaveNum);
        Assert.Contains("WaveNumText = \"1\"", dragged);

        string later = Run("wait 5");
        // The timer counts down, so after 5 s of play it must read more than 4.5 s below its value
        // just after the drag; the half second allows for frame steps.
        Assert.True(Seconds(later) < Seconds(dragged) - 4.5f, later);
        Assert.Matches(@"\nEnemy x\d+ @", later);
        Assert.NotEmpty(Object.FindObjectsOfType<EnemyBase>());
    }

    /// <summary>
    /// Parses LeftTimeText as whole seconds then hundredths: "12:34" gives 12 + 34/100 = 12.34.
    /// With no timer on screen the test fails and prints the screen.
    /// </summary>
    static float Seconds(string screen)
    {
        var m = Regex.Match(screen, "LeftTimeText = \"(\\d+):(\\d+)\"");
        Assert.True(m.Success, screen);
        return int.Parse(m.Groups[1].Value) + int.Parse(m.Groups[2].Value) / 100f;
    }
}

// The game scene's scripts, the scene loaded directly.
public class GameScriptTests : GameTest
{
    /// <summary>
    /// LoadScene only queues the load, and the scene is built at the end of a frame, so the frames
    /// stepped here make sure every test starts in a built, running scene.
    /// </summary>
    public GameScriptTests()
    {
        SceneManager.LoadScene(1);
        PlayerLoop.Step(0.02f);
        PlayerLoop.Step(0.02f);
    }

    static Vector3 Planet => GameManager.Instance.planet.transform.position;
    static float ToPlanet(EnemyBase e) => Vector3.Distance(e.transform.position, Planet);
    /// <summary>
    /// Counts only enemies tagged "Enemy"; the pool test relies on Die lowering this count at once.
    /// </summary>
    static int ActiveEnemies => Object.FindObjectsOfType<EnemyBase>().Count(e => e.tag == "Enemy");

    /// <summary>
    /// Takes an enemy from the pool, sets it to 1 hp so a single projectile kills it, and starts
    /// its movement; an empty pool fails the test.
    /// </summary>
    static EnemyBase Spawn(Vector3 at)
    {
        Assert.True(ObjectPoolManager.TryGetNextObject("Enemy", at, Quaternion.identity, out GameObject go));
        var enemy = go.GetComponent<EnemyBase>();
        enemy.enemyHealth.SetHp(1);
        enemy.MoveStart();
        return enemy;
    }

    [Fact]
    public void PooledEnemyHomesOnThePlanetHaltsOnEmpAndDiesToAProjectile()
    {
        EnemyBase enemy = Spawn(Planet + new Vector3(0f, 8f, 0f));
        PlayerLoop.Step(0.02f);
        float last = ToPlanet(enemy);
        // Every frame after the first must bring the enemy strictly closer to the planet.
        for (int i = 0; i < 10; i++)
        {
            PlayerLoop.Step(0.02f);
            Assert.True(ToPlanet(enemy) < last);
            last = ToPlanet(enemy);
        }

        // Emp(1f) holds it still: after 0.9 s it hasn't moved at all, and by 1.1 s it is closer
        // than before the EMP.
        enemy.Emp(1f);
        Vector3 stopped = enemy.transform.position;
        PlayerLoop.Run(0.9f);
        Assert.Equal(stopped, enemy.transform.position);
        PlayerLoop.Run(0.2f);
        Assert.True(ToPlanet(enemy) < last);

        // A shot 2 units above, fired down, must kill the 1 hp enemy within 0.5 s; both go
        // inactive and the pool then hands back the same enemy object.
        Assert.True(ObjectPoolManager.TryGetNextObject("Projectile", enemy.transform.position + Vector3.up * 2f, Quaternion.identity, out GameObject shot));
        shot.GetComponent<Projectile>().Fire(Vector3.down);
        PlayerLoop.Run(0.5f);
        Assert.True(enemy.isDie);
        Assert.False(enemy.gameObject.activeSelf);
        Assert.False(shot.activeSelf);
        Assert.True(ObjectPoolManager.TryGetNextObject("Enemy", Vector3.zero, Quaternion.identity, out GameObject again));
        Assert.Same(enemy.gameObject, again);
    }

    // Hit during its fade-out at 13 s, an enemy still leaves play.
    [Fact]
    public void AnEnemyHitWhileFadingOutStillLeaves()
    {
        Assert.True(ObjectPoolManager.TryGetNextObject("Enemy", Planet + new Vector3(0f, 8f, 0f), Quaternion.identity, out GameObject go));
        var enemy = go.GetComponent<EnemyBase>();
        enemy.enemyHealth.SetHp(100);
        // 13.1 s puts the enemy into its fade-out, and with 100 hp the hit below can't kill it, so
        // leaving play comes from the fade-out alone.
        PlayerLoop.Run(13.1f);
        enemy.enemyHealth.HitMe(1f);
        PlayerLoop.Run(1f);
        Assert.False(go.activeSelf);
    }

    // A pooled delayed shot handed out again before its delay ended drops its zone only after the
    // new shot's delay.
    [Fact]
    public void AReusedDelayedShotDropsItsZoneOnlyAfterItsOwnDelay()
    {
        Assert.True(ObjectPoolManager.TryGetNextObject("ProjectileDam", Planet, Quaternion.identity, out GameObject first));
        // The first shot is deactivated 0.3 s into its 0.5 s delay; the reused shot must show no
        // zone 0.3 s after its own Fire, which is 0.6 s after the first one, and must show one 0.6
        // s after its own Fire.
        first.GetComponent<ProjectileDam>().Fire(Vector3.up, 0.5f);
        PlayerLoop.Run(0.3f);
        first.SetActive(false);                                          // gone off screen
        Assert.True(ObjectPoolManager.TryGetNextObject("ProjectileDam", Planet, Quaternion.identity, out GameObject again));
        Assert.Same(first, again);
        again.GetComponent<ProjectileDam>().Fire(Vector3.up, 0.5f);
        PlayerLoop.Run(0.3f);
        Assert.Null(Object.FindObjectOfType<DamagingObj>());
        PlayerLoop.Run(0.3f);
        Assert.NotNull(Object.FindObjectOfType<DamagingObj>());
    }

    [Fact]
    public void AddCoinCountsTheShownCoinsUpIn02Seconds()
    {
        // GAMECOIN takes the full 30 at once while SHOWCOIN counts up toward it: part way at 0.1
        // s, exactly 30 by 0.22 s.
        GameManager.Instance.AddCoin(30);
        Assert.Equal(30, (int)GameManager.Instance.GAMECOIN);
        PlayerLoop.Run(0.1f);
        Assert.InRange((int)GameManager.Instance.SHOWCOIN, 1, 29);
        PlayerLoop.Run(0.12f);
        Assert.Equal(30, (int)GameManager.Instance.SHOWCOIN);
    }

    [Fact]
    public void EnemyPoolRunsOutAndTheSpawnerThenSpawnsNothing()
    {
        // Drains the Enemy pool at (30, 30), away from the planet; every object handed out must
        // count as an active enemy.
        int handed = 0;
        while (ObjectPoolManager.TryGetNextObject("Enemy", new Vector3(30f, 30f, 0f), Quaternion.identity, out GameObject go))
            handed++;
        Assert.True(handed > 0);
        Assert.Equal(handed, ActiveEnemies);

        // With the pool empty, 2 s of a started game adds no enemies.
        GameManager.Instance.GameStart();
        PlayerLoop.Run(2f);
        Assert.True(GameManager.Instance.isGameStart);
        Assert.Equal(handed, ActiveEnemies);

        // Die returns one enemy to the pool, and within 1 s the spawner hands it out again,
        // restoring the full count.
        Object.FindObjectsOfType<EnemyBase>().First(e => e.tag == "Enemy").Die();
        Assert.Equal(handed - 1, ActiveEnemies);
        PlayerLoop.Run(1f);
        Assert.Equal(handed, ActiveEnemies);
    }
}
