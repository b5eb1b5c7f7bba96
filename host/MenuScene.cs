// The host doing the engine's part: builds scene 0 "MainUI" (the menu) in code, as the scene/prefab assets are not here.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using B = Build;

public static class MenuScene
{
    // A screen or popup: its object and its CanvasGroup.
    static CanvasGroup Panel(GameObject parent, string name, bool active = true)
    {
        // Each screen gets a CanvasGroup and an Image. Callers reach the object through
        // .gameObject, and the manager gets both the object and the group.
        return B.Ui(parent, name, active, typeof(CanvasGroup), typeof(Image)).GetComponent<CanvasGroup>();
    }

    public static void Build()
    {
        Persistent.Create();
        // The same start as the game scene; since RegisterResources checks before adding, building
        // both scenes in one world registers each path once.
        GamePrefabs.RegisterResources();

        // ---- camera: the garage slides it along the planet row
        var camObj = B.Go("Main Camera", null, typeof(Camera), typeof(CameraGoTarget));
        camObj.tag = "MainCamera";
        camObj.transform.position = new Vector3(0f, 0f, -10f);
        var cam = camObj.GetComponent<Camera>();
        cam.orthographic = true;
        // Size 7 gives a view 14 units tall, closer than the game's 30.
        cam.orthographicSize = 7f;
        var camGo = camObj.GetComponent<CameraGoTarget>();

        // ---- pools the preview turrets fire from
        var pools = B.Go("ObjectPoolManager", null, typeof(ObjectPoolManager));
        // The preview turrets below fire, so the pools must exist before they are shown.
        Arsenal.AddPools(pools);

        // ---- garage planet row: 16 planets in EPlanet order, each holding its (inactive) game planet for its hearts
        var planets = B.Go("Planets");
        // No equip particle is passed, and a null moon makes Planets build its own plain moon for
        // the own-moon planet.
        var planetSrcs = GamePrefabs.Planets(null, null);
        for (int i = 0; i < 16; i++)
        {
            // Planet i sits at x = i × 8 and y = 2.5, so planet 5 is at x 40. The sprite name uses
            // the same two-digit index as the game model.
            var row = B.Sprite(planets, "GaragePlanet", "planet_" + i.ToString("D2"), i * 8f, 2.5f);
            // The game planet copy is parented to its row and switched off, so its scripts get no
            // Awake or Update while the garage reads it.
            UnityEngine.Object.Instantiate(planetSrcs[i], row.transform).SetActive(false);
            // targetList index i is planet i, the order CameraGoTarget moves along.
            camGo.targetList.Add(row.transform);
        }
        var moonPos = B.Go("MoonPosition", camObj, typeof(SpriteRenderer));
        moonPos.GetComponent<SpriteRenderer>().sprite = B.Blank("moon_position");
        // Local z 10 under the camera at z -10 puts the marker at world z 0, and it moves with the
        // camera as it slides.
        moonPos.transform.localPosition = new Vector3(2.2f, 3.5f, 10f);

        // ---- turret preview: 22 game turrets on a swinging mount, firing at a preview enemy above them
        var previewObj = B.Go("PreviewManager", camObj, typeof(PreviewManager));
        // At local (0, -4, 10) the mount sits at world z 0, four units below the view centre. The
        // enemy pivot at 2.4 above it ends up 1.6 below the centre.
        previewObj.transform.localPosition = new Vector3(0f, -4f, 10f);
        var preview = previewObj.GetComponent<PreviewManager>();
        var weapon = B.Child(previewObj, "Weapon");
        preview.weaponTrans = weapon.transform;
        // One instance of each turret from AllTurrets, parented to the weapon; the list keeps
        // AllTurrets' order.
        preview.turretList = Arsenal.AllTurrets().Select(src => UnityEngine.Object.Instantiate(src, weapon.transform).GetComponent<TurretBase>()).ToList();
        var enemyPivot = B.Child(previewObj, "EnemyPivot");
        enemyPivot.transform.localPosition = new Vector3(0f, 2.4f, 0f);
        preview.previewEnemy = PreviewEnemy(enemyPivot);

        // ---- UI
        var canvas = B.Ui(null, "Canvas", false);
        var mainObj = Panel(canvas, "Main");
        B.Text(mainObj.gameObject, "Title", "TURRETZ PLANETZ");
        B.Btn(mainObj.gameObject, "MainToGarage", "GARAGE");
        B.Btn(mainObj.gameObject, "MainToHighScore", "HIGH SCORE");
        B.Btn(mainObj.gameObject, "ShowLeaderBoard", "LEADERBOARD");
        var adsButton = B.Btn(mainObj.gameObject, "BuyNOADS", "REMOVE ADS");
        // The same opposite name-and-label pairs as the game's pause popup.
        var soundOn = B.Btn(mainObj.gameObject, "SoundOn", "SOUND: OFF");
        var soundOff = B.Btn(mainObj.gameObject, "SoundOff", "SOUND: ON");
        var musicOn = B.Btn(mainObj.gameObject, "MusicOn", "MUSIC: OFF");
        var musicOff = B.Btn(mainObj.gameObject, "MusicOff", "MUSIC: ON");
        B.Btn(mainObj.gameObject, "OpenFaceBook", "FACEBOOK");
        B.Btn(mainObj.gameObject, "OpenYoutube", "YOUTUBE");
        B.Btn(mainObj.gameObject, "MoreGames", "MORE GAMES");
        B.Btn(mainObj.gameObject, "SelfBadge", "TURRETZ");
        B.Btn(mainObj.gameObject, "Reset", "RESET DATA");

        var garage = Panel(canvas, "Garage", false);
        var g = garage.gameObject;
        B.Btn(g, "GarageToMain", "BACK");
        var planetInfo = B.Ui(g, "PlanetInfo");
        var planetName = B.Text(planetInfo, "PlanetName");
        var planetHearts = B.Text(planetInfo, "PlanetHeartCount");
        var moonName = B.Text(planetInfo, "MoonName");
        var gemText = B.Text(g, "GemText");
        var playActive = B.Btn(g, "GameStart", "PLAY");
        var playInactive = B.Text(g, "PlayLocked", "LOCKED");
        var planetTab = B.Btn(g, "PlanetScrollOn", "PLANETS");
        // Each tab gets a Black image child, and the manager receives the tab transform and its
        // Black child as separate fields.
        var planetTabBlack = B.Ui(planetTab, "Black", true, typeof(Image));
        var moonTab = B.Btn(g, "MoonScrollOn", "MOONS");
        var moonTabBlack = B.Ui(moonTab, "Black", true, typeof(Image));
        var previewTab = B.Btn(g, "PreviewScrollOn", "TURRETS");
        var previewTabBlack = B.Ui(previewTab, "Black", true, typeof(Image));
        var inappButton = B.Btn(g, "InAppScrollOn", "SHOP");
        var restoreButton = B.Btn(g, "RequestRestore", "RESTORE");
        // The planet scroll is the only garage scroll created without false.
        var planetScroll = Panel(g, "PlanetScroll");
        var planetGrid = B.Ui(planetScroll.gameObject, "PlanetGrid");
        var moonScroll = Panel(g, "MoonScroll", false);
        var moonGrid = B.Ui(moonScroll.gameObject, "MoonGrid");
        var previewScroll = Panel(g, "PreviewTurretScroll", false);
        var turretGrid = B.Ui(previewScroll.gameObject, "TurretGrid");
        var inappScroll = Panel(g, "InAppScroll", false);
        var ia = inappScroll.gameObject;
        // The coffee button and its SOLD OUT text both start shown.
        var coffee = B.Btn(ia, "BuyCoffee", "COFFEE MOON");
        var coffeeSoldout = B.Text(ia, "CoffeeSoldOut", "SOLD OUT").gameObject;
        B.Btn(ia, "Buy10Gem", "10 GEMS");
        B.Btn(ia, "Buy45Gem", "45 GEMS");
        B.Btn(ia, "Buy110Gem", "110 GEMS");
        B.Btn(ia, "InAppScrollOff", "CLOSE");
        var buffPopup = Panel(g, "BuffCheckPopup", false);
        var buffPop = B.Ui(buffPopup.gameObject, "Pop");
        B.Text(buffPop, "BuffText", "START THE GAME?");
        B.Btn(buffPop, "GameStart", "PLAY");
        B.Btn(buffPop, "BuffCheckPopupClose", "CLOSE");
        // CantBuyPopup, like TouchBlock below, is created active, unlike the hidden popups around
        // it.
        var cantBuy = B.Ui(g, "CantBuyPopup", true, typeof(Image));
        B.Text(cantBuy, "CantBuyText", "NOT ENOUGH GEMS");

        var highScore = Panel(canvas, "HighScore", false);
        B.Text(highScore.gameObject, "HighScoreTitle", "HIGH SCORE");
        // Rank1 to Rank5 fill indexes 0 to 4, each starting at "000".
        var ranks = Enumerable.Range(1, 5).Select(i => B.Text(highScore.gameObject, "Rank" + i, "000")).ToArray();
        B.Btn(highScore.gameObject, "HighScoreToMain", "BACK");
        B.Btn(highScore.gameObject, "HighScoreToCredit", "CREDITS");
        var credits = Panel(canvas, "Credits", false);
        B.Text(credits.gameObject, "CreditsText", "TURRETZ PLANETZ\nMADE BY EXAMPLE STUDIO");
        B.Btn(credits.gameObject, "CreditToHighScore", "BACK");

        var rate = Panel(canvas, "RatePopup", false);
        var ratePop = B.Ui(rate.gameObject, "Pop");
        B.Text(ratePop, "RateText", "ENJOYING THE GAME? RATE US!");
        B.Btn(ratePop, "RateUsYes", "YES");
        B.Btn(ratePop, "RateUsPopClose", "LATER");
        var touchBlock = B.Ui(canvas, "TouchBlock", true, typeof(Image));

        // ---- MainUIManager with every reference the scene sets
        var mgrObj = B.Go("MainUIManager", null, typeof(MainUIManager));
        var m = mgrObj.GetComponent<MainUIManager>();
        m.camGoTarget = camGo;
        m.gridTrans = planetGrid.transform;
        m.moonGridTrans = moonGrid.transform;
        m.planetInfoObj = planetInfo;
        // A shorthand that sets a named field on this manager, used for every field not assigned
        // directly above.
        void S(string field, object value) => B.Set(m, field, value);
        S("planetSlotSrc", PlanetSlotPrefab());
        S("moonSlotSrc", MoonSlotPrefab());
        S("moonPositionObj", moonPos);
        S("turretSlot", TurretSlotPrefab());
        S("turretSlotGridTrans", turretGrid.transform);
        S("adsButton", adsButton);
        S("ratePopupObj", rate.gameObject); S("ratePopupCanvas", rate); S("ratePopObj", ratePop);
        S("mainObj", mainObj.gameObject); S("mainCanvas", mainObj);
        S("garageObj", g); S("garageCanvas", garage);
        S("highScoreObj", highScore.gameObject); S("highScoreCanvas", highScore);
        S("creditsObj", credits.gameObject); S("creditsCanvas", credits);
        S("playButtonActiveObj", playActive); S("playButtonInActiveObj", playInactive.gameObject);
        S("planetScrollObj", planetScroll.gameObject); S("planetScrollCanvas", planetScroll);
        S("moonScrollObj", moonScroll.gameObject); S("moonScrollCanvas", moonScroll);
        S("inappScrollObj", ia); S("inappScrollCanvas", inappScroll);
        S("previewTurretScrollObj", previewScroll.gameObject); S("previewTurretScrollCanvas", previewScroll);
        S("inappButtonObj", inappButton); S("unInappButtonObj", restoreButton);
        S("planetscrollBtnTrans", planetTab.transform); S("planetScrollBtnBlackObj", planetTabBlack);
        S("moonScrollBtnTrans", moonTab.transform); S("moonScrollBtnBlackObj", moonTabBlack);
        S("previewScrollBtnTrans", previewTab.transform); S("previewScrollBtnBlackObj", previewTabBlack);
        S("buffcheckPopupPopObj", buffPop); S("buffcheckPopupObj", buffPopup.gameObject); S("buffcheckPopupCanvas", buffPopup);
        S("cantBuyPopupObj", cantBuy);
        S("planetNameText", planetName); S("planetHeartCountText", planetHearts); S("moonNameText", moonName); S("gemText", gemText);
        S("highScoreTexts", ranks);
        // The manager gets the whole planet row root, not the single rows.
        S("planetsObjs", planets);
        S("soundOn", soundOn); S("soundOff", soundOff); S("musicOn", musicOn); S("musicOff", musicOff);
        S("inappCoffee", coffee); S("inappCoffeeSoldout", coffeeSoldout);
        S("touchBlockObj", touchBlock);

        // ---- what the scene has active at start; the managers last, so they see everything awake
        camObj.SetActive(true);
        pools.SetActive(true);
        previewObj.SetActive(true);
        // The preview turrets start active (their Awake runs) and are hidden until a turret slot shows one.
        foreach (var t in preview.turretList) t.gameObject.SetActive(false);
        canvas.SetActive(true);
        mgrObj.SetActive(true);
    }

    // The enemy the preview turrets shoot at: the game's plain enemy, as a preview enemy (never dies), shown with the first turret.
    static EnemyBase PreviewEnemy(GameObject parent)
    {
        // The game's plain enemy prefab is instantiated under the pivot. isPreviewEnemy is set on
        // this instance only, and then it is hidden.
        var e = UnityEngine.Object.Instantiate(Enemies.Normal(), parent.transform).GetComponent<EnemyBase>();
        e.name = "PreviewEnemy";
        e.isPreviewEnemy = true;
        e.gameObject.SetActive(false);
        return e;
    }

    // ---- slot prefabs, with the children and components their scripts use
    static GameObject PlanetSlotPrefab()
    {
        var p = B.Prefab("PlanetSlot", typeof(RectTransform), typeof(PlanetSlot));
        var s = p.GetComponent<PlanetSlot>();
        B.Set(s, "planetImage", B.Image(p, "PlanetImage"));
        B.Set(s, "nameText", B.Text(p, "Name"));
        B.Set(s, "contentText", B.Text(p, "Content"));
        var lockObj = B.Image(p, "Lock").gameObject;
        B.Set(s, "lockObj", lockObj);
        // The price text is a child of the lock, so hiding the lock also hides the price.
        B.Set(s, "priceText", B.Text(lockObj, "Price"));
        B.Set(s, "selectObj", B.Text(p, "Selected", "SELECTED").gameObject);
        return p;
    }

    static GameObject MoonSlotPrefab()
    {
        var p = B.Prefab("MoonSlot", typeof(RectTransform), typeof(MoonSlot));
        var s = p.GetComponent<MoonSlot>();
        B.Set(s, "moonImage", B.Image(p, "MoonImage"));
        B.Set(s, "nameText", B.Text(p, "Name"));
        B.Set(s, "contentText", B.Text(p, "Content"));
        // Unlike the planet slot, the moon slot's lock is a plain LOCKED text with no price.
        B.Set(s, "lockObj", B.Text(p, "Lock", "LOCKED").gameObject);
        B.Set(s, "selectObj", B.Text(p, "Selected", "SELECTED").gameObject);
        return p;
    }

    static GameObject TurretSlotPrefab()
    {
        var p = B.Prefab("TurretSlot", typeof(RectTransform), typeof(TurretSlot));
        var s = p.GetComponent<TurretSlot>();
        B.Set(s, "turretImage", B.Image(p, "TurretImage"));
        B.Set(s, "nameText", B.Text(p, "Name"));
        B.Set(s, "recipeImage", B.Image(p, "RecipeImage"));
        // The turret slot has a recipe image and a RECIPE LOCKED text, and no lock or select
        // object.
        B.Set(s, "recipeLockObj", B.Text(p, "RecipeLock", "RECIPE LOCKED").gameObject);
        return p;
    }
}
