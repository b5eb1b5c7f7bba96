using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The menu scene's jobs, run as a player taps through them (typed commands), from the program's start.
public class MenuTests : GameTest
{
    static PlayerInfo Info => PlayerInfo.Instance;

    // A screen, popup or button object the menu scene wires into MainUIManager.
    static T Menu<T>(string field) => Get<T>(MainUIManager.Instance, field);
    static bool On(string field) => Menu<GameObject>(field).activeSelf;

    /// <summary>
    /// Relaunches the program on a fresh world, so only saved state carries over.
    /// </summary>
    static void Restart() { PlayerLoop.ResetWorld(); Program.Start(); }

    const string StartGame = "click MainUIManager.GameStart";

    [Fact]
    public void ScreensSwitchOffOnlyWhenTheirFadeEndsAndHighScoresShowThreeDigits()
    {
        Info.myData.highScore = new[] { 21, 7, 3, 0, 0 };
        Run("click MainUIManager.MainToGarage", "wait 0.1", "click MainUIManager.GarageToMain", "wait 0.3");
        // A screen left before its fade ends never switches off the screen it came from.
        Assert.True(On("mainObj") && !On("garageObj"));                  // back before the fade ended
        Run("click MainUIManager.MainToGarage");
        // During the fade, both screens are on.
        Assert.True(On("mainObj") && On("garageObj"));
        Run("wait 0.3");
        Assert.False(On("mainObj"));
        Run("click MainUIManager.GarageToMain", "wait 0.3");
        Assert.True(On("mainObj") && !On("garageObj"));

        string s = Run("click MainUIManager.MainToHighScore", "click MainUIManager.HighScoreToCredit", "wait 0.3");
        // Scores are padded to three digits: 21 shows as 021.
        Assert.Contains("Rank1 = \"021\"\nText: Rank2 = \"007\"\nText: Rank3 = \"003\"\nText: Rank4 = \"000\"\nText: Rank5 = \"000\"", s);
        Assert.True(On("creditsObj") && !On("mainObj"));
        Run("click MainUIManager.CreditToHighScore");
        Assert.True(On("creditsObj"));
        Run("wait 0.3", "click MainUIManager.HighScoreToMain", "wait 0.3");
        Assert.True(!On("creditsObj") && !On("highScoreObj") && On("mainObj"));
    }

    [Fact]
    public void APlanetNotOwnedIsBoughtWithGemsAndSelected()
    {
        Assert.Equal(16, Menu<List<PlanetSlot>>("planetSlotList").Select(p => p.myPlanetType).Distinct().Count());
        string s = Run("click MainUIManager.CheatGem 75", "click MainUIManager.MainToGarage", "wait 0.3");
        // The starting balance is 5 gems, so 75 more makes 80.
        Assert.Contains("GemText = \"80\"", s);
        Assert.Contains("PlanetSlot#1 = Name \"BloodSucker\", Content \"Heal HP Every\\n80 Kills\", Price \"15\"", s);
        s = Run("click PlanetSlot#1.OnClick", "wait 0.3");
        // 80 less the 15-gem price leaves 65.
        Assert.Contains("GemText = \"65\"", s);
        Assert.True(On("playButtonActiveObj"));
        Restart();
        Assert.Equal(80 - 15, (int)Info.myData.gem);
        Assert.True(Info.IsHavePlanet(EPlanet.PLANET_BLOOD));
        s = Run("click MainUIManager.MainToGarage", "show");
        Assert.Contains("PlanetName = \"BloodSucker\"", s);
        Assert.Contains("PlanetHeartCount = \"x 3\"", s);
    }

    [Fact]
    public void APlanetTooDearOpensCantBuySpendsNothingAndCannotBePlayed()
    {
        string s = Run("click MainUIManager.MainToGarage", "click PlanetSlot#2.OnClick", "wait 0.3");
        Assert.True(On("cantBuyPopupObj"));
        Assert.Contains("GemText = \"5\"", s);
        Assert.Contains("PlayLocked = \"LOCKED\"", s);
        Assert.False(On("playButtonActiveObj"));
        Restart();
        Run("click MainUIManager.MainToGarage");
        Assert.Equal(5, (int)Info.myData.gem);
        Assert.False(Info.IsHavePlanet(EPlanet.PLANET_FAST));
        Assert.False(On("playButtonActiveObj"));
    }

    [Fact]
    public void OnlyAnOwnedMoonCanBeSelected()
    {
        var slots = Menu<List<MoonSlot>>("moonSlotList");
        Assert.Equal(15, slots.Select(m => m.mySatelliteType).Distinct().Count());
        Assert.Equal(ESATELLITE.COFFEE, slots[0].mySatelliteType);
        Run("click MainUIManager.MainToGarage", "click MainUIManager.MoonScrollOn", "click MoonSlot#1.OnClick");
        // An unowned moon can't be selected, so the selection stays at END.
        Assert.Equal(ESATELLITE.END, Info.myData.selectSatellite);

        Info.BuyMoon(ESATELLITE.NORMAL);
        Run("click MoonSlot#1.OnClick");
        Restart();
        Assert.Equal(ESATELLITE.NORMAL, Info.myData.selectSatellite);
        Assert.Contains("MoonName = \"Moon\"", Run("click MainUIManager.MainToGarage", "show"));
    }

    [Fact]
    public void ATurretSlotShowsThatTurretFiringAtThePreviewEnemyMovingAsItNeeds()
    {
        var preview = PreviewManager.Instance;
        Run("click MainUIManager.MainToGarage", "click MainUIManager.PreviewScrollOn", "click TurretSlot#2.OnClick");
        Transform enemy = preview.previewEnemy.transform;
        AudioSource.Played.Clear();
        float min = 0, max = 0;
        for (int i = 0; i < 250; i++) { PlayerLoop.Step(0.02f); min = Mathf.Min(min, enemy.localPosition.x); max = Mathf.Max(max, enemy.localPosition.x); }
        Assert.Equal(ETurret.LASER, preview.turretList.Single(t => t.gameObject.activeSelf).myTurretType);
        Assert.True(min < -1.9f && max > 1.9f, "swings side to side for the laser: " + min + ".." + max);
        Assert.Contains("enemy_hit", AudioSource.Played);

        Run("click TurretSlot#3.OnClick", "wait 0.5");
        Assert.Equal(ETurret.DRILL, preview.turretList.Single(t => t.gameObject.activeSelf).myTurretType);
        // For the drill, the enemy stands still at x 0 below the turret.
        Assert.True(enemy.localPosition.x == 0f && enemy.localPosition.y < -0.5f);

        Run("click TurretSlot#3.OnClick");
        Assert.False(On("touchBlockObj"));
        // Tapping the selected slot again restarts the preview with the enemy back at the top.
        Assert.True(enemy.localPosition.y > -0.1f, "tapped again: restarted from the top");
    }

    // A preview enemy without a "Model" child still walks back to its place when stopped.
    [Fact]
    public void AStoppedPreviewEnemyWithoutAModelReturnsToItsPlace()
    {
        EnemyBase enemy = Husk(Vector3.zero);
        enemy.isPreviewEnemy = true;
        // Stopped first, so the move that follows tests the walk back to place.
        enemy.StopPreviewMove();
        enemy.transform.localPosition = new Vector3(1f, 0f, 0f);
        PlayerLoop.Run(1f);
        Assert.Equal(Vector3.zero, enemy.transform.localPosition);
    }

    [Fact]
    public void PlayOpensTheBuffPopupThenSavesAndLoadsTheGameBehindTheOverlay()
    {
        Run("click MainUIManager.MainToGarage", StartGame);
        Assert.True(On("buffcheckPopupObj"));
        // Changed after the popup opens, so the second press is what saves it.
        Info.myData.highScore[0] = 9;
        string s = Run(StartGame, "wait 0.5");
        Assert.Contains("== scene MainUI", s);
        Assert.Contains("LoadingText = \"LOADING...\"", s);
        s = Run("wait 1");
        Assert.Contains("== scene MainGame", s);
        // The loading overlay is gone once the game scene is up.
        Assert.DoesNotContain("LoadingText", s);
        Restart();
        Assert.Equal(9, Info.myData.highScore[0]);
    }

    [Fact]
    public void SoundAndMusicOffAreSavedAndAppliedOnTheNextStart()
    {
        Run("click MainUIManager.SoundOff", "click MainUIManager.MusicOff");
        Restart();
        var music = BGMManager.Instance.GetComponent<AudioSource>();
        Assert.False(music.isPlaying);
        Assert.True(On("soundOn") && On("musicOn"));
        AudioSource.Played.Clear();
        Run("click MainUIManager.MainToGarage", "click PlanetSlot#1.OnClick");
        // With sound off, button clicks play nothing.
        Assert.Empty(AudioSource.Played);

        Run("click MainUIManager.SoundOn", "click MainUIManager.MusicOn", "click PlanetSlot#1.OnClick");
        Assert.True(music.isPlaying);
        Assert.Contains("ui_btn_click01", AudioSource.Played);
        Assert.True(Info.myData.isSoundOn && Info.myData.isMusicOn);
    }

    [Fact]
    public void RateUsOpensOnceThreeGamesHaveStartedAndNeverAgain()
    {
        for (int i = 0; i < 3; i++)
        {
            Assert.False(On("ratePopupObj"));
            Run("click MainUIManager.MainToGarage", StartGame, StartGame, "wait 2", "drag -2 1.85", "click UIManager.GoHome", "wait 1.5");
        }
        // The popup opens after the third started game.
        Assert.True(On("ratePopupObj"));
        Assert.Contains("OpenURL: market://details?id=com.example.turretzplanetz", Run("click MainUIManager.RateUsYes", "wait 0.4"));
        Assert.False(On("ratePopupObj"));
        // Further games after the popup has been answered never bring it back.
        Info.LatePlayCountUp();
        Restart();
        Assert.False(On("ratePopupObj"));
    }

    [Fact]
    public void LinksPrintTheirUrlsAndFacebookClearsItsAchievement()
    {
        string s = Run("click MainUIManager.OpenFaceBook", "click MainUIManager.OpenYoutube", "click MainUIManager.MoreGames", "click MainUIManager.SelfBadge");
        foreach (string url in new[] { "https://www.facebook.com/examplestudio", "https://www.youtube.com/channel/EXAMPLE_CHANNEL_ID",
            "https://play.google.com/store/apps/dev?id=EXAMPLE_DEVELOPER_ID", "market://details?id=com.example.turretz\n" })
            Assert.Contains("OpenURL: " + url, s);
        Assert.True(Info.IsClearAchievement(EAchievement.FACEBOOKLIKE));
        // Clearing the Facebook achievement also grants the NORMAL moon.
        Assert.True(Info.IsHaveMoon(ESATELLITE.NORMAL));
    }

    [Fact]
    public void StorePurchasesAnsweredUnpaidGrantNothingAndSaveNothing()
    {
        string prefs = Environment.GetEnvironmentVariable("PLAYERPREFS_PATH"), saved = File.ReadAllText(prefs);
        Run("click MainUIManager.BuyNOADS", "click MainUIManager.MainToGarage", "click MainUIManager.InAppScrollOn",
            "click MainUIManager.BuyCoffee", "click MainUIManager.Buy10Gem", "click MainUIManager.Buy45Gem", "click MainUIManager.Buy110Gem",
            "click MainUIManager.RequestRestore");
        Assert.True(On("unInappButtonObj") && !On("inappButtonObj"));
        Assert.False(Info.IsHaveMoon(ESATELLITE.COFFEE) || Info.myData.isRemoveADS);
        // An unpaid answer writes nothing to the saved preferences.
        Assert.Equal(saved, File.ReadAllText(prefs));
        Assert.Equal(5, (int)Info.myData.gem);
        Assert.True(On("adsButton") && On("inappCoffee") && !On("inappCoffeeSoldout"));
        Run("click MainUIManager.PlanetScrollOn");
        // Leaving the in-app scroll restores the in-app button.
        Assert.True(!On("unInappButtonObj") && On("inappButtonObj"));
    }

    [Fact]
    public void StorePaidProductsRefreshTheMenu()
    {
        IapManager.AnswerPaid = true;
        try
        {
            // AnswerPaid is static, so the finally block resets it for the tests that follow.
            Run("click MainUIManager.BuyNOADS", "click MainUIManager.MainToGarage", "click MainUIManager.InAppScrollOn", "click MainUIManager.BuyCoffee");
            Assert.True(!On("adsButton") && !On("inappCoffee") && On("inappCoffeeSoldout"));
            Run("click MainUIManager.MoonScrollOn", "click MoonSlot#0.OnClick");
            Assert.Equal(ESATELLITE.COFFEE, Info.myData.selectSatellite);
        }
        finally { IapManager.AnswerPaid = false; }
    }

    [Fact]
    public void LeaderboardOpensAndResetStartsOverWithAFreshPlayerInfo()
    {
        Assert.DoesNotContain("error", Run("click MainUIManager.ShowLeaderBoard"));
        Run("click MainUIManager.CheatGem 50", "click MainUIManager.MainToGarage", "click PlanetSlot#1.OnClick", "click MainUIManager.OpenFaceBook");
        PlayerInfo old = Info;
        Run("click MainUIManager.Reset", "wait 1");
        // Reset replaces the PlayerInfo instance, and the new one has the defaults: 5 gems, the
        // normal planet only and no moons.
        Assert.NotSame(old, Info);
        Assert.Equal(5, (int)Info.myData.gem);
        Assert.Equal(EPlanet.PLANET_NORMAL, Info.myData.selectPlanet);
        Assert.Equal(1, Info.HAVEPLANETCOUNT);
        Assert.Equal(0, Info.HAVEMOONCOUNT);
    }

    [Fact]
    public void CountersClearTheirAchievementOnceGrantItsMoonAndShowThePopup()
    {
        Run("click MainUIManager.MainToGarage", "click MainUIManager.CheatGem 500");
        // Nine bought planets plus the normal one make ten, which clears the planet achievement
        // and grants SLOWAURA.
        for (int i = 1; i <= 9; i++) Run("click PlanetSlot#" + i + ".OnClick");
        Assert.True(Info.IsHaveMoon(ESATELLITE.SLOWAURA));
        Assert.Contains("AchievementText = \"Have 10 Planets\"", Run("show"));

        string s = Run("click PlayerInfo.AchievementGetCoinTotalCountCheck 9999", "click PlayerInfo.AchievementGetCoinTotalCountCheck 1",
            "click PlayerInfo.AchievementGetCoinTotalCountCheck 5", "wait 2.1");
        // 9999 plus 1 reaches the 10000 goal. The 5 after it does not clear the achievement a
        // second time.
        Assert.Single(Regex.Matches(s, ": COLLECTTOTALGOLD"));
        Assert.True(Info.IsHaveMoon(ESATELLITE.JUSTDOUBLE));
        Assert.Contains("AchievementText = \"Total Coin Earned\\n10000/10000\"", s);
    }

    [Fact]
    public void TheGamesGarageButtonReturnsToAMenuOpenedOnTheGarage()
    {
        Run("click MainUIManager.MainToGarage", StartGame, StartGame, "wait 2", "click UIManager.GoMainGarageScene", "wait 1.5");
        Assert.Equal("MainUI", SceneManager.GetActiveScene().name);
        Assert.True(On("garageObj") && !On("mainObj"));
        // The garage flag is back to false once the menu has opened on the garage.
        Assert.False(PublicCanvas.Instance.isGarage);
    }
}
