/*
 * Runs one play session of a planet-defence game as a single scene-wide controller reached through
 * the static Instance. Awake and Start build the run from PlayerInfo's saved choices: the planet
 * prefab, its satellite, one-shot buffs or an ad reward, and three display turrets that GameStart
 * later destroys. Once play starts, Update counts time toward the wave's goal, warns three seconds
 * ahead and spawns the boss, and WaitBossDie then opens the next-wave portal and the shop
 * entrance. ShopEnter and NextWave each run a timed coroutine that blocks touch, fades to black,
 * clears the wave's turrets, teleports the planet and resumes play, while GameOver tears the
 * session down and hands over to UIManager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

using CodeStage.AntiCheat.ObscuredTypes;

using DG.Tweening;
using UnityEngine.UI;
using System;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    #region SINGLETON
    /// <summary>
    /// Set in Awake with no duplicate check, so the most recently awakened GameManager is the one
    /// every other script reaches.
    /// </summary>
    public static GameManager Instance;
    #endregion

    #region PROPERTIES
    /// <summary>
    /// Set in Awake from the instantiated planet prefab; nearly every method here dereferences it
    /// without a null check.
    /// </summary>
    public PlanetBase planet;

    /// <summary>
    /// Set to 1 by GameStart and raised by one in NextWaveCoroutine; it selects the goal time and
    /// whether the boss is the eye type.
    /// </summary>
    public int WaveNum { get; private set; }

    /// <summary>
    /// Gates Update's timer, so it is false from the boss kill in WaitBossDie until
    /// NextWaveCoroutine restarts the wave.
    /// </summary>
    public bool isGameStart { get; private set; }
    public bool isGameOver { get; private set; }
    public bool isGamePaused { get; private set; }

    public bool isFocusMode { get; private set; }

    /// <summary>
    /// GAMECOIN holds the real coin total, while SHOWCOIN is the value on screen that GemCoroutine
    /// eases toward GAMECOIN.
    /// </summary>
    public ObscuredInt GAMECOIN { get; set; }
    public ObscuredInt SHOWCOIN { get; set; }
    public ObscuredInt GAMEKEY { get; set; }
    #endregion

    #region SERIALIZABLE FILED

    [SerializeField]
    private Transform mainCameraTrans;

    [HeaderAttribute("InGameObject")]
    [SerializeField]
    private NextWave nextWave;

    public ParticleSystem bossSpawnEffectPS;
    public SpriteRenderer bossSpawnWarpSpriteRenderer;

    public Camera mainGameCamera;
    public Camera uiCamera;

    public GameObject shopObj;

    [SerializeField]
    private GameObject goGuideObj;

    [SerializeField]
    private GameObject shopShowADSObj;

    [SerializeField]
    private GameObject shopGemObj;
    [SerializeField]
    private GameObject shopKeyObj;
    [SerializeField]
    private GameObject shopHeartObj;
    [SerializeField]
    private GameObject shopBarrierObj;
    [SerializeField]
    private GameObject shopBuffObj;
    [SerializeField]
    private GameObject shopSellerObj;
    [SerializeField]
    private GameObject shopSpecialMoonObj;

    [SerializeField]
    private Transform shopItemSpawnTrans;
    [SerializeField]
    private Transform shopTurretSpawnTrans;

    [SerializeField]
    private GameObject equipParticleSrc;
    [SerializeField]
    private GameObject turretRecipeParticleSrc;
    [SerializeField]
    private Transform shopTeleParticleTrans;

    /// <summary>
    /// While false, ShopEnterCorou shows the ad offer object in every shop.
    /// </summary>
    public bool watchShopADS;

    /// <summary>
    /// isIncomingShop and isIncomingNextWave are true only while the matching transition coroutine
    /// runs; isNowShop stays true from ShopEnter until NextWave.
    /// </summary>
    public bool isIncomingShop = false;
    public bool isNowShop = false;
    public bool isIncomingNextWave = false;

    public WallBoxPosition wallBox;

    [SerializeField]
    private GameObject ingameObjects;

    public RecipeCheck planetRecipe;

    [SerializeField]
    private GameObject warningObj;


    #endregion

    #region PRIVATE FILED
    // Reset 될 값들
    private float goalTime = 10f;
    /// <summary>
    /// Seconds played in the current wave; Update compares it to goalTime, and NextWaveCoroutine
    /// sets it back to zero.
    /// </summary>
    private float goalTotalTime = 0f;
    /// <summary>
    /// Latches after SpawnBoss so Update stops counting down and spawns only one boss per wave.
    /// </summary>
    private bool isBossSpawn = false;

    /// <summary>
    /// Every turret created through SpawnSpaceGarbageTurret, kept here so shop entry, the next wave
    /// and game over can destroy them in bulk.
    /// </summary>
    private List<GameObject> spawnTurretList = new List<GameObject>();

    /// <summary>
    /// Latches once the warning marker is placed, so the boss position is chosen only once per
    /// wave; NextWave clears it.
    /// </summary>
    private bool isBossWarning = false;

    private EnemyItemDrop itemDrop;

    /// <summary>
    /// Picked when the warning appears and reused by SpawnBoss, so the boss spawns exactly where
    /// the warning was shown.
    /// </summary>
    private Vector3 bossSpawnPos;
    private GameObject bossObj;

    /// <summary>
    /// Every wave number divisible by this spawns a boss with identity rotation instead of one
    /// facing the planet, e.g. waves 5 and 10.
    /// </summary>
    public const int EYEBOSSINTERVAL = 5;

    [HideInInspector]
    public List<GameObject> startTurretList = new List<GameObject>();

    /// <summary>
    /// The purchasable turret shown in the shop; it is destroyed on exit only while it still has no
    /// parent.
    /// </summary>
    private GameObject shopTurretObj;
    /// <summary>
    /// Counts random garbage turrets spawned this wave against limitWaveSpawnWeapon, so at most two
    /// appear per wave; NextWaveCoroutine resets it.
    /// </summary>
    private int spawnWeaponCount = 0;
    private int limitWaveSpawnWeapon = 2;

    public int getThisGameGemCount = 0;

    [HeaderAttribute("Buff")]
    [SerializeField]
    private GameObject buffSlowAuraSrc;

    [HeaderAttribute("Barrier")]
    [SerializeField]
    private GameObject barrierNoarmalSrc;
    [SerializeField]
    private GameObject barrierFreezeSrc;
    [SerializeField]
    private GameObject barrierBombSrc;

    [SerializeField]
    private GameObject barrierSlowSrc;
    [SerializeField]
    private GameObject barrierDoubleSrc;

    [HeaderAttribute("Planets")]
    public GameObject planet_00;
    public GameObject planet_01;
    public GameObject planet_02;
    public GameObject planet_03;
    public GameObject planet_04;
    public GameObject planet_05;
    public GameObject planet_06;
    public GameObject planet_07;
    public GameObject planet_08;
    public GameObject planet_09;
    public GameObject planet_10;
    public GameObject planet_11;
    public GameObject planet_12;
    public GameObject planet_13;
    public GameObject planet_14;
    public GameObject planet_15;

    [HeaderAttribute("Satellite")]
    public GameObject satellite_00;
    public GameObject satellite_01;
    public GameObject satellite_02;
    public GameObject satellite_03;
    public GameObject satellite_04;
    public GameObject satellite_05;
    public GameObject satellite_06;
    public GameObject satellite_07;
    public GameObject satellite_08;
    public GameObject satellite_09;
    public GameObject satellite_10;
    public GameObject satellite_11;
    public GameObject satellite_12;
    public GameObject satellite_13;
    public GameObject satellite_14;

    [HeaderAttribute("TurretObjSrc")]
    public GameObject turret_basicsingle;
    public GameObject turret_basicmulti;
    public GameObject turret_laser;
    public GameObject turret_drill;
    public GameObject turret_smite;
    public GameObject turret_y;
    public GameObject turret_missile;
    public GameObject turret_missile_multi;
    public GameObject turret_push;
    public GameObject turret_splash;
    public GameObject turret_emp;
    public GameObject turret_freezer;
    public GameObject turret_gravity;
    public GameObject turret_rapid;
    public GameObject turret_explosion;
    public GameObject turret_damaging;
    public GameObject turret_venus;
    public GameObject turret_shockwave;
    public GameObject turret_mine;
    public GameObject turret_flamethrower;
    public GameObject turret_podlaser;
    public GameObject turret_ghostwave;

    [HeaderAttribute("ETC Particle")]
    [SerializeField]
    private GameObject explosionParticleSrc;

    [SerializeField]
    private GameObject firstGuideObj;
    [SerializeField]
    private GameObject firstKillBossGuideObj;


    #endregion

    #region UNITY EVENT
    private void Awake()
    {
        // Assigned first so that code running later in this Awake, and any Start elsewhere, can
        // already use Instance.
        Instance = this;

        // The shop stays hidden until WaitBossDie shows it after the boss is killed.
        shopObj.SetActive(false);

        shopTeleParticleTrans.gameObject.SetActive(false);

        // 행성 Load
        GameObject planetObj = GetPlanetSource(PlayerInfo.Instance.myData.selectPlanet);
        // An unmatched planet type yields a null prefab, and then planet stays unassigned.
        if (planetObj != null)
        {
            GameObject instObj = Instantiate(planetObj, Vector3.zero, Quaternion.identity);
            planet = instObj.GetComponent<PlanetBase>();
        }

        // ItemDrop
        if (itemDrop == null)
        {
            // A single dropper object is created once and moved to each drop position, rather than
            // one being made per enemy.
            GameObject itemDropObj = new GameObject("@ Gamemanager_ItemDrop");
            itemDrop = itemDropObj.AddComponent<EnemyItemDrop>();
        }

        // Set Key Text
        UIManager.Instance.SetKeyText(0);

        // bossSpawnWarpSprite(Boss Spawn Effect) off
        bossSpawnWarpSpriteRenderer.gameObject.SetActive(false);

        // Reuses a RecipeCheck already on this object, and adds one only if none is there.
        planetRecipe = this.GetComponent<RecipeCheck>();
        if (planetRecipe == null)
        {
            planetRecipe = this.gameObject.AddComponent<RecipeCheck>();
        }

        firstKillBossGuideObj.SetActive(false);
    }

    /// <summary>
    /// Moves the shared dropper to pos before dropping, so the item appears at that position; calls
    /// never overlap because each one repositions it first.
    /// </summary>
    public void ItemDrop(Vector3 pos, EItem itemType)
    {
        itemDrop.transform.position = pos;
        itemDrop.DropItem(itemType);
    }

    /// <summary>
    /// Hides the portal and every shop item each time the object is enabled; ShopEnterCorou turns
    /// the chosen items back on.
    /// </summary>
    private void OnEnable()
    {
        nextWave.gameObject.SetActive(false);

        isGamePaused = false;

        shopShowADSObj.SetActive(false);
        shopHeartObj.SetActive(false);
        shopKeyObj.SetActive(false);
        shopGemObj.SetActive(false);
        shopBarrierObj.SetActive(false);
        shopBuffObj.SetActive(false);

        shopSellerObj.SetActive(false);
        shopSpecialMoonObj.SetActive(false);

        goGuideObj.SetActive(false);
    }

    void Start()
    {
        // The pre-game close-up zoom; GameStart widens both cameras to 15.
        mainGameCamera.orthographicSize = 7f;
        uiCamera.orthographicSize = 7f;

        // 위성 Load
        GameObject satellObj = GetSatelliteSource(PlayerInfo.Instance.myData.selectSatellite);
        if (satellObj != null)
        {
            // A satellite type with no prefab leaves the planet without a moon.
            planet.MakeMoon(satellObj);
        }

        // 터치 타겟 초기화
        UIManager.Instance.touchScreen.SetTarget(planet.gameObject);


        // Each saved pre-game buff is applied once, then all three flags are cleared and saved, so
        // a buff lasts only this run.
        if (PlayerInfo.Instance.myData.buffBooster)
        {
            planet.BuffAddSpeed(0.5f);
        }

        if (PlayerInfo.Instance.myData.buffScaleUp)
        {
            planet.Buff투사체스케일업(0.5f);
        }

        if (PlayerInfo.Instance.myData.buffSlowAura)
        {
            AddPlanetSlowAura(0.4f);
        }

        PlayerInfo.Instance.myData.buffBooster = false;
        PlayerInfo.Instance.myData.buffScaleUp = false;
        PlayerInfo.Instance.myData.buffSlowAura = false;

        PlayerInfo.Instance.SaveData();

        // adsBuffBarrierIndex is read as an EBuff or an EBarrier depending on which flag is set;
        // the buff flag wins if both are set, and only that flag is cleared.
        if (PlayerInfo.Instance.isADSBuffOn)
        {
            switch ((EBuff)PlayerInfo.Instance.adsBuffBarrierIndex)
            {
                case EBuff.FASTSATELLITE:
                    planet.BuffSatelliteSpeedUp(30f);
                    break;
                case EBuff.SCALEDOWN:
                    planet.BuffScaleDown(0.8f);
                    break;
                case EBuff.SLOWAURA:
                    // If the saved slow-aura buff already created an aura above, this call
                    // strengthens it through BuffSlowAura instead of adding a second one.
                    AddPlanetSlowAura(0.4f);
                    break;
                case EBuff.SUPERFAST:
                    planet.BuffAddSpeed(0.5f);
                    break;
                case EBuff.LARGEOBJECT:
                    planet.Buff투사체스케일업(0.5f);
                    break;
            }

            PlayerInfo.Instance.isADSBuffOn = false;
        }
        else if (PlayerInfo.Instance.isADSBarrierOn)
        {
            EBarrier barrierType = (EBarrier)PlayerInfo.Instance.adsBuffBarrierIndex;
            Instance.AddPlanetBarrier(barrierType);
            PlayerInfo.Instance.isADSBarrierOn = false;
        }

        // The three display turrets sit in a row at y 1.85, two units apart, with garbage mode
        // off; SpawnSpaceGarbageTurret also adds each to spawnTurretList.
        GameObject turret = SpawnSpaceGarbageTurret(ETurret.BASIC_SINGLE, new Vector2(-2.0f, 1.85f), Quaternion.identity, false);
        if (turret)
            startTurretList.Add(turret);

        turret = SpawnSpaceGarbageTurret(ETurret.BASIC_MULTI, new Vector2(0f, 1.85f), Quaternion.identity, false);
        if (turret)
            startTurretList.Add(turret);

        turret = SpawnSpaceGarbageTurret(ETurret.SPLASH, new Vector2(2.0f, 1.85f), Quaternion.identity, false);
        if (turret)
            startTurretList.Add(turret);
    }

    void Update()
    {
        // Nothing is timed before GameStart, after GameOver, or between a boss kill and the next
        // wave.
        if (isGameStart == false) return;

        goalTotalTime += Time.deltaTime;

        // 보스 등장X
        if (isBossSpawn == false)
        {
            // 경고 문구 On
            if (goalTime - goalTotalTime <= 3f && isBossWarning == false)
            {
                isBossWarning = true;
                warningObj.SetActive(true);
                // The marker position is random in x from -5 to 5 and y from -10 to 11.7.
                bossSpawnPos = new Vector3(UnityEngine.Random.Range(-5.0f, 5.0f), UnityEngine.Random.Range(-10.0f, 11.7f), 0f);
                warningObj.transform.position = bossSpawnPos;

            }

            // 보스 등장
            if (goalTime - goalTotalTime <= 0f)
            {
                UIManager.Instance.SetLeftTimeText(0f);
                UIManager.Instance.SetLeftTimeText(0f);

                SpawnBoss();

                nextWave.gameObject.SetActive(true);
                nextWave.transform.position = new Vector3(5f, -10f, 0f);
                // With no turret slots the portal opens at once; otherwise it stays closed until
                // WaitBossDie sees the boss deactivate.
                if (planet.slotCount == 0)
                {
                    nextWave.WavePortalOn();
                }
                else
                {
                    nextWave.WavePortalOff();
                }
            }
            else // 보스 등장전
            {
                // Shows the remaining seconds, e.g. 4.5 when goalTime is 10 and 5.5 seconds have
                // passed.
                UIManager.Instance.SetLeftTimeText(goalTime - goalTotalTime);
            }
        }

    }
    #endregion

    #region Game Logic
    /// <summary>
    /// Toggles by timeScale, so scaled-time logic such as Update's timer and GemCoroutine freezes;
    /// tweens using SetUpdate(true) keep running. Returns the new paused state.
    /// </summary>
    public bool GamePause()
    {
        if (isGamePaused)
        {
            Time.timeScale = 1.0f;
        }
        else
        {
            Time.timeScale = 0;
        }

        isGamePaused = !isGamePaused;
        return isGamePaused;
    }

    public void GameStart()
    {
        // Guards against a second start; isGameStart is later cleared by WaitBossDie and GameOver,
        // but NextWaveCoroutine sets it directly instead of coming back here.
        if (isGameStart) return;

        if (firstGuideObj)
        {
            firstGuideObj.SetActive(false);
        }

        isEnterShop = false;

        isGameStart = true;
        WaveNum = 1;

        // Both the real and the displayed coin totals start each run at zero.
        SHOWCOIN = GAMECOIN = 0;

        UIManager.Instance.SetWaveNumText(WaveNum);

        EnemySpawnManager.Instance.SpawnStart();
        planet.RotateStart();
        planet.FireStart();

        // Camera check
        var ped = UIManager.Instance.touchScreen.eventDataTemp; // 마지막 터치 정보를 자동 저장해놓음.
        // After the 0.2 s zoom to 15, the saved touch is pressed again, so a drag that was in
        // progress resumes at the new zoom; the release on the line after the tween ends it at
        // once.
        mainGameCamera.DOOrthoSize(15f, 0.2f).OnComplete(() =>
        {
            UIManager.Instance.touchScreen.OnPointerDown(ped); // 저장해둔 터치 정보를 실행함
        });
        uiCamera.DOOrthoSize(15f, 0.2f);
        UIManager.Instance.touchScreen.OnPointerUp(ped);
        // === Camera Check

        // Start Turret Destroy
        for (int i = 0; i < startTurretList.Count; i++)
        {
            RemoveSpawnTurretList(startTurretList[i]);

            ExplosionParticle(startTurretList[i].transform.position, Quaternion.identity, 1.0f);
            Destroy(startTurretList[i]);
        }
    }

    public void GameOver()
    {
        // Later calls do nothing, so the score report and teardown run once per session.
        if (isGameOver) return;
        isGameStart = false;
        isGameOver = true;

        SocialPlatformManager.Instance.ScoreReport();

        // Stops the boss-kill watcher so the portal and shop cannot open during teardown; the
        // string form works because SpawnBoss starts it by name.
        StopCoroutine("WaitBossDie");
        StartCoroutine(GameOverCoroutine());
    }

    IEnumerator GameOverCoroutine()
    {
        // The 2.7 s delay runs in scaled time, before pooled objects and in-game objects are
        // disabled.
        yield return new WaitForSeconds(2.7f);

        ObjectPoolManager.Instance.AllDisable();
        ingameObjects.gameObject.SetActive(false);

        EnemySpawnManager.Instance.SpawnStop();
        if (bossObj != null && bossObj.activeSelf)
        {
            EnemyBase bossComp = bossObj.GetComponent<EnemyBase>();
            // An active boss is killed through EnemyBase.Die rather than just disabled.
            bossComp.Die();
        }

        // Entries can already be null if a turret was destroyed elsewhere, hence the check.
        for (int i = 0; i < spawnTurretList.Count; i++)
        {
            if (spawnTurretList[i] != null)
            {
                ExplosionParticle(spawnTurretList[i].transform.position, Quaternion.identity, 1.0f);
                Destroy(spawnTurretList[i]);
            }
        }
        spawnTurretList.Clear();

        // A further 0.7 s passes after the turret explosions before the game-over UI appears.
        yield return new WaitForSeconds(0.7f);
        UIManager.Instance.GameOver();

    }

    /// <summary>
    /// Plays the spawn sound, hides the warning, asks EnemySpawnManager to fill bossObj, then
    /// places it at bossSpawnPos.
    /// </summary>
    private void SpawnBoss()
    {
        AudioManager.Instance.PlaySFX("planetz_boss_spawn");
        isBossSpawn = true;
        warningObj.SetActive(false);

        // spawn boss
        EnemySpawnManager.Instance.SpawnEnemyBoss(ref bossObj);

        if (bossObj != null)
        {
            bossObj.transform.position = bossSpawnPos;

            // Normal bosses point their up axis at the planet; e.g. wave 3 gives 3 % 5 = 3, so the
            // boss faces the planet, while wave 5 gives 0 and spawns unrotated.
            if (WaveNum % EYEBOSSINTERVAL != 0)
            {
                var dir = planet.transform.position - bossSpawnPos;
                bossObj.transform.up = dir;
            }
            else if (WaveNum % EYEBOSSINTERVAL == 0)
            {
                bossObj.transform.rotation = Quaternion.identity;
            }

            bossSpawnWarpSpriteRenderer.gameObject.SetActive(true);
            bossSpawnWarpSpriteRenderer.transform.position = bossSpawnPos;
            // The warp sprite starts fully transparent and fades to opaque white over 0.2 s;
            // BossSpawnWarpOff hides it again.
            bossSpawnWarpSpriteRenderer.color = new Color(1f, 1f, 1f, 0f);
            bossSpawnWarpSpriteRenderer.DOColor(Color.white, 0.2f);
        }

        // Matches Update: with zero slots the portal is already open, so no watcher is started.
        if (planet.slotCount != 0)
        {
            StartCoroutine("WaitBossDie");
        }
    }



    public void BossSpawnWarpOff()
    {
        bossSpawnWarpSpriteRenderer.gameObject.SetActive(false);
    }

    /// <summary>
    /// Started by name in SpawnBoss so GameOver and NextWave can stop it by name; it does nothing
    /// if no boss object was returned.
    /// </summary>
    IEnumerator WaitBossDie()
    {

        if (bossObj != null)
        {
            // Waits until the boss object is deactivated. IsBossAlive() treats a null reference as
            // still alive.
            yield return new WaitUntil(() => !IsBossAlive());

            // The first-kill guide appears only on wave 1; NextWave and ShopEnter hide it again.
            if (WaveNum <= 1)
            {
                firstKillBossGuideObj.SetActive(true);
                UIManager.Instance.FirstKillBossMessage("Enter Portal\nTo Next Wave", 0.8f);
            }

            goGuideObj.SetActive(true);
            planet.isTriggerStay = false;

            Debug.Log("on");
            nextWave.WavePortalOn();

            // After the boss dies the shop entrance appears at (-5, -10), left of the portal
            // placed at (5, -10).
            shopObj.transform.position = new Vector3(-5f, -10f, 0f);
            shopObj.SetActive(true);

            // Stops Update's timer and planet firing until NextWaveCoroutine restarts them.
            isGameStart = false;

            planet.FireStop();
        }
    }

    /// <summary>
    /// Reports the boss alive while its object is active.
    /// </summary>
    bool IsBossAlive()
    {
        if (bossObj != null)
            return bossObj.activeSelf;
        else return true;
    }

    /// <summary>
    /// The result comes from planetRecipe.IsRecipeSuccess; a true result is also logged.
    /// </summary>
    public bool IsRecipeHave(ETurret turretType)
    {
        if (planetRecipe.IsRecipeSuccess(turretType))
        {
            Debug.Log(turretType + " is True");
        }

        return planetRecipe.IsRecipeSuccess(turretType);
    }

    public void RecipeChecking()
    {
        planetRecipe.Check();
    }

    /// <summary>
    /// Freezes the planet, makes it invincible and stops enemy spawning before the transition
    /// coroutine starts, then flags the transition as under way.
    /// </summary>
    public void NextWave()
    {
        if (firstKillBossGuideObj.activeSelf)
        {
            firstKillBossGuideObj.SetActive(false);
        }

        isBossWarning = false;
        EnemySpawnManager.Instance.SpawnStop();

        goGuideObj.SetActive(false);

        planet.RotateStop();
        planet.FireStop();
        planet.isInvincible = true;
        planet.isTriggerStay = false;

        isNowShop = false;

        StopCoroutine("WaitBossDie");
        StartCoroutine(NextWaveCoroutine());

        isIncomingNextWave = true;
    }

    /// <summary>
    /// Waits one frame, then blocks touch and releases any held pointer so no drag carries across
    /// the wave change.
    /// </summary>
    IEnumerator NextWaveCoroutine()
    {
        yield return null;
        UIManager.Instance.TouchBlockOn();
        if (UIManager.Instance.touchScreen.eventDataTemp != null)
        {
            UIManager.Instance.touchScreen.OnPointerUp(UIManager.Instance.touchScreen.eventDataTemp);
        }

        // The planet slides into the portal in 0.2 s, then shrinks to nothing with an overshoot.
        planet.transform.DOMove(nextWave.transform.position, 0.2f).OnComplete(() =>
        {
            planet.transform.DOScale(0f, .5f).SetEase(Ease.OutBack);
        });

        // The timing is 1.1 s, then black screen, then 0.6 s; all cleanup happens while the screen
        // is black.
        yield return new WaitForSeconds(1.1f);
        UIManager.Instance.BlackScreenOn();

        yield return new WaitForSeconds(0.6f);

        ShopExit();

        nextWave.gameObject.SetActive(false);

        for (int i = 0; i < spawnTurretList.Count; i++)
        {
            if (spawnTurretList[i] != null)
            {
                Destroy(spawnTurretList[i]);
            }
        }
        spawnTurretList.Clear();
        // WaveNum is raised before SetWaveGoalTime, so the new wave gets its own goal.
        WaveNum += 1;

        UIManager.Instance.SetWaveNumText(WaveNum);
        SetWaveGoalTime();


        ObjectPoolManager.Instance.AllDisable();

        // Same check as ShopExit, which was just called; by then the reference may already be
        // pending destruction.
        if (shopTurretObj != null && shopTurretObj.transform.parent == null)
            Destroy(shopTurretObj);

        shopShowADSObj.SetActive(false);
        shopHeartObj.SetActive(false);
        shopKeyObj.SetActive(false);
        shopGemObj.SetActive(false);
        shopBuffObj.SetActive(false);
        shopBarrierObj.SetActive(false);
        shopShowADSObj.SetActive(false);
        shopSellerObj.SetActive(false);
        shopSpecialMoonObj.SetActive(false);

        shopObj.SetActive(false);

        UIManager.Instance.BlackScreenOff();


        // Teleport
        shopTeleParticleTrans.gameObject.SetActive(true);
        shopTeleParticleTrans.localScale = Vector3.zero;
        shopTeleParticleTrans.DOScale(1f, 0.3f).SetDelay(0.5f);

        shopTeleParticleTrans.position = Vector3.zero;
        planet.transform.position = Vector3.zero;
        planet.transform.localScale = Vector3.zero;

        // Moons are hidden too and are placed again by PlanetMoonReposition when the planet
        // finishes growing.
        foreach (var moonTrans in planet.myMoonTrans)
        {
            moonTrans.localScale = Vector3.zero;
        }

        planet.transform.DOScale(planet.buffScale, 0.4f).SetDelay(1f)
            .OnComplete(() =>
            {
                PlanetMoonReposition();
            });
        shopTeleParticleTrans.DOScale(0f, 0.3f).SetDelay(2f)
            .OnComplete(() =>
            {
                shopTeleParticleTrans.gameObject.SetActive(false);
            });

        // Two frames pass before the turret positions are reset on the planet.
        yield return null;
        yield return null;

        planet.TurretPositionReset();

        UIManager.Instance.TouchBlockOff();

        // Two seconds after touch is released, the wave actually restarts.
        yield return new WaitForSeconds(2f);

        // Restarting the timer, the garbage turret count and the boss latch here makes Update
        // begin the new wave's countdown.
        goalTotalTime = 0f;
        spawnWeaponCount = 0;
        isBossSpawn = false;
        isGameStart = true;

        planet.RotateStart();
        planet.FireStart();

        EnemySpawnManager.Instance.SpawnStart();
        // The wave-goal achievement checks run once the new wave has started.
        PlayerInfo.Instance.AchievementWaveGoalCheck();
        PlayerInfo.Instance.AchievementNeverHitWaveGoalCheck();
        PlayerInfo.Instance.AchievementPlanetWaveGoalCheck();
        PlayerInfo.Instance.AchievementNeverEnterShopWaveGoalCheck();
        PlayerInfo.Instance.AchievementNoHaveTurretWaveGoalCheck();

        // Invincibility set in NextWave lasts until here.
        planet.isInvincible = false;

        isIncomingNextWave = false;
    }

    /// <summary>
    /// Maps the wave number to its length in seconds before the boss appears.
    /// </summary>
    private void SetWaveGoalTime()
    {
        if (WaveNum <= 1)
        {
            goalTime = 10f;   // 첫 웨이브는 10초
        }
        else if (WaveNum <= 2)
        {
            goalTime = 15f;
        }
        else if (WaveNum <= 3)
        {
            goalTime = 20f;
        }
        else if (WaveNum <= 4)
        {
            goalTime = 24f;
        }
        else if (WaveNum <= 5)
        {
            goalTime = 28f;
        }
        else if (WaveNum <= 6)
            goalTime = 32f;
        else
        {
            // From wave 7 the goal grows by 5 s per wave: wave 7 is 30 + 5 = 35, wave 10 is 50,
            // and wave 12 and later reach the 60 s cap.
            goalTime = Mathf.Min(30f + (WaveNum - 6) * 5f, 60f);
        }
    }

    /// <summary>
    /// Zooms both cameras to size 4 on the planet, with the game camera 0.41 lower; SetUpdate(true)
    /// lets the tweens run while timeScale is 0.
    /// </summary>
    public void CameraFocusPlanet()
    {
        isFocusMode = true;
        Vector3 pos = planet.transform.position;
        pos.z = -10f;
        // Z is set to -10 so the camera keeps its depth in front of the 2D scene.
        mainGameCamera.transform.DOMove(pos + new Vector3(0f, -0.41f), 0.4f).SetUpdate(true);
        mainGameCamera.DOOrthoSize(4f, 0.4f).SetUpdate(true);
        uiCamera.transform.DOMove(pos, 0.4f).SetUpdate(true);
        uiCamera.DOOrthoSize(4, .4f).SetUpdate(true);

        planet.CustomizeModeOn();
    }

    /// <summary>
    /// isFocusMode stays true until the UI camera tween completes, so it reads as focused during
    /// the 0.4 s zoom-out.
    /// </summary>
    public void CameraFocusReset()
    {
        Vector3 pos = Vector3.zero;
        pos.z = -10f;
        mainGameCamera.transform.DOMove(pos, 0.4f).SetUpdate(true) ;
        mainGameCamera.DOOrthoSize(15f, 0.4f).SetUpdate(true);
        uiCamera.transform.DOMove(pos, 0.4f).SetUpdate(true);
        uiCamera.DOOrthoSize(15, .4f).SetUpdate(true).OnComplete(() =>
        {
            isFocusMode = false;
        });

        planet.CustomizeModeOff();
    }
    // 돈 획득
    public void AddCoin(int count)
    {
        // Only GAMECOIN changes at once; GemCoroutine then moves the displayed SHOWCOIN toward it.
        GAMECOIN += count;
        PlayerInfo.Instance.AchievementInGameGetCoinCheck();
        // Restarting by name means a burst of pickups animates from the currently shown value, not
        // from a stale start.
        StopCoroutine("GemCoroutine");
        StartCoroutine("GemCoroutine");

        UIManager.Instance.AddCoin(count);
    }

    /// <summary>
    /// Eases SHOWCOIN from its value at start to GAMECOIN over 0.2 s of scaled time, updating the
    /// UI each frame.
    /// </summary>
    IEnumerator GemCoroutine()
    {
        int startCoin = SHOWCOIN;
        float totalTime = 0f;
        float duration = 0.2f;

        while(true)
        {
            totalTime += Time.deltaTime;
            float ratio = totalTime / duration;
            // The int cast truncates: from 10 toward 15, a ratio of 0.5 shows 12; ratio goes past
            // 1 on the last frame, and Lerp clamps it to land exactly on GAMECOIN.
            SHOWCOIN = (int)Mathf.Lerp(startCoin, GAMECOIN, ratio);
            UIManager.Instance.SetCoinText(SHOWCOIN);
            if (ratio >= 1f)
                break;

            yield return null;
        }
    }

    // 키 획득
    public void AddKey(int count)
    {
        // Unlike coins, keys update their text at once with no animation.
        GAMEKEY += count;
        UIManager.Instance.SetKeyText(GAMEKEY);
    }

    public void ShopOpen()
    {
        shopObj.SetActive(true);
    }

    /// <summary>
    /// Reset by GameStart and set when the shop is entered, so it records whether the shop was used
    /// this run.
    /// </summary>
    public ObscuredBool isEnterShop = false;
    /// <summary>
    /// Blocks touch, closes the portal, starts the timed shop transition and marks the shop as both
    /// incoming and current.
    /// </summary>
    public void ShopEnter()
    {
        UIManager.Instance.TouchBlockOn();
        isEnterShop = true;
        StartCoroutine(ShopEnterCorou());
        nextWave.WavePortalOff();
        UIManager.Instance.shopsellerMessageText.text = string.Empty;

        if (firstKillBossGuideObj.activeSelf)
        {
            firstKillBossGuideObj.SetActive(false);
        }

        goGuideObj.SetActive(false);

        isIncomingShop = true;
        isNowShop = true;
    }

    /// <summary>
    /// Timing mirrors the next-wave transition: 1.4 s, black screen, 0.6 s, then the shop is built
    /// while the screen is black.
    /// </summary>
    IEnumerator ShopEnterCorou()
    {
        yield return new WaitForSeconds(1.4f);
        UIManager.Instance.BlackScreenOn();

        yield return new WaitForSeconds(0.6f);

        // Turrets from the finished wave are destroyed before the shop is set up.
        for (int i = 0; i < spawnTurretList.Count; i++)
        {
            if (spawnTurretList[i] != null)
            {
                Destroy(spawnTurretList[i]);
            }
        }
        spawnTurretList.Clear();

        planet.FireStop();
        planet.RotateStop();

        // The portal becomes an exit at (-6, -5), growing in X and then Y after 2 s so it appears
        // as the teleport effect ends.
        nextWave.gameObject.SetActive(true);
        nextWave.transform.position = new Vector3(-6f, -5f, 0f);
        nextWave.transform.localScale = Vector3.zero;
        nextWave.transform.DOScaleX(1f, .2f).SetDelay(2f).OnComplete(() =>
        {
            nextWave.transform.DOScaleY(1f, .2f);
        });
        nextWave.ExitPortalOn();

        // Teleport
        Vector3 pos = new Vector3(0, -5, 0);
        planet.transform.position = pos;
        planet.transform.localScale = Vector3.zero;

        foreach (var moonTrans in planet.myMoonTrans)
        {
            moonTrans.localScale = Vector3.zero;
        }

        shopTeleParticleTrans.gameObject.SetActive(true);
        shopTeleParticleTrans.localScale = Vector3.zero;
        shopTeleParticleTrans.DOScale(1f, 0.3f).SetDelay(0.5f);
        shopTeleParticleTrans.position = pos;


        planet.transform.DOScale(planet.buffScale, 0.4f).SetDelay(1f).SetEase(Ease.OutBack)
            .OnComplete(() =>
            {
                PlanetMoonReposition();
            });

        
        // Hides the shop entrance object; the shop contents below are set up separately.
        ShopClose();

        shopTeleParticleTrans.DOScale(0f, 0.3f).SetDelay(2f)
            .OnComplete(() =>
            {
                shopTeleParticleTrans.gameObject.SetActive(false);
            });

        // Integer Range excludes 22, so values 0 to 21 are cast to ETurret; a value with no source
        // leaves the shop without a turret.
        ETurret randTurret = (ETurret)UnityEngine.Random.Range(0, 22);
        GameObject turretSrc = GetTurretSource(randTurret);


        if (turretSrc != null)
        {
            shopTurretObj = Instantiate(turretSrc, shopTurretSpawnTrans.position, Quaternion.identity);
            if (shopTurretObj != null)
            {
                // The shop turret is shown at three times size with garbage mode off and a price
                // of 15, with its price canvas scaled back down.
                shopTurretObj.transform.localScale = Vector3.one * 3f;
                TurretBase turretBase = shopTurretObj.GetComponent<TurretBase>();
                turretBase.SpaceGarbageModeOff();

                Item item = shopTurretObj.AddComponent<Item>();
                item.itemPrice = 15;
                item.SetShopItem();
                item.shopCanvasObj.transform.localScale = Vector3.one * 0.33f;
                item.shopCanvasObj.transform.localPosition = new Vector3(0f, .29f, 0f);
            }
        }

        GameObject[] itemObjs = new GameObject[2];
        // The ten cases cover every pair of the five items, heart, gem, key, buff and barrier, so
        // each pair has a one in ten chance.
        int randItem = UnityEngine.Random.Range(0, 10);
        switch (randItem)
        {
            case 0:
                itemObjs[0] = shopHeartObj;
                itemObjs[1] = shopGemObj;
                break;
            case 1:
                itemObjs[0] = shopHeartObj;
                itemObjs[1] = shopBarrierObj;
                break;
            case 2:
                itemObjs[0] = shopHeartObj;
                itemObjs[1] = shopKeyObj;
                break;
            case 3:
                itemObjs[0] = shopHeartObj;
                itemObjs[1] = shopBuffObj;
                break;
            case 4:
                itemObjs[0] = shopGemObj;
                itemObjs[1] = shopKeyObj;
                break;
            case 5:
                itemObjs[0] = shopGemObj;
                itemObjs[1] = shopBuffObj;
                break;
            case 6:
                itemObjs[0] = shopGemObj;
                itemObjs[1] = shopBarrierObj;
                break;
            case 7:
                itemObjs[0] = shopKeyObj;
                itemObjs[1] = shopBuffObj;
                break;
            case 8:
                itemObjs[0] = shopKeyObj;
                itemObjs[1] = shopBarrierObj;
                break;
            case 9:
                itemObjs[0] = shopBuffObj;
                itemObjs[1] = shopBarrierObj;
                break;
        }

        // All five items are hidden before the chosen pair is shown, clearing what the last shop
        // displayed.
        shopHeartObj.SetActive(false);
        shopGemObj.SetActive(false);
        shopKeyObj.SetActive(false);
        shopBuffObj.SetActive(false);
        shopBarrierObj.SetActive(false);


        // With the merchant planet, all five item prices are overridden here, whichever pair is
        // shown.
        if (PlayerInfo.Instance.myData.selectPlanet == EPlanet.PLANET_MERCHANT)
        {
            Item itemTemp = shopHeartObj.GetComponent<Item>();
            if (itemTemp)
            {
                itemTemp.SetPrice(5);
            }
            itemTemp = shopGemObj.GetComponent<Item>();
            if (itemTemp)
            {
                itemTemp.SetPrice(40);
            }
            itemTemp = shopKeyObj.GetComponent<Item>();
            if (itemTemp)
            {
                itemTemp.SetPrice(5);
            }
            itemTemp = shopBuffObj.GetComponent<Item>();
            if (itemTemp)
            {
                itemTemp.SetPrice(8);
            }
            itemTemp = shopBarrierObj.GetComponent<Item>();
            if (itemTemp)
            {
                itemTemp.SetPrice(3);
            }
        }

        itemObjs[0].gameObject.SetActive(true);
        itemObjs[1].gameObject.SetActive(true);

        if (!watchShopADS)
        {
            shopShowADSObj.SetActive(true);
        }
            
        // A coin flip decides which item of the pair stands on the right (x 4) and which on the
        // left (x -4).
        var randDirectionNum = UnityEngine.Random.value;
        if (randDirectionNum <= 0.5f)
        {
            itemObjs[0].transform.position = new Vector3(4f, 1.6f, 0f);
            itemObjs[1].transform.position = new Vector3(-4f, 1.6f, 0f);
        }
        else
        {
            itemObjs[1].transform.position = new Vector3(4f, 1.6f, 0f);
            itemObjs[0].transform.position = new Vector3(-4f, 1.6f, 0f);
        }

        shopSellerObj.SetActive(true);
        // The special moon is offered until the SHOPBUYMOON achievement is cleared.
        if (PlayerInfo.Instance.IsClearAchievement(EAchievement.SHOPBUYMOON))
        {
            shopSpecialMoonObj.SetActive(false);
        }
        else
        {
            shopSpecialMoonObj.SetActive(true);
        }

        UIManager.Instance.BlackScreenOff();

        yield return null;
        yield return null;

        planet.TurretPositionReset();

        // Touch stays blocked until two seconds after the black screen lifts.
        yield return new WaitForSeconds(2f);
        UIManager.Instance.TouchBlockOff();

        if (PlayerInfo.Instance.myData.selectSatellite == ESATELLITE.LUCKYJACKPOTSHOP)
        {
            // A float in 0 to 100 at or below 1 gives about a one percent chance per visit of 20
            // coins dropping where the dropper was last placed.
            if (UnityEngine.Random.Range(0, 100f) <= 1f)
            {
                for (int i = 0; i < 20; i++)
                    itemDrop.DropItem(EItem.COIN);
            }
        }

        UIManager.Instance.SetSellerMessage("Good Choice !", 0.8f);

        // Only isIncomingShop is cleared here; isNowShop stays true until NextWave.
        isIncomingShop = false;
    }
    private void PlanetMoonReposition()
    {
        planet.MoonPositionReset();
        planet.SubMoonPositionReset();
    }

    public void ShopClose()
    {
        shopObj.SetActive(false);
    }

    /// <summary>
    /// A shop turret with a parent is kept; one still without a parent is destroyed.
    /// </summary>
    public void ShopExit()
    {

        if (shopTurretObj != null && shopTurretObj.transform.parent == null)
            Destroy(shopTurretObj);
    }

    /// <summary>
    /// Ignores duplicates, so each turret appears once in the bulk destroy loops.
    /// </summary>
    public void AddTurret(GameObject newObj)
    {
        if (spawnTurretList.Contains(newObj) == false)
        {
            spawnTurretList.Add(newObj);
        }
    }

    public void RemoveSpawnTurretList(GameObject newObj)
    {
        if (spawnTurretList.Contains(newObj) == true)
        {
            spawnTurretList.Remove(newObj);
        }
    }

    /// <summary>
    /// Spawns a random garbage turret at pos only while this wave's count is under the limit; if
    /// over it, spawnObj is left as it was.
    /// </summary>
    public void SpawnSpaceGarbageTurret(Vector3 pos, Quaternion rot, ref GameObject spawnObj)
    {
        if (spawnWeaponCount >= limitWaveSpawnWeapon)
            return;
        spawnWeaponCount += 1;

        // The range includes -1; any value with no turret source makes the overload return null
        // while the count and the equip particle are still spent.
        ETurret randTurret = (ETurret)UnityEngine.Random.Range(-1, 22);

        spawnObj = SpawnSpaceGarbageTurret(randTurret, pos, rot);
    }

    /// <summary>
    /// Every turret made this way is scaled to 2 and added to spawnTurretList; with isGarbageMode
    /// false it is created without garbage mode, as in Start.
    /// </summary>
    public GameObject SpawnSpaceGarbageTurret(ETurret turretType, Vector3 pos, Quaternion rot, bool isGarbageMode = true)
    {
        GameObject spawnObj = null;
        GameObject turretSrc = GetTurretSource(turretType);

        if (turretSrc != null)
        {
            spawnObj = Instantiate(turretSrc, pos, rot);
        }

        if (spawnObj != null)
        {
            spawnObj.transform.localScale = Vector3.one * 2f;
            TurretBase turretBase = spawnObj.GetComponent<TurretBase>();
            if(isGarbageMode)
                turretBase.SpaceGarbageModeOn(false);
            AddTurret(spawnObj);
        }

        // The equip particle plays at pos even if no turret was created.
        EquipPaticle(pos);

        return spawnObj;
    }

    public void ShakeHitCamera()
    {
        if (mainCameraTrans)
        {
            // The short shake (0.3 s, strength 1, with fade-out) is followed by a rotation reset,
            // so repeated shakes do not leave the camera tilted.
            mainCameraTrans.DOShakeRotation(.3f, 1f, 100, 90, true).OnComplete(() =>
            {
                mainCameraTrans.rotation = Quaternion.identity;
            });
        }
    }

    public void ShakeCamera()
    {
        if (mainCameraTrans)
        {
            // Longer and stronger than ShakeHitCamera (1.6 s, strength 1.5, no fade-out), with the
            // same reset to identity rotation when done.
            mainCameraTrans.DOShakeRotation(1.6f, 1.5f, 100, 90, false).OnComplete(() =>
            {
                mainCameraTrans.rotation = Quaternion.identity;
            });
        }
    }

    public void EquipPaticle(Vector3 pos)
    {
        // Each particle gets a random spin around Z and three times its prefab scale.
        GameObject instObj = Instantiate(equipParticleSrc,
            pos,
            Quaternion.Euler(0f, 0f, UnityEngine.Random.Range(0f, 360f)));
        instObj.transform.localScale = Vector3.one * 3f;
    }

    public void RecipeActiveParticle(Vector3 pos)
    {
        GameObject instObj = Instantiate(turretRecipeParticleSrc,
            pos,
            Quaternion.Euler(0f, 0f, UnityEngine.Random.Range(0f, 360f)));
        instObj.transform.localScale = Vector3.one * 3f;
    }

    /// <summary>
    /// Instantiates the barrier prefab for the type and hands it to the planet; a type with no case
    /// adds nothing.
    /// </summary>
    public void AddPlanetBarrier(EBarrier barrierType)
    {
        GameObject barrier = null;
        switch (barrierType)
        {
            case EBarrier.NORMAL:
                barrier = Instantiate(barrierNoarmalSrc);
                break;
            case EBarrier.FREEZE:
                barrier = Instantiate(barrierFreezeSrc);
                break;
            case EBarrier.SLOW:
                barrier = Instantiate(barrierSlowSrc);
                break;
            case EBarrier.BOMB:
                barrier = Instantiate(barrierBombSrc);
                break;
            case EBarrier.DOUBLE:
                // DOUBLE gives the planet two barriers: a normal one added here and the double
                // barrier added below.
                barrier = Instantiate(barrierNoarmalSrc);
                planet.AddBarrier(barrier);
                barrier = Instantiate(barrierDoubleSrc);
                break;
        }

        if (barrier != null)
            planet.AddBarrier(barrier);
    }

    /// <summary>
    /// The first call creates the aura as a child of the planet, registers it and optionally scales
    /// it to targetSize; the given ratio is applied only through BuffSlowAura once an aura exists.
    /// </summary>
    public void AddPlanetSlowAura(float ratio, bool generateScale = false, float targetSize = 1f)
    {
        if (planet.slowAura == null)
        {
            if (buffSlowAuraSrc != null)
            {
                var instObj = Instantiate(buffSlowAuraSrc, planet.transform);

                var goTrans = instObj.transform;
                goTrans.localPosition = Vector3.zero;
                goTrans.localRotation = Quaternion.identity;

                var slowAuraThis = instObj.GetComponent<SlowAura>();
                // If the prefab lacks SlowAura, planet.slowAura stays null, so the next call
                // instantiates again.
                if (slowAuraThis != null)
                {
                    planet.slowAura = slowAuraThis;
                    if (generateScale)
                        slowAuraThis.EnableScale(targetSize);
                }
            }
        }
        else
        {
            planet.BuffSlowAura(ratio);
        }
    }

    /// <summary>
    /// Maps each planet type to its prefab field; an unmatched type returns null.
    /// </summary>
    GameObject GetPlanetSource(EPlanet planetType)
    {
        GameObject game = null;

        switch (planetType)
        {
            case EPlanet.PLANET_NORMAL: game = planet_00; break;
            case EPlanet.PLANET_BLOOD: game = planet_01; break;
            case EPlanet.PLANET_FAST: game = planet_02; break;
            case EPlanet.PLANET_SMALL: game = planet_03; break;
            case EPlanet.PLANET_BIG: game = planet_04; break;
            case EPlanet.PLANET_MERCHANT: game = planet_05; break;
            case EPlanet.PLANET_MYWAY: game = planet_06; break;
            case EPlanet.PLANET_NOROTATE: game = planet_07; break;
            case EPlanet.PLANET_TRIPLETS: game = planet_08; break;
            case EPlanet.PLANET_HAVESATELLITE: game = planet_09; break;
            case EPlanet.PLANET_NOTURRET: game = planet_10; break;
            case EPlanet.PLANET_SOSMALL: game = planet_11; break;
            case EPlanet.PLANET_SOBIG: game = planet_12; break;
            case EPlanet.PLANET_MANYHEART: game = planet_13; break;
            case EPlanet.PLANET_ONEHEART: game = planet_14; break;
            case EPlanet.PLANET_DROPGOLD: game = planet_15; break;
        }

        return game;
    }

    /// <summary>
    /// Maps each satellite type to its prefab field; an unmatched type returns null, and Start then
    /// adds no moon.
    /// </summary>
    GameObject GetSatelliteSource(ESATELLITE satelliteType)
    {
        GameObject game = null;

        switch (satelliteType)
        {
            case ESATELLITE.NORMAL: game = satellite_00; break;
            case ESATELLITE.PLANETSCALEDOWN: game = satellite_01; break;
            case ESATELLITE.PLANETSPEEDUP: game = satellite_02; break;
            case ESATELLITE.PLANETHEARTUP: game = satellite_03; break;
            case ESATELLITE.TOOSACHEUP: game = satellite_04; break;
            case ESATELLITE.ROTATESPEEDUP: game = satellite_05; break;
            case ESATELLITE.SCALEDOUBLE: game = satellite_06; break;
            case ESATELLITE.SLOWAURA: game = satellite_07; break;
            case ESATELLITE.DROPBONUSCOIN: game = satellite_08; break;
            case ESATELLITE.JUSTDOUBLE: game = satellite_09; break;
            case ESATELLITE.SHOOTING: game = satellite_10; break;
            case ESATELLITE.EMP: game = satellite_11; break;
            case ESATELLITE.DESTROY: game = satellite_12; break;
            case ESATELLITE.COFFEE: game = satellite_13; break;
            case ESATELLITE.LUCKYJACKPOTSHOP: game = satellite_14; break;
        }

        return game;
    }

    /// <summary>
    /// Maps each turret type to its prefab field; any value with no case returns null, which both
    /// spawn paths handle by creating nothing.
    /// </summary>
    GameObject GetTurretSource(ETurret turretType)
    {
        GameObject game = null;

        switch (turretType)
        {
            case ETurret.BASIC_MULTI: game = turret_basicmulti; break;
            case ETurret.BASIC_SINGLE: game = turret_basicsingle; break;
            case ETurret.DAMAGING: game = turret_damaging; break;
            case ETurret.DRILL: game = turret_drill; break;
            case ETurret.EMP: game = turret_emp; break;
            case ETurret.EXPLOSION: game = turret_explosion; break;
            case ETurret.FLAMETHROWER: game = turret_flamethrower; break;
            case ETurret.FREEZER: game = turret_freezer; break;
            case ETurret.GHOSTWAVE: game = turret_ghostwave; break;
            case ETurret.GRAVITY: game = turret_gravity; break;
            case ETurret.LASER: game = turret_laser; break;
            case ETurret.MINE: game = turret_mine; break;
            case ETurret.MISSILE: game = turret_missile; break;
            case ETurret.MISSILE_MULTI: game = turret_missile_multi; break;
            case ETurret.PODLASER: game = turret_podlaser; break;
            case ETurret.PUSH: game = turret_push; break;
            case ETurret.RAPID: game = turret_rapid; break;
            case ETurret.SHOCKWAVE: game = turret_shockwave; break;
            case ETurret.SMITE: game = turret_smite; break;
            case ETurret.SPLASH: game = turret_splash; break;
            case ETurret.VENUS: game = turret_venus; break;
            case ETurret.Y: game = turret_y; break;
        }

        return game;
    }

    /// <summary>
    /// Does nothing if no explosion prefab is assigned; scale multiplies a unit vector, so 1 keeps
    /// prefab size.
    /// </summary>
    public void ExplosionParticle(Vector3 pos, Quaternion rot, float scale = 1f)
    {
        if (explosionParticleSrc)
        {
            var instObj = Instantiate(explosionParticleSrc, pos, rot);
            instObj.transform.localScale = Vector3.one * scale;
        }
    }

    #endregion
}
