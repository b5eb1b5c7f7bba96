// The host building scene "MainGame" in code (managers, cameras, canvas, shop, portal, pools), because the scene/prefab assets are not here.
using UnityEngine;
using UnityEngine.UI;
using B = Build;

public static class GameScene
{
    /// <summary>
    /// Moves an object to (x, y) on the z = 0 plane, whatever z it had, and returns the same object
    /// so a creation call can be wrapped inline, as the shop goods and spawn points are below.
    /// </summary>
    static GameObject At(GameObject go, float x, float y) { go.transform.position = new Vector3(x, y, 0f); return go; }

    // The tutorial's two buttons, whose OnClick lists the scene wires: next page, and close (marked watched).
    public class TutorialButtons : MonoBehaviour
    {
        /// <summary>
        /// Assigned in Build right after the two page texts are made; Next and Close use them
        /// directly, so both must be set before any click.
        /// </summary>
        public GameObject page01, page02;
        /// <summary>
        /// Calling it more than once leaves the same state: page one hidden, page two shown.
        /// </summary>
        public void Next() { page01.SetActive(false); page02.SetActive(true); }
        /// <summary>
        /// Reaches UIManager through its static Instance, so that manager must already exist in the
        /// scene when OK is clicked; then hides the whole tutorial root, both pages included.
        /// </summary>
        public void Close() { UIManager.Instance.TutoWatch(); gameObject.SetActive(false); }
    }

    /// <summary>
    /// Builds the whole game scene in a fixed order: shared startup, cameras, the canvas and its
    /// HUD and popups, managers, world objects, the prefabs GameManager spawns from, and last the
    /// activation loop. The later steps need the earlier ones: the shop goods load a resource
    /// registered at the start, and GameManager is handed the cameras, wall box and UIManager
    /// pieces built before it.
    /// </summary>
    public static void Build()
    {
        Persistent.Create();
        // RegisterResources is also called by MenuScene.Build. It first checks Resources.Load for
        // each path, so a second call adds nothing twice. It must run before the Resources.Load of
        // the price canvas further down, which would otherwise get null.
        GamePrefabs.RegisterResources();

        // ---- cameras (orthographic; 15 is the play size the spawn ring and walls are laid out for)
        var mainCam = B.Go("Main Camera", null, typeof(Camera));
        // The MainCamera tag makes Camera.main return this camera; the UI camera gets no tag.
        mainCam.tag = "MainCamera";
        var uiCam = B.Go("UI Camera", null, typeof(Camera));
        foreach (var c in new[] { mainCam, uiCam })
        {
            // Both cameras sit at z = -10 facing the z = 0 plane where At and the sprites place
            // things. Both have the same size, so the world and UI views match: size 15 is half
            // the height, a view 30 units tall.
            c.transform.position = new Vector3(0f, 0f, -10f);
            var cam = c.GetComponent<Camera>();
            cam.orthographic = true;
            cam.orthographicSize = 15f;
        }

        // ---- canvas with UIManager
        var canvas = B.Go("Canvas", null, typeof(RectTransform), typeof(UIManager));
        var canvasRect = canvas.GetComponent<RectTransform>();
        // A 1080 by 1920 reference size, a portrait layout.
        canvasRect.sizeDelta = new Vector2(1080f, 1920f);
        var ui = canvas.GetComponent<UIManager>();
        ui.canvasRect = canvasRect;

        var hud = B.Ui(canvas, "MainGameUI", true, typeof(CanvasGroup));
        var touch = B.Image(hud, "TouchScreen");
        // Alpha 0 hides the full-screen touch image, but as a UI Image it still takes pointer
        // input for the ScrollTouch added next.
        touch.color = new Color(1f, 1f, 1f, 0f);
        touch.gameObject.AddComponent<ScrollTouch>();
        ui.touchScreen = touch.GetComponent<ScrollTouch>();
        // The same HUD object fills both fields; the CanvasGroup added to it above serves as the
        // canvas part.
        B.Set(ui, "mainGameObj", hud);
        B.Set(ui, "mainGameCanvas", hud);
        B.Set(ui, "leftTimeText", B.Text(hud, "LeftTimeText", "10:00"));
        B.Set(ui, "waveNumText", B.Text(hud, "WaveNumText", "1"));
        B.Set(ui, "inGameCoinText", B.Text(hud, "CoinText", "0"));
        B.Set(ui, "coinNumTextPos", B.Ui(hud, "CoinNumPos"));
        B.Set(ui, "inGameGemPos", B.Ui(hud, "GemNumPos"));
        var keys = B.Ui(hud, "Keys");
        B.Set(ui, "keyImagesTrans", keys);
        var keyImgs = new GameObject[3];
        var keyBlanks = new GameObject[3];
        // Key i is created with false, like the hidden popups, and KeyBlank i without it, so each
        // of the three slots starts with its blank shown. The two arrays keep the same index
        // order.
        for (int i = 0; i < 3; i++)
        {
            keyImgs[i] = B.Image(keys, "Key" + i, false).gameObject;
            keyBlanks[i] = B.Image(keys, "KeyBlank" + i).gameObject;
        }
        B.Set(ui, "keyImages", keyImgs);
        B.Set(ui, "keyBlankImages", keyBlanks);
        // 12 heart slots: the most a planet can hold is 10 hearts (Cupcake) plus the Heart moon's one
        var hearts = B.Ui(hud, "Hearts");
        var heartObjs = new GameObject[12];
        var heartBlanks = new GameObject[12];
        // Heart i and HeartBlank i share index i; only the full hearts get HeartScalePunch.
        for (int i = 0; i < 12; i++)
        {
            heartObjs[i] = B.Image(hearts, "Heart" + i).gameObject;
            heartObjs[i].AddComponent<HeartScalePunch>();
            heartBlanks[i] = B.Image(hearts, "HeartBlank" + i, false).gameObject;
        }
        B.Set(ui, "heartObjs", heartObjs);
        B.Set(ui, "heartBlankObjs", heartBlanks);
        // A single half-heart image: planet hp counts half hearts, so an odd value such as 7 shows
        // three full hearts and this one half.
        B.Set(ui, "heartHalfObj", B.Image(hearts, "HeartHalf", false).gameObject);
        B.Set(ui, "chooseOneObj", B.Text(hud, "ChooseOneText", "CHOOSE ONE !").gameObject);
        // The same GamePause name is wired on this II button and on the pause popup's RESUME
        // button below.
        B.Btn(hud, "GamePause", "II");

        var tuto = B.Ui(canvas, "Tutorial", true, typeof(TutorialButtons));
        var tb = tuto.GetComponent<TutorialButtons>();
        tb.page01 = B.Text(tuto, "TutoPage01", "Drag The Planet\nTo Equip A Turret").gameObject;
        // The button names match TutorialButtons' Next and Close, which sits on the tutorial root.
        B.Btn(tb.page01, "TutorialButtons.Next", "NEXT");
        // Page two is created with false, so only Next brings it up.
        tb.page02 = B.Text(tuto, "TutoPage02", "Kill The Boss\nAnd Enter The Portal", false).gameObject;
        B.Btn(tb.page02, "TutorialButtons.Close", "OK");
        B.Set(ui, "tutoObj", tuto);
        B.Set(ui, "tutoPage01", tb.page01);
        B.Set(ui, "tutoPage02", tb.page02);

        var pause = B.Ui(canvas, "PausePopup", false);
        B.Text(pause, "PauseText", "PAUSE");
        B.Btn(pause, "GamePause", "RESUME");
        B.Btn(pause, "GoHome", "HOME");
        B.Btn(pause, "TutorialsOn", "HOW TO PLAY");
        B.Set(ui, "pausePopupObj", pause);
        // Each name is paired with the opposite label: SoundOn reads "SOUND: OFF", MusicOn reads
        // "MUSIC: OFF". UIManager receives each button under its name, so keep the pairs together
        // when editing.
        B.Set(ui, "soundOn", B.Btn(pause, "SoundOn", "SOUND: OFF"));
        B.Set(ui, "soundOff", B.Btn(pause, "SoundOff", "SOUND: ON"));
        B.Set(ui, "musicOn", B.Btn(pause, "MusicOn", "MUSIC: OFF"));
        B.Set(ui, "musicOff", B.Btn(pause, "MusicOff", "MUSIC: ON"));

        var popup = B.Ui(canvas, "ChangeTurretPopup", false, typeof(ChangeTurretPopup));
        var ctp = popup.GetComponent<ChangeTurretPopup>();
        B.Text(popup, "ChangeTurretText", "DRAG A TURRET\nTO THE TRASH");
        B.Btn(popup, "CustomizeModeOff", "CLOSE");
        B.Set(ctp, "dragSlotImage", B.Image(popup, "DragSlotImage"));
        B.Set(ctp, "newTurretSlotImage", B.Image(popup, "NewTurretSlotImage"));
        B.Set(ctp, "newTurretNameText", B.Text(popup, "NewTurretNameText"));
        // The popup gets its own explosion effect from Arsenal.Effect, separate from GameManager's
        // explosionParticleSrc further down.
        B.Set(ctp, "exploParticleSrc", Arsenal.Effect("TurretExploParticle", 1f));
        var trash = B.Image(popup, "Trash").gameObject.AddComponent<Animator>();
        trash.updateMode = AnimatorUpdateMode.UnscaledTime;   // plays while time is stopped
        B.Set(ui, "trashAnim", trash);
        B.Set(ui, "changeTurretPopupObj", popup);
        ui.changeTurretPopup = ctp;

        var score = B.Ui(canvas, "Score", false, typeof(CanvasGroup));
        B.Set(ui, "scoreObj", score);
        B.Set(ui, "scoreCanvas", score);
        var waveScores = new Text[5];
        var ranks = new BlinkColorText[5];
        var scores = new BlinkColorText[5];
        string[] rankNames = { "1ST", "2ND", "3RD", "4TH", "5TH" };
        // Five result rows. waveScores[i] and scores[i] are the same Text object, with
        // BlinkColorText added to it, so writing a score and blinking it act on one label.
        for (int i = 0; i < 5; i++)
        {
            ranks[i] = B.Text(score, "RankText" + i, rankNames[i]).gameObject.AddComponent<BlinkColorText>();
            waveScores[i] = B.Text(score, "WaveScoreText" + i, "000");
            scores[i] = waveScores[i].gameObject.AddComponent<BlinkColorText>();
            // The chained assignment disables both blinkers of the row, so no rank or score blinks
            // until something enables it.
            ranks[i].enabled = scores[i].enabled = false;
        }
        B.Set(ui, "waveScoreTexts", waveScores);
        B.Set(ui, "ranksText", ranks);
        B.Set(ui, "scoresText", scores);
        B.Set(ui, "scoreWaveNumText", B.Text(score, "ScoreWaveNumText", "00"));
        B.Set(ui, "getGemCountText", B.Text(score, "GetGemCountText", "00"));
        B.Set(ui, "scoreGemPos", B.Ui(score, "ScoreGemPos"));
        var getBtn = B.Btn(score, "RequestShowRewardADS", "FREE GEMS");
        // The FREE GEMS button starts shown and the GOT IT! text hidden. Each has its own "3"
        // label, set just below.
        var gotBtn = B.Text(score, "GotGemAdsButton", "GOT IT !", false).gameObject;
        B.Btn(score, "GoMainSceneHome", "HOME");
        B.Btn(score, "GoMainGarageScene", "GARAGE");
        B.Set(ui, "scoreGetGemAdsButton", getBtn);
        B.Set(ui, "scoreGotGemAdsButton", gotBtn);
        B.Set(ui, "showADBtnText", B.Text(getBtn, "ShowADGemText", "3"));
        B.Set(ui, "showADBtnText2", B.Text(gotBtn, "GotADGemText", "3"));
        B.Set(ui, "getGemAnimator", B.Image(score, "GetGemAnimation", false).gameObject.AddComponent<Animator>());

        B.Set(ui, "bloodScreenImage", B.Image(canvas, "BloodScreen", false));
        B.Set(ui, "blackScreenImage", B.Image(canvas, "BlackScreen", false));
        B.Set(ui, "messageParentTrans", B.Ui(canvas, "Messages"));
        // The UFO image starts with false, and its RectTransform and message text go straight to
        // public UIManager fields.
        var ufo = B.Image(canvas, "CoffeeUFO", false).gameObject;
        ui.coffeeUFOTrans = ufo.GetComponent<RectTransform>();
        ui.coffeeMessageText = B.Text(ufo, "CoffeeMessageText", "Turretz 2 ....?");
        B.Set(ui, "touchBlockObj", B.Image(canvas, "TouchBlock", false).gameObject);
        // Three message prefabs that UIManager instantiates under the Messages object set just
        // above.
        B.Set(ui, "getTurretAnimSrc", GamePrefabs.TurretMessage());
        B.Set(ui, "recipeMessageSrc", GamePrefabs.RecipeMessage());
        B.Set(ui, "numSrc", GamePrefabs.NumMessage());

        // ---- managers
        var pools = B.Go("ObjectPoolManager", null, typeof(ObjectPoolManager));
        // Pools are added on the pool manager's own object; the spawner is made next, beside it.
        Arsenal.AddPools(pools);
        var spawner = B.Go("EnemySpawnManager", null, typeof(EnemySpawnManager));

        var wallBox = B.Go("WallBox", null, typeof(WallBoxPosition));
        var wb = wallBox.GetComponent<WallBoxPosition>();
        // Every wall is a child of the wall box with the Wall tag and a box collider. The side
        // walls are 1 by 40 and the top and bottom walls 30 by 1, against the 30-unit-tall view
        // above. Only their transforms go to WallBoxPosition.
        Transform Wall(string name, float w, float h)
        {
            var go = B.Go(name, wallBox, typeof(BoxCollider2D));   // off until the charger boss charges
            go.tag = "Wall";
            go.GetComponent<BoxCollider2D>().size = new Vector2(w, h);
            return go.transform;
        }
        wb.rightWallTrans = Wall("RightWall", 1f, 40f);
        wb.leftWallTrans = Wall("LeftWall", 1f, 40f);
        wb.topWallTrans = Wall("TopWall", 30f, 1f);
        wb.bottomWallTrans = Wall("BottomWall", 30f, 1f);

        // RecipeCheck sits on the same object as GameManager.
        var gmGo = B.Go("GameManager", null, typeof(GameManager), typeof(RecipeCheck));
        var gm = gmGo.GetComponent<GameManager>();
        // GameManager gets the main camera twice, as a transform and as a Camera, and the UI
        // camera as a Camera.
        B.Set(gm, "mainCameraTrans", mainCam.transform);
        gm.mainGameCamera = mainCam.GetComponent<Camera>();
        gm.uiCamera = uiCam.GetComponent<Camera>();
        gm.wallBox = wb;

        // ---- world objects of the scene (switched off together at game over)
        var world = B.Go("InGameObjects");
        // Everything built under this root until the prefab section is world content.
        B.Set(gm, "ingameObjects", world);

        var portal = B.Go("NextWave", world, typeof(NextWave), typeof(Animator));
        var nw = portal.GetComponent<NextWave>();
        B.Sprite(portal, "Model", "Model", 0f, 0f);
        nw.col = B.Circle<CircleCollider2D>(portal, 1f);
        // The portal shares GamePrefabs.ItemLayer with the coins and the shop goods, so the same
        // layer rules decide what reaches it.
        portal.layer = GamePrefabs.ItemLayer;
        // Three blanks named after the portal states, under the NextWave fields open, close and
        // exit.
        B.Set(nw, "open", B.Blank("portal_open"));
        B.Set(nw, "close", B.Blank("portal_close"));
        B.Set(nw, "exit", B.Blank("portal_exit"));
        B.Set(gm, "nextWave", nw);

        var shop = B.Go("Shop", world, typeof(ShopObj), typeof(Animator));
        B.Sprite(shop, "Model", "Model", 0f, 0f);
        B.Circle<CircleCollider2D>(shop, 1.2f);
        shop.layer = GamePrefabs.ItemLayer;
        // The shop's key effect comes from Arsenal.Effect, as the popup's explosion did.
        shop.GetComponent<ShopObj>().useKeyEffectSrc = Arsenal.Effect("UseKeyEffect", 1f);
        gm.shopObj = shop;

        // shop goods: prices are the designer's; the Coupon planet's fixed ones are about half
        var canvasSrc = Resources.Load<GameObject>("Prefabs/UI/ItemPriceCanvas");
        // Prices: heart 10, gem 80, key 10, barrier 6, buff 16, special moon 50, ad coin 0. The ad
        // coin is the only one passed false for isShopItem. Only the special moon (0, -1.5) and
        // the ad coin (4, -3) are placed with At here; the others keep the position they were
        // created with.
        B.Set(gm, "shopHeartObj", GamePrefabs.ShopItem<Heart>(world, "ShopHeart", 10, canvasSrc).gameObject);
        B.Set(gm, "shopGemObj", GamePrefabs.ShopItem<Gem>(world, "ShopGem", 80, canvasSrc).gameObject);
        B.Set(gm, "shopKeyObj", GamePrefabs.ShopItem<Key>(world, "ShopKey", 10, canvasSrc).gameObject);
        B.Set(gm, "shopBarrierObj", GamePrefabs.ShopItem<Barrier>(world, "ShopBarrier", 6, canvasSrc).gameObject);
        B.Set(gm, "shopBuffObj", GamePrefabs.ShopItem<Buff>(world, "ShopBuff", 16, canvasSrc).gameObject);
        B.Set(gm, "shopSpecialMoonObj", At(GamePrefabs.ShopItem<SpecialMoon>(world, "ShopSpecialMoon", 50, canvasSrc).gameObject, 0f, -1.5f));
        B.Set(gm, "shopShowADSObj", At(GamePrefabs.ShopItem<ShowADSCoin>(world, "ShopADSCoin", 0, canvasSrc, false).gameObject, 4f, -3f));
        // The seller sits at (0, 7) and starts with false; its message text goes to UIManager, but
        // the seller object goes to GameManager.
        var seller = B.Sprite(world, "ShopSeller", "ShopSeller", 0f, 7f, false);
        ui.shopsellerMessageText = B.Text(seller, "SellerMessageText");   // the seller's speech bubble
        B.Set(gm, "shopSellerObj", seller);
        // Spawn points above the centre: items at y 1.6, turrets at y 4.
        B.Set(gm, "shopItemSpawnTrans", At(B.Child(world, "ShopItemSpawn"), 0f, 1.6f).transform);
        B.Set(gm, "shopTurretSpawnTrans", At(B.Child(world, "ShopTurretSpawn"), 0f, 4f).transform);
        // A ParticleSystem is added to the teleport sprite, and only its transform is handed over.
        B.Set(gm, "shopTeleParticleTrans", B.Sprite(world, "ShopTeleParticle", "ShopTeleParticle", 0f, 0f).AddComponent<ParticleSystem>().transform);

        B.Set(gm, "goGuideObj", B.Sprite(world, "GoGuide", "GoGuide", 0f, 0f, false));
        B.Set(gm, "warningObj", B.Sprite(world, "BossWarning", "BossWarning", 0f, 0f, false));
        B.Set(gm, "firstGuideObj", B.Sprite(world, "FirstGuide", "FirstGuide", 0f, 3.5f));
        var bossGuide = B.Sprite(world, "FirstKillBossGuide", "FirstKillBossGuide", 5f, -8f);
        B.Set(ui, "firstKillBossGuideText", B.Text(bossGuide, "FirstKillBossGuideText"));
        B.Set(gm, "firstKillBossGuideObj", bossGuide);
        var warp = B.Sprite(world, "BossSpawnWarp", "BossSpawnWarp", 0f, 0f);   // its particles play while it is shown
        gm.bossSpawnWarpSpriteRenderer = warp.GetComponent<SpriteRenderer>();
        // The spawn particles are a child of the warp sprite, so moving or hiding the warp carries
        // them along.
        gm.bossSpawnEffectPS = B.Child(warp, "BossSpawnEffect", typeof(ParticleSystem)).GetComponent<ParticleSystem>();

        // ---- prefabs GameManager spawns from
        var equip = Arsenal.Effect("EquipParticle", 1f);
        B.Set(gm, "equipParticleSrc", equip);
        B.Set(gm, "turretRecipeParticleSrc", Arsenal.Effect("RecipeParticle", 1f));
        B.Set(gm, "explosionParticleSrc", Arsenal.Effect("ExplosionParticle", 1f));
        B.Set(gm, "buffSlowAuraSrc", GamePrefabs.SlowAura());
        // Normal and Double both use BarrierPushObj and differ only in name and sprite. The last
        // argument is true for Normal, Slow and Double and false for Freeze and Bomb.
        B.Set(gm, "barrierNoarmalSrc", GamePrefabs.Barrier("BarrierNormal", typeof(BarrierPushObj), true));
        B.Set(gm, "barrierFreezeSrc", GamePrefabs.Barrier("BarrierFreeze", typeof(BarrierFreezeObj), false));
        B.Set(gm, "barrierBombSrc", GamePrefabs.Barrier("BarrierBomb", typeof(BarrierBombObj), false));
        B.Set(gm, "barrierSlowSrc", GamePrefabs.Barrier("BarrierSlow", typeof(BarrierSlowObj), true));
        B.Set(gm, "barrierDoubleSrc", GamePrefabs.Barrier("BarrierDouble", typeof(BarrierPushObj), true));

        // Emp and AllKill are built first because Moons wires them into the EMP and destroyer
        // moons. moons[0], the plain moon, becomes the own-moon planet's satellite.
        var moons = GamePrefabs.Moons(GamePrefabs.Emp(), GamePrefabs.AllKill());
        var planets = GamePrefabs.Planets(equip, moons[0]);
        // The field names come from the index in two digits: i = 3 gives planet_03 and
        // satellite_03, so the arrays must stay in enum order.
        for (int i = 0; i < planets.Length; i++) B.Set(gm, "planet_" + i.ToString("D2"), planets[i]);
        for (int i = 0; i < moons.Length; i++) B.Set(gm, "satellite_" + i.ToString("D2"), moons[i]);
        var turrets = Arsenal.AllTurrets();
        for (int i = 0; i < turrets.Length; i++)
            B.Set(gm, "turret_" + ((ETurret)i).ToString().ToLower().Replace("basic_", "basic"), turrets[i]);

        // ---- switch on what is active in the scene, in the order its Awakes need
        foreach (var go in new[] { mainCam, uiCam, canvas, pools, spawner, wallBox, gmGo, world })
            go.SetActive(true);
    }
}
