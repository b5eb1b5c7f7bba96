/*
 * Keeps the player's saved state in one object that survives scene loads. It holds a MyData record
 * and an AchievementData record, each stored as Base64 text under an ObscuredPrefs key, plus
 * separate boolean keys for owned planets, owned moons, unlocked recipes and cleared achievements.
 * Awake builds the planet and moon description tables, loads or creates both records, and marks
 * the normal planet owned before any other method reads them. Gameplay code calls the achievement
 * check methods, which raise counters or read GameManager state; on success they go through
 * AchievementComplete, which sets the clear flag, shows a popup and unlocks the matching moon. The
 * other methods are switch lookups from enum values to names, sprites, table entries and
 * achievement-moon pairs.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using EnumCollection;
using UnityEngine.UI;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Other classes reach this object through Instance. The sprite fields below are filled in the
/// Unity inspector and are read only by GetTurretIcon, GetPlanetSprite and GetMoonSprite.
/// </summary>
public class PlayerInfo : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance to run Awake. Any later copy destroys itself, so this keeps
    /// pointing at that first object for the rest of the run.
    /// </summary>
    public static PlayerInfo Instance = null;

    /// <summary>
    /// ObscuredPrefs key that holds the Base64 text of the serialized MyData. SaveData writes it
    /// and LoadData reads it back.
    /// </summary>
    private const string MYDATA = "MyData";
    /// <summary>
    /// Null until LoadData runs in Awake. The gem, high score and setting methods change this
    /// object and then call SaveData, which stores the whole record again.
    /// </summary>
    public MyData myData = null;

    /// <summary>
    /// Key for the serialized AchievementData. SaveAchievementData and LoadAchievementData use it
    /// the same way SaveData and LoadData use MYDATA.
    /// </summary>
    private const string MYACHIEVEMENTDATA = "MyAchievementData";

    /// <summary>
    /// Prefix for the planet ownership keys. The planet's enum integer is appended, so a planet
    /// whose value is 3 is stored under MyPlanet3.
    /// </summary>
    private const string MYPLAENT = "MyPlanet";
    /// <summary>
    /// Prefix for the moon ownership keys, built the same way as the planet keys. BuyMoon sets
    /// these keys and HAVEMOONCOUNT counts them.
    /// </summary>
    private const string MYMOON = "MyMoon";
    /// <summary>
    /// Table of planet names, descriptions and prices, sized by EPlanet.END. InitPlanetInfo writes
    /// slots 0 to 15, so EPlanet.END must be at least 16. GetPlanetData maps each enum value to one
    /// of these slots.
    /// </summary>
    private PlanetData[] planetDatas = new PlanetData[(int)EPlanet.END];
    /// <summary>
    /// Table of moon names and descriptions. InitMoonInfo writes slots 0 to 14, so ESATELLITE.END
    /// must be at least 15. GetMoonData picks the slot.
    /// </summary>
    private SatelliteData[] satelliteDatas = new SatelliteData[(int)ESATELLITE.END];

    /// <summary>
    /// Lifetime counters for the achievements that add up over many games. It is loaded or created
    /// in Awake and saved after every counter change.
    /// </summary>
    public AchievementData achievementData = null;
    //업적 달성 카운트
    private const int ACHIEVEMENT_KILLENEMYCOUNT = 100000;
    /// <summary>
    /// Every threshold is compared with &gt;=, so an achievement clears on the call that reaches
    /// the value exactly. For example, the 100th call to AchievementBuyGemTotalCountCheck clears
    /// BUYGEMTOTAL.
    /// </summary>
    private const int ACHIEVEMENT_BUYGEMCOUNT = 100;
    private const int ACHIEVEMENT_GETCOINTOTALCOUNT = 10000;
    /// <summary>
    /// One wave target shared by every wave-based achievement. GetAchievementMessage also prints it
    /// in their messages.
    /// </summary>
    private const int ACHIEVEMENT_WAVEGOALNUM = 16;
    private const int ACHIEVEMENT_INGAMEGOLD = 111;
    private const int ACHIEVEMENT_HAVEPLANETCOUNT = 10;
    private const int ACHIEVEMENT_HAVEMOONCOUNT = 10;

    public bool isADSBuffOn { get; set; }
    public bool isADSBarrierOn { get; set; }
    public int adsBuffBarrierIndex = 0;

    /// <summary>
    /// Backing field only. HAVEPLANETCOUNT sets it to zero and refills it on every read, so it
    /// keeps no useful value between reads.
    /// </summary>
    private ObscuredInt havePlanetCount = 0;
    /// <summary>
    /// Counts owned planets by reading one ownership key for each enum value from 0 to EPlanet.END
    /// - 1 on every access. It shows a BuyPlanet call at once, but each read costs one prefs lookup
    /// per planet.
    /// </summary>
    public int HAVEPLANETCOUNT{
        get {
            havePlanetCount = 0;
            for(int i = 0; i < (int)EPlanet.END; i++)
            {
                if(ObscuredPrefs.GetBool(MYPLAENT + i))
                {
                    havePlanetCount++;
                }
            }
            return havePlanetCount;
        }
    }
    private ObscuredInt haveMoonCount = 0;
    /// <summary>
    /// Runs the same scan as HAVEPLANETCOUNT over the moon keys. Moons granted by achievements are
    /// counted too, because AchievementComplete grants them through BuyMoon.
    /// </summary>
    public int HAVEMOONCOUNT{
        get{
            haveMoonCount = 0;
            for(int i = 0; i < (int)ESATELLITE.END; i++)
            {
                if(ObscuredPrefs.GetBool(MYMOON + i))
                {
                    haveMoonCount++;
                }
            }
            return haveMoonCount;
        }
    }

    /// <summary>
    /// Gem value shown on screen. Awake sets it to myData.gem, and after that it trails the stored
    /// value while GemCoroutine animates toward it.
    /// </summary>
    public int SHOWGEM { get; set; }

    #region Enter UI Sprites
    /// <summary>
    /// Icons returned by GetTurretIcon. If one of these fields is left empty in the inspector, that
    /// turret's lookup returns null.
    /// </summary>
    [Header("TurretIconSprites")]
    [SerializeField]
    private Sprite basicSingle; //item 1
    [SerializeField]
    private Sprite basicMulti; //item 2
    [SerializeField]
    private Sprite laser; //item 3
    [SerializeField]
    private Sprite drill; //item 4
    [SerializeField]
    private Sprite smite; //item 5
    [SerializeField]
    private Sprite y; //item 6
    [SerializeField]
    private Sprite missile; //item 15
    [SerializeField]
    private Sprite missilemulti; //item 7
    [SerializeField]
    private Sprite push; //item 8
    [SerializeField]
    private Sprite splash; //item 9
    [SerializeField]
    private Sprite emp; //item 10
    [SerializeField]
    private Sprite freezer; //item 11
    [SerializeField]
    private Sprite gravity; //item 12
    [SerializeField]
    private Sprite rapid; //item 13
    [SerializeField]
    private Sprite explosion; //item 14
    [SerializeField]
    private Sprite damaging; //item 16
    [SerializeField]
    private Sprite venus; //item 17
    [SerializeField]
    private Sprite shockwave; //item 18
    [SerializeField]
    private Sprite mine; //item 19
    [SerializeField]
    private Sprite flamethrower; //item 20
    [SerializeField]
    private Sprite podlaser; //item 21
    [SerializeField]
    private Sprite ghostwave; //item 22

    /// <summary>
    /// Planet icons for GetPlanetSprite. The number in each name is the same slot number that
    /// planetDatas uses for that planet.
    /// </summary>
    [Header("PlanetSprites")]
    [SerializeField]
    private Sprite planetSprite00;
    [SerializeField]
    private Sprite planetSprite01;
    [SerializeField]
    private Sprite planetSprite02;
    [SerializeField]
    private Sprite planetSprite03;
    [SerializeField]
    private Sprite planetSprite04;
    [SerializeField]
    private Sprite planetSprite05;
    [SerializeField]
    private Sprite planetSprite06;
    [SerializeField]
    private Sprite planetSprite07;
    [SerializeField]
    private Sprite planetSprite08;
    [SerializeField]
    private Sprite planetSprite09;
    [SerializeField]
    private Sprite planetSprite10;
    [SerializeField]
    private Sprite planetSprite11;
    [SerializeField]
    private Sprite planetSprite12;
    [SerializeField]
    private Sprite planetSprite13;
    [SerializeField]
    private Sprite planetSprite14;
    [SerializeField]
    private Sprite planetSprite15;

    /// <summary>
    /// Fifteen moon icons. GetMoonSprite matches them by number to the satelliteDatas slots.
    /// </summary>
    [Header("MoonSprites")]
    [SerializeField]
    private Sprite moonSprites00;
    [SerializeField]
    private Sprite moonSprites01;
    [SerializeField]
    private Sprite moonSprites02;
    [SerializeField]
    private Sprite moonSprites03;
    [SerializeField]
    private Sprite moonSprites04;
    [SerializeField]
    private Sprite moonSprites05;
    [SerializeField]
    private Sprite moonSprites06;
    [SerializeField]
    private Sprite moonSprites07;
    [SerializeField]
    private Sprite moonSprites08;
    [SerializeField]
    private Sprite moonSprites09;
    [SerializeField]
    private Sprite moonSprites10;
    [SerializeField]
    private Sprite moonSprites11;
    [SerializeField]
    private Sprite moonSprites12;
    [SerializeField]
    private Sprite moonSprites13;
    [SerializeField]
    private Sprite moonSprites14;

    #endregion

    /// <summary>
    /// Unity runs Awake before any Start in the same scene load, so Start methods elsewhere in that
    /// scene can use Instance with data already loaded.
    /// </summary>
    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            // Keeps this object, with its loaded records, alive across scene loads. The else
            // branch removes the copies that later scenes bring in again.
            DontDestroyOnLoad(this);

            Application.targetFrameRate = 45;

            // The tables are filled first. LoadData then creates or restores myData, which must
            // exist before SHOWGEM is copied from it below.
            InitPlanetInfo();
            InitMoonInfo();
            LoadData();
            LoadAchievementData();
            // Marks the starting planet owned on every launch, not just on the first run. An
            // existing save therefore still has it owned.
            ObscuredPrefs.SetBool(MYPLAENT + (int)EPlanet.PLANET_NORMAL, true);
            // Starts the displayed gem count at the stored balance, so the first GemCoroutine
            // animates from the real amount and not from zero.
            SHOWGEM = myData.gem;
        }
        else
        {
            // Destroys the whole GameObject of the duplicate, leaving the first instance in place
            // as Instance.
            Destroy(gameObject);
        }
    }
    void Start()
    {
    }

    /// <summary>
    /// 평점 팝업을 띄워야하는지 확인합니다.
    /// </summary>
    /// <returns>The rate pop up.</returns>
    public bool RequestRatePopup()
    {
        // Returns true only once. The same call that sees the countdown at zero or below clears
        // RATENOTWATCH, which turns off both this check and LatePlayCountUp.
        bool retValue = false;
        if (ObscuredPrefs.GetBool("RATENOTWATCH", true))
        {
            // An unset count reads as 3. After three LatePlayCountUp calls it reaches 0 and the
            // popup is requested; the <= test also covers counts that went below zero.
            var playCount = ObscuredPrefs.GetInt("RATEPLAYCOUNT", 3);
            if(playCount <= 0)
            {
                ObscuredPrefs.SetBool("RATENOTWATCH", false);
                retValue = true;
            }
        }
        return retValue;
    }

    /// <summary>
    /// 평점 팝업을 띄우기까지의 남은 횟수
    /// For Rate Popup
    /// </summary>
    public void LatePlayCountUp()
    {
        // Lowers the countdown that RequestRatePopup reads, starting from the default of 3 on the
        // first call. Once RATENOTWATCH is false the count stops changing.
        if (ObscuredPrefs.GetBool("RATENOTWATCH", true))
        {
            var playCount = ObscuredPrefs.GetInt("RATEPLAYCOUNT", 3);
            playCount--;
            ObscuredPrefs.SetInt("RATEPLAYCOUNT", playCount);
        }
    }

    /// <summary>
    /// 상점 화폐를 올려주는거
    /// </summary>
    /// <param name="i">I.</param>
    public void AddGem(int i)
    {
        // Adds to the stored balance and saves at once. A negative i lowers the balance by that
        // amount.
        myData.gem += i;
        SaveData();
        // Stopping the named coroutine first means two animations never run together. The new one
        // starts from whatever SHOWGEM shows at that moment.
        StopCoroutine("GemCoroutine");
        StartCoroutine("GemCoroutine");
        // The null check skips the in-game gem notice when no UIManager instance is present. The
        // balance is already saved either way.
        if (UIManager.Instance)
        {
            UIManager.Instance.AddGem(i);
        }
    }

    /// <summary>
    /// Animates SHOWGEM from its starting value to myData.gem over 0.2 seconds of frame time and
    /// updates the main menu text every frame. For example, going from 10 to 30, the ratio at 0.1 s
    /// is 0.5 and SHOWGEM shows 20.
    /// </summary>
    IEnumerator GemCoroutine()
    {
        var startCoin = SHOWGEM;
        var totalTime = 0f;
        var duration = .2f;
        while (true)
        {
            totalTime += Time.deltaTime;
            var ratio = totalTime / duration;
            // myData.gem is read on every frame, so a gem change during the animation moves the
            // target. Mathf.Lerp clamps the ratio to 1, so the last frame lands exactly on the
            // stored value.
            SHOWGEM = (int)Mathf.Lerp(startCoin, myData.gem, ratio);
            if (MainUIManager.Instance)
            {
                MainUIManager.Instance.SetGemText(SHOWGEM);
            }
            // The exit check comes after the text update, so the final value is shown before the
            // loop ends.
            if (ratio >= 1) break;
            yield return null;
        }
    }

    /// <summary>
    /// 현재 레시피를 깨도 됨인지
    /// 
    /// lock icon 제어
    /// </summary>
    /// <returns><c>true</c>, if behind clear recipe was ised, <c>false</c> otherwise.</returns>
    public bool IsBehindClearRecipe(ETurret turretType)
    {
        // Recipe unlock flags are stored under RECIPE followed by the turret's enum integer. An
        // unset key reads as false, so a recipe stays locked until ClearRecipe runs for it.
        return ObscuredPrefs.GetBool("RECIPE" + (int)turretType);
    }

    /// <summary>
    /// 터렛 레시피를 여는거
    /// </summary>
    /// <param name="turretType">Turret type.</param>
    public void ClearRecipe(ETurret turretType)
    {
        // Reading the flag first means repeated calls do not write again to a flag that is already
        // set.
        if (ObscuredPrefs.GetBool("RECIPE" + (int)turretType) == false)
        {
            ObscuredPrefs.SetBool("RECIPE" + (int)turretType, true);
        }
    }

    /// <summary>
    /// 해당 행성을 사용할 수 있도록
    /// </summary>
    /// <param name="planetType">Planet type.</param>
    public void BuyPlanet(EPlanet planetType)
    {
        // Ownership is one boolean key per planet. Buying an owned planet again changes nothing,
        // but it still reruns the planet-count achievement check.
        ObscuredPrefs.SetBool(MYPLAENT + (int)planetType, true);
        AchievementHavePlanetCountCheck();
    }

    /// <summary>
    /// 해당 달을 사용할 수 있도록
    /// </summary>
    /// <param name="moonType">Satellite type.</param>
    public void BuyMoon(ESATELLITE moonType)
    {
        // AchievementComplete also grants reward moons through this method, so every granted moon
        // reruns the moon-count achievement check.
        ObscuredPrefs.SetBool(MYMOON + (int)moonType, true);
        AchievementHaveMoonCountCheck();
    }

    /// <summary>
    /// 해당 행성을 구매했음인지
    /// </summary>
    /// <returns><c>true</c>, if have planet was ised, <c>false</c> otherwise.</returns>
    /// <param name="planetType">Planet type.</param>
    public bool IsHavePlanet(EPlanet planetType)
    {
        // An unset key reads as false, so only planets written by BuyPlanet or by the startup code
        // count as owned.
        return ObscuredPrefs.GetBool(MYPLAENT + (int)planetType);
    }

    /// <summary>
    /// 해당 달을 구매했음인지
    /// </summary>
    /// <returns><c>true</c>, if have moon was ised, <c>false</c> otherwise.</returns>
    /// <param name="moonType">Satellite type.</param>
    public bool IsHaveMoon(ESATELLITE moonType)
    {
        // Reads the key that BuyMoon writes. It returns false for any moon that was never bought
        // or granted.
        return ObscuredPrefs.GetBool(MYMOON + (int)moonType);
    }

    #region 업적 확인

    /// <summary>
    /// 적 사살 여부 확인
    /// </summary>
    public void AchievementDataKillEnemyCheck()
    {
        // The counter is raised and saved even after the achievement has cleared, so the progress
        // shown by GetAchievementMessage keeps rising past the threshold.
        achievementData.killEnemyCount++;
        SaveAchievementData();
        EAchievement achievement = EAchievement.KILLENEMY;
        if (
            !IsClearAchievement(achievement)
            && achievementData.killEnemyCount >= ACHIEVEMENT_KILLENEMYCOUNT
        )
        {
            AchievementComplete(achievement);
        }
    }

    /// <summary>
    /// 젬 구매 1회 확인
    /// </summary>
    public void AchievementBuyGemTotalCountCheck()
    {
        // Each call counts one purchase, whatever the number of gems. The 100th call reaches
        // ACHIEVEMENT_BUYGEMCOUNT.
        achievementData.buyGemCount++;
        SaveAchievementData();
        EAchievement achievement = EAchievement.BUYGEMTOTAL;
        if (!IsClearAchievement(achievement)
            && achievementData.buyGemCount >= ACHIEVEMENT_BUYGEMCOUNT)
        {
            AchievementComplete(achievement);
        }
    }

    /// <summary>
    /// 코인 총량으로 업적 확인
    /// </summary>
    /// <param name="coin">Coin.</param>
    public void AchievementGetCoinTotalCountCheck(int coin)
    {
        // Adds the whole coin amount on each call. For example, with 9,950 stored, a call with 60
        // gives 10,010 and clears COLLECTTOTALGOLD.
        achievementData.getCoinCount += coin;
        SaveAchievementData();
        EAchievement achievement = EAchievement.COLLECTTOTALGOLD;
        if (!IsClearAchievement(achievement)
            && achievementData.getCoinCount >= ACHIEVEMENT_GETCOINTOTALCOUNT)
        {
            AchievementComplete(achievement);
        }
    }

    /// <summary>
    /// 웨이브 달성 확인
    /// </summary>
    public void AchievementWaveGoalCheck()
    {
        // Reads the current wave from GameManager.Instance, so it needs an active GameManager.
        // Nothing is stored except the clear flag once the wave reaches 16.
        EAchievement achievement = EAchievement.WAVEGOAL;
        if (!IsClearAchievement(achievement)
            && GameManager.Instance.WaveNum >= ACHIEVEMENT_WAVEGOALNUM)
        {
            AchievementComplete(achievement);
        }
    }

    /// <summary>
    /// 게임 한판에서 획득한 코인양으로 업적 확인
    /// </summary>
    public void AchievementInGameGetCoinCheck()
    {
        // Compares the coins from the current game with 111. No running total is kept for this
        // achievement.
        EAchievement achievement = EAchievement.INGAMEGOLD;
        if (!IsClearAchievement(achievement)
            && GameManager.Instance.GAMECOIN >= ACHIEVEMENT_INGAMEGOLD)
        {
            AchievementComplete(achievement);
        }
    }

    public void AchievementNeverHitWaveGoalCheck()
    {
        // All three must hold: the achievement is not cleared yet, the planet's isNeverHit flag is
        // still set, and wave 16 has been reached.
        EAchievement achievement = EAchievement.NEVERHITWAVEGOAL;
        if (!IsClearAchievement(achievement)
            && GameManager.Instance.planet.isNeverHit
            && GameManager.Instance.WaveNum >= ACHIEVEMENT_WAVEGOALNUM)
        {
            AchievementComplete(achievement);
        }
    }

    public void AchievementPlanetWaveGoalCheck()
    {
        // Counts only when the planet selected in myData is PLANET_MYWAY at the moment of the
        // check.
        EAchievement achievement = EAchievement.PLANETWAVEGOAL;
        if (!IsClearAchievement(achievement)
            && myData.selectPlanet == EPlanet.PLANET_MYWAY
            && GameManager.Instance.WaveNum >= ACHIEVEMENT_WAVEGOALNUM)
        {
            AchievementComplete(achievement);
        }
    }

    public void AchievementNeverEnterShopWaveGoalCheck()
    {
        // GameManager's isEnterShop must still be false when the wave reaches 16.
        EAchievement achievement = EAchievement.NEVERENTERSHOPWAVEGOAL;
        if (!IsClearAchievement(achievement)
            && !GameManager.Instance.isEnterShop
            && GameManager.Instance.WaveNum >= ACHIEVEMENT_WAVEGOALNUM)
        {
            AchievementComplete(achievement);
        }
    }

    public void AchievementHavePlanetCountCheck()
    {
        // Called from BuyPlanet. HAVEPLANETCOUNT rescans all planet keys, and the starting planet
        // counts, so nine purchases plus the starting planet make ten.
        EAchievement achievement = EAchievement.HAVEPLANETCOUNT;
        if (!IsClearAchievement(achievement)
            && HAVEPLANETCOUNT >= ACHIEVEMENT_HAVEPLANETCOUNT)
        {
            AchievementComplete(achievement);
        }
    }

    public void AchievementHaveMoonCountCheck()
    {
        // Called from BuyMoon, including the moon grants in AchievementComplete, so clearing other
        // achievements can also raise the count to ten.
        EAchievement achievement = EAchievement.HAVEMOONCOUNT;
        if (!IsClearAchievement(achievement)
            && HAVEMOONCOUNT >= ACHIEVEMENT_HAVEMOONCOUNT)
        {
            AchievementComplete(achievement);
        }
    }

    public void AchievementFacebookLikeCheck()
    {
        // Clears on the first call with no further condition. The caller decides when the action
        // has happened.
        EAchievement achievement = EAchievement.FACEBOOKLIKE;
        if (!IsClearAchievement(EAchievement.FACEBOOKLIKE))
        {
            AchievementComplete(achievement);
        }
    }

    public void AchievementKillBossUseMoonCheck()
    {
        // There is no condition beyond the clear flag, so the first call completes it and later
        // calls do nothing.
        EAchievement achievement = EAchievement.BOSSKILLUSEMOON;
        if (!IsClearAchievement(achievement))
        {
            AchievementComplete(achievement);
        }
    }

    public void AchievementNoHaveTurretWaveGoalCheck()
    {
        // The current planet must have a slotCount of zero and the wave must reach 16.
        EAchievement achievement = EAchievement.NOHAVETURRETWAVEGOAL;
        if (!IsClearAchievement(achievement)
            && GameManager.Instance.planet.slotCount == 0
            && GameManager.Instance.WaveNum >= ACHIEVEMENT_WAVEGOALNUM)
        {
            AchievementComplete(achievement);
        }
    }

    public void AchievementShopBuyMoonCheck()
    {
        // Completes on its first call. Later calls find the clear flag set and do nothing.
        EAchievement achievement = EAchievement.SHOPBUYMOON;
        if (!IsClearAchievement(achievement))
        {
            AchievementComplete(achievement);
        }
    }

    /// <summary>
    /// 업적을 달성했음
    /// </summary>
    /// <param name="achievement">Achievement.</param>
    private void AchievementComplete(EAchievement achievement)
    {
        // The flag must be set before BuyMoon. BuyMoon reruns the moon-count check, which can
        // complete HAVEMOONCOUNT and call back here; because each flag is already set, that chain
        // stops after one extra step.
        ClearAchievement(achievement);
        // When no PublicCanvas is present the popup is skipped, but the clear flag and the moon
        // reward still apply.
        if (PublicCanvas.Instance)
        {
            PublicCanvas.Instance.AchievementOn(achievement);
        }

        // Each achievement unlocks one moon through GetMoonTypeAchievementToMoon. For example,
        // clearing KILLENEMY sets the ownership key for PLANETSCALEDOWN.
        BuyMoon(Instance.GetMoonTypeAchievementToMoon(achievement));
        Debug.Log("달성! : " + achievement);
    }

    /// <summary>
    /// 해당 업적을 클리어했음인지
    /// </summary>
    /// <returns><c>true</c>, if clear achievement was ised, <c>false</c> otherwise.</returns>
    /// <param name="achievementType">Achievement type.</param>
    public bool IsClearAchievement(EAchievement achievementType)
    {
        // Keys are CLEARACHIEVEMENT followed by the enum integer. A key that was never written
        // reads as false.
        var type = (int)achievementType;
        return ObscuredPrefs.GetBool("CLEARACHIEVEMENT" + type, false);
    }

    /// <summary>
    /// 업적을 마킹
    /// </summary>
    /// <param name="achievementType">Achievement type.</param>
    public void ClearAchievement(EAchievement achievementType)
    {
        // Only sets the flag. The popup and moon reward come from AchievementComplete.
        var type = (int)achievementType;
        ObscuredPrefs.SetBool("CLEARACHIEVEMENT" + type, true);
    }

    #endregion

    /// <summary>
    /// 게임 종료 시에 하이스코어를 저장가능한지 확인하고 저장
    /// </summary>
    /// <returns>The high score.</returns>
    public int SaveHighScore()
    {
        // Returns the rank index from 0 to 4 that the wave took, or -1 if it did not place.
        int retValue = -1;
        int geteWave = GameManager.Instance.WaveNum;
        // highScore holds five waves from highest to lowest. A wave below the last entry skips the
        // scan, and a wave equal to an entry is placed ahead of it.
        if (geteWave >= myData.highScore[4])
        {
            for (int i = 0; i < 5; i++)
            {
                if (geteWave >= myData.highScore[i])
                {
                    // Moves lower entries down one slot, starting from the bottom, which drops the
                    // old fifth score. For example, scores [20,15,10,8,5] with wave 12 become
                    // [20,15,12,10,8] and the method returns 2.
                    for (int j = 4; j > i; j--)
                    {
                        myData.highScore[j] = myData.highScore[j - 1];
                    }
                    myData.highScore[i] = geteWave;
                    retValue = i;
                    break;
                }
            }
        }
        // Saves even when the table did not change.
        SaveData();
        return retValue;
    }

    /// <summary>
    /// SAVE
    /// 
    /// 데이터 저장
    /// 
    /// 암호화
    /// </summary>
    public void SaveData()
    {
        // Serializes the whole MyData object with BinaryFormatter and stores it as Base64 text
        // because the prefs hold strings. MyData and every type inside it must be serializable.
        // LoadData reverses these steps.
        BinaryFormatter bf = new BinaryFormatter();
        MemoryStream ms = new MemoryStream();
        bf.Serialize(ms, myData);
        ObscuredPrefs.SetString(MYDATA, System.Convert.ToBase64String(ms.GetBuffer()));
        // Writes the prefs to storage now instead of waiting for the application to quit.
        ObscuredPrefs.Save();
    }

    /// <summary>
    /// LOAD
    /// 
    /// 저장된 게임 데이터를 불러옴
    /// 
    /// 순수 암호화를 했기 때문에 이를 복구함
    /// </summary>
    void LoadData()
    {
        // A missing or empty entry means no save exists yet, and the else branch creates one.
        var value = ObscuredPrefs.GetString(MYDATA);
        if (!string.IsNullOrEmpty(value))
        {
            BinaryFormatter bf = new BinaryFormatter();
            MemoryStream ms = new MemoryStream(System.Convert.FromBase64String(value));
            // The cast expects content written by SaveData for a MyData object. Other content
            // makes Deserialize or the cast throw, and myData stays unset.
            myData = (MyData)bf.Deserialize(ms);
        }
        else
        {
            // First run: five zero high scores, a starting balance of 5 gems and the normal planet
            // owned. Saving at once makes later loads take the other branch.
            myData = new MyData();
            myData.highScore = new int[5];
            myData.gem = 5;
            ObscuredPrefs.SetBool(MYPLAENT + (int)EPlanet.PLANET_NORMAL, true);
            SaveData();
        }
    }

    /// <summary>
    /// ACHEIVEMENT SAVE
    /// 
    /// 데이터 저장
    /// 
    /// 암호화
    /// </summary>
    public void SaveAchievementData()
    {
        // Same format as SaveData. The achievement checks call it after every counter change.
        BinaryFormatter bf = new BinaryFormatter();
        MemoryStream ms = new MemoryStream();
        bf.Serialize(ms, achievementData);
        ObscuredPrefs.SetString(MYACHIEVEMENTDATA, System.Convert.ToBase64String(ms.GetBuffer()));
        ObscuredPrefs.Save();
    }

    /// <summary>
    /// ACHEIVEMENT LOAD
    /// 
    /// 저장된 게임 데이터를 불러옴
    /// 
    /// 순수 암호화를 했기 때문에 이를 복구함
    /// </summary>
    void LoadAchievementData()
    {
        // Works like LoadData. On the first run it creates a fresh AchievementData with its
        // default counters and saves it, so the counters have a record to write into.
        var value = ObscuredPrefs.GetString(MYACHIEVEMENTDATA);
        if (!string.IsNullOrEmpty(value))
        {
            BinaryFormatter bf = new BinaryFormatter();
            MemoryStream ms = new MemoryStream(System.Convert.FromBase64String(value));
            achievementData = (AchievementData)bf.Deserialize(ms);
        }
        else
        {
            achievementData = new AchievementData();
            SaveAchievementData();
        }
    }


    // 셋팅 정보 업데이트
    #region About Setting

    /// <summary>
    /// 셋팅에서 사운드 옵션 키는거
    /// </summary>
    public void SoundOn()
    {
        // Each setting toggle saves the whole MyData record, not only the flag it changed.
        myData.isSoundOn = true;
        SaveData();
    }

    /// <summary>
    /// 셋팅에서 음소거 옵션
    /// </summary>
    public void SoundOff()
    {
        myData.isSoundOn = false;
        SaveData();
    }

    /// <summary>
    /// 셋팅에서 음악 옵션 켜는거
    /// </summary>
    public void MusicOn()
    {
        // Works like the sound toggles: it changes one flag and then saves the whole record.
        myData.isMusicOn = true;
        SaveData();
    }

    /// <summary>
    /// 셋팅에서 음악 옵션 끄는거
    /// </summary>
    public void MusicOff()
    {
        myData.isMusicOn = false;
        SaveData();
    }
    #endregion

    #region Get Information
    /// <summary>
    /// 터렛 타입에서 해당 터렛 레시피에 대한 이름을 반환
    /// </summary>
    /// <returns>The recipe name.</returns>
    /// <param name="turretType">Turret type.</param>
    public string GetRecipeName(ETurret turretType)
    {
        // Only turrets with a recipe listed here get a name. Any other type, such as DRILL or
        // SMITE, returns the empty string.
        string retValue = string.Empty;
        switch (turretType)
        {
            case ETurret.BASIC_SINGLE:
                retValue = "Basic 101";
                break;
            case ETurret.BASIC_MULTI:
                retValue = "Three Cheers";
                break;
            case ETurret.Y:
                retValue = "Why? Y !";
                break;
            case ETurret.RAPID:
                retValue = "Rapid Fire";
                break;
            case ETurret.SPLASH:
                retValue = "Splash Splash";
                break;
            case ETurret.LASER:
                retValue = "Laser Saber";
                break;
            case ETurret.MISSILE:
                retValue = "Lock On";
                break;
            case ETurret.MISSILE_MULTI:
                retValue = "Fireworks";
                break;
            case ETurret.FREEZER:
                retValue = "Ice Age";
                break;
            case ETurret.EXPLOSION:
                retValue = "Boom !";
                break;
            case ETurret.GHOSTWAVE:
                retValue = "Greenwave";
                break;
            case ETurret.MINE:
                retValue = "Mine Mine Mine";
                break;
            case ETurret.PODLASER:
                retValue = "Pod Pod";
                break;
        }
        return retValue;
    }

    /// <summary>
    /// 터렛 타입에서 해당 터렛 아이콘을 반환
    /// </summary>
    /// <returns><c>true</c>, if turret icon was gotten, <c>false</c> otherwise.</returns>
    /// <param name="turretType">Turret type.</param>
    public Sprite GetTurretIcon(ETurret turretType)
    {
        // Returns the inspector sprite for the turret, or null for a type not listed.
        Sprite retValue = null;
        switch (turretType)
        {
            case ETurret.BASIC_SINGLE:
                retValue = basicSingle;
                break;
            case ETurret.BASIC_MULTI:
                retValue = basicMulti;
                break;
            case ETurret.LASER:
                retValue = laser;
                break;
            case ETurret.DRILL:
                retValue = drill;
                break;
            case ETurret.SMITE:
                retValue = smite;
                break;
            case ETurret.Y:
                retValue = y;
                break;
            case ETurret.MISSILE:
                retValue = missile;
                break;
            case ETurret.MISSILE_MULTI:
                retValue = missilemulti;
                break;
            case ETurret.PUSH:
                retValue = push;
                break;
            case ETurret.SPLASH:
                retValue = splash;
                break;
            case ETurret.EMP:
                retValue = emp;
                break;
            case ETurret.FREEZER:
                retValue = freezer;
                break;
            case ETurret.GRAVITY:
                retValue = gravity;
                break;
            case ETurret.RAPID:
                retValue = rapid;
                break;
            case ETurret.EXPLOSION:
                retValue = explosion;
                break;
            case ETurret.DAMAGING:
                retValue = damaging;
                break;
            case ETurret.VENUS:
                retValue = venus;
                break;
            case ETurret.SHOCKWAVE:
                retValue = shockwave;
                break;
            case ETurret.MINE:
                retValue = mine;
                break;
            case ETurret.FLAMETHROWER:
                retValue = flamethrower;
                break;
            case ETurret.PODLASER:
                retValue = podlaser;
                break;
            case ETurret.GHOSTWAVE:
                retValue = ghostwave;
                break;
        }
        return retValue;
    }

    /// <summary>
    /// Display names, which differ from the recipe names in GetRecipeName. For example, SMITE shows
    /// as Energy Laser, and any type not listed returns the empty string.
    /// </summary>
    public string GetTurretName(ETurret turretType)
    {
        string retValue = string.Empty;
        switch (turretType)
        {
            case ETurret.BASIC_SINGLE:
                retValue = "Basic Turret";
                break;
            case ETurret.BASIC_MULTI:
                retValue = "Multi Turret";
                break;
            case ETurret.LASER:
                retValue = "Laser";
                break;
            case ETurret.DRILL:
                retValue = "Drill";
                break;
            case ETurret.SMITE:
                retValue = "Energy Laser";
                break;
            case ETurret.Y:
                retValue = "Y Turret";
                break;
            case ETurret.MISSILE:
                retValue = "Missile";
                break;
            case ETurret.MISSILE_MULTI:
                retValue = "Multi Missile";
                break;
            case ETurret.PUSH:
                retValue = "Push";
                break;
            case ETurret.SPLASH:
                retValue = "Splash Turret";
                break;
            case ETurret.EMP:
                retValue = "EMP";
                break;
            case ETurret.FREEZER:
                retValue = "Freezer";
                break;
            case ETurret.GRAVITY:
                retValue = "Gravity";
                break;
            case ETurret.RAPID:
                retValue = "Rapid Turret";
                break;
            case ETurret.EXPLOSION:
                retValue = "Explosion";
                break;
            case ETurret.DAMAGING:
                retValue = "Damaging";
                break;
            case ETurret.VENUS:
                retValue = "Venus";
                break;
            case ETurret.SHOCKWAVE:
                retValue = "Shockwave";
                break;
            case ETurret.MINE:
                retValue = "Mine";
                break;
            case ETurret.FLAMETHROWER:
                retValue = "FlameThrower";
                break;
            case ETurret.PODLASER:
                retValue = "Pod Laser";
                break;
            case ETurret.GHOSTWAVE:
                retValue = "Ghostwave";
                break;
        }
        return retValue;
    }

    public PlanetData GetPlanetData(EPlanet planet)
    {
        // The new PlanetData is the fallback for values not listed. Listed planets return the
        // entry InitPlanetInfo filled; for example, PLANET_MYWAY gives slot 6, MyWay, priced 41.
        PlanetData retValue = new PlanetData();
        switch (planet)
        {
            case EPlanet.PLANET_NORMAL:
                retValue = planetDatas[0];
                break;
            case EPlanet.PLANET_BLOOD:
                retValue = planetDatas[1];
                break;
            case EPlanet.PLANET_FAST:
                retValue = planetDatas[2];
                break;
            case EPlanet.PLANET_SMALL:
                retValue = planetDatas[3];
                break;
            case EPlanet.PLANET_BIG:
                retValue = planetDatas[4];
                break;
            case EPlanet.PLANET_MERCHANT:
                retValue = planetDatas[5];
                break;
            case EPlanet.PLANET_MYWAY:
                retValue = planetDatas[6];
                break;
            case EPlanet.PLANET_NOROTATE:
                retValue = planetDatas[7];
                break;
            case EPlanet.PLANET_TRIPLETS:
                retValue = planetDatas[8];
                break;
            case EPlanet.PLANET_HAVESATELLITE:
                retValue = planetDatas[9];
                break;
            case EPlanet.PLANET_NOTURRET:
                retValue = planetDatas[10];
                break;
            case EPlanet.PLANET_SOSMALL:
                retValue = planetDatas[11];
                break;
            case EPlanet.PLANET_SOBIG:
                retValue = planetDatas[12];
                break;
            case EPlanet.PLANET_MANYHEART:
                retValue = planetDatas[13];
                break;
            case EPlanet.PLANET_ONEHEART:
                retValue = planetDatas[14];
                break;
            case EPlanet.PLANET_DROPGOLD:
                retValue = planetDatas[15];
                break;
        }
        return retValue;
    }

    public SatelliteData GetMoonData(ESATELLITE satellite)
    {
        // The new SatelliteData is the fallback for values not listed. For example, COFFEE gives
        // slot 13, filled by InitMoonInfo with the name Coffee.
        SatelliteData retValue = new SatelliteData();
        switch (satellite)
        {
            case ESATELLITE.NORMAL:
                retValue = satelliteDatas[0];
                break;
            case ESATELLITE.PLANETSCALEDOWN:
                retValue = satelliteDatas[1];
                break;
            case ESATELLITE.PLANETSPEEDUP:
                retValue = satelliteDatas[2];
                break;
            case ESATELLITE.PLANETHEARTUP:
                retValue = satelliteDatas[3];
                break;
            case ESATELLITE.TOOSACHEUP:
                retValue = satelliteDatas[4];
                break;
            case ESATELLITE.ROTATESPEEDUP:
                retValue = satelliteDatas[5];
                break;
            case ESATELLITE.SCALEDOUBLE:
                retValue = satelliteDatas[6];
                break;
            case ESATELLITE.SLOWAURA:
                retValue = satelliteDatas[7];
                break;
            case ESATELLITE.DROPBONUSCOIN:
                retValue = satelliteDatas[8];
                break;
            case ESATELLITE.JUSTDOUBLE:
                retValue = satelliteDatas[9];
                break;
            case ESATELLITE.SHOOTING:
                retValue = satelliteDatas[10];
                break;
            case ESATELLITE.EMP:
                retValue = satelliteDatas[11];
                break;
            case ESATELLITE.DESTROY:
                retValue = satelliteDatas[12];
                break;
            case ESATELLITE.COFFEE:
                retValue = satelliteDatas[13];
                break;
            case ESATELLITE.LUCKYJACKPOTSHOP:
                retValue = satelliteDatas[14];
                break;
        }
        return retValue;
    }

    /// <summary>
    /// 행성 타입에 맞는 아이콘을 반환
    /// </summary>
    /// <returns>The planet sprite.</returns>
    /// <param name="planetType">Planet type.</param>
    public Sprite GetPlanetSprite(EPlanet planetType)
    {
        // The number in each sprite name matches the planet's planetDatas slot, so a planet's icon
        // and data come from the same position.
        Sprite retValue = null;
        switch (planetType)
        {
            case EPlanet.PLANET_NORMAL:
                retValue = planetSprite00;
                break;
            case EPlanet.PLANET_BLOOD:
                retValue = planetSprite01;
                break;
            case EPlanet.PLANET_FAST:
                retValue = planetSprite02;
                break;
            case EPlanet.PLANET_SMALL:
                retValue = planetSprite03;
                break;
            case EPlanet.PLANET_BIG:
                retValue = planetSprite04;
                break;
            case EPlanet.PLANET_MERCHANT:
                retValue = planetSprite05;
                break;
            case EPlanet.PLANET_MYWAY:
                retValue = planetSprite06;
                break;
            case EPlanet.PLANET_NOROTATE:
                retValue = planetSprite07;
                break;
            case EPlanet.PLANET_TRIPLETS:
                retValue = planetSprite08;
                break;
            case EPlanet.PLANET_HAVESATELLITE:
                retValue = planetSprite09;
                break;
            case EPlanet.PLANET_NOTURRET:
                retValue = planetSprite10;
                break;
            case EPlanet.PLANET_SOSMALL:
                retValue = planetSprite11;
                break;
            case EPlanet.PLANET_SOBIG:
                retValue = planetSprite12;
                break;
            case EPlanet.PLANET_MANYHEART:
                retValue = planetSprite13;
                break;
            case EPlanet.PLANET_ONEHEART:
                retValue = planetSprite14;
                break;
            case EPlanet.PLANET_DROPGOLD:
                retValue = planetSprite15;
                break;
        }
        return retValue;
    }

    /// <summary>
    /// 달 타입에 맞는 아이콘을 반환
    /// </summary>
    /// <returns>The satellite sprite.</returns>
    /// <param name="moonType">Satellite type.</param>
    public Sprite GetMoonSprite(ESATELLITE moonType)
    {
        // Uses the same slot numbers as GetMoonData, so a moon's icon and text line up.
        Sprite retValue = null;
        switch (moonType)
        {
            case ESATELLITE.NORMAL:
                retValue = moonSprites00;
                break;
            case ESATELLITE.PLANETSCALEDOWN:
                retValue = moonSprites01;
                break;
            case ESATELLITE.PLANETSPEEDUP:
                retValue = moonSprites02;
                break;
            case ESATELLITE.PLANETHEARTUP:
                retValue = moonSprites03;
                break;
            case ESATELLITE.TOOSACHEUP:
                retValue = moonSprites04;
                break;
            case ESATELLITE.ROTATESPEEDUP:
                retValue = moonSprites05;
                break;
            case ESATELLITE.SCALEDOUBLE:
                retValue = moonSprites06;
                break;
            case ESATELLITE.SLOWAURA:
                retValue = moonSprites07;
                break;
            case ESATELLITE.DROPBONUSCOIN:
                retValue = moonSprites08;
                break;
            case ESATELLITE.JUSTDOUBLE:
                retValue = moonSprites09;
                break;
            case ESATELLITE.SHOOTING:
                retValue = moonSprites10;
                break;
            case ESATELLITE.EMP:
                retValue = moonSprites11;
                break;
            case ESATELLITE.DESTROY:
                retValue = moonSprites12;
                break;
            case ESATELLITE.COFFEE:
                retValue = moonSprites13;
                break;
            case ESATELLITE.LUCKYJACKPOTSHOP:
                retValue = moonSprites14;
                break;
        }
        return retValue;
    }

    /// <summary>
    /// 달성한 업적 타입에 맞는 달을 구매 허가
    /// </summary>
    /// <returns>The satellite type achievement to moon.</returns>
    /// <param name="achievement">Achievement.</param>
    public ESATELLITE GetMoonTypeAchievementToMoon(EAchievement achievement)
    {
        // Returns ESATELLITE.END for any achievement not listed. GetAchievementMoonToAchievement
        // must stay the exact reverse, so each reward moon points back to the achievement that
        // grants it.
        ESATELLITE retValue = ESATELLITE.END;
        switch (achievement)
        {
            case EAchievement.KILLENEMY:
                retValue = ESATELLITE.PLANETSCALEDOWN;
                break;
            case EAchievement.WAVEGOAL:
                retValue = ESATELLITE.PLANETSPEEDUP;
                break;
            case EAchievement.INGAMEGOLD:
                retValue = ESATELLITE.PLANETHEARTUP;
                break;
            case EAchievement.NEVERHITWAVEGOAL:
                retValue = ESATELLITE.TOOSACHEUP;
                break;
            case EAchievement.PLANETWAVEGOAL:
                retValue = ESATELLITE.ROTATESPEEDUP;
                break;
            case EAchievement.NEVERENTERSHOPWAVEGOAL:
                retValue = ESATELLITE.SCALEDOUBLE;
                break;
            case EAchievement.HAVEPLANETCOUNT:
                retValue = ESATELLITE.SLOWAURA;
                break;
            case EAchievement.HAVEMOONCOUNT:
                retValue = ESATELLITE.DROPBONUSCOIN;
                break;
            // FACEBOOKLIKE is the achievement that grants the NORMAL moon.
            case EAchievement.FACEBOOKLIKE:
                retValue = ESATELLITE.NORMAL;
                break;
            case EAchievement.BOSSKILLUSEMOON:
                retValue = ESATELLITE.SHOOTING;
                break;
            case EAchievement.NOHAVETURRETWAVEGOAL:
                retValue = ESATELLITE.EMP;
                break;
            case EAchievement.SHOPBUYMOON:
                retValue = ESATELLITE.LUCKYJACKPOTSHOP;
                break;
            case EAchievement.BUYGEMTOTAL:
                retValue = ESATELLITE.DESTROY;
                break;
            case EAchievement.COLLECTTOTALGOLD:
                retValue = ESATELLITE.JUSTDOUBLE;
                break;
        }
        return retValue;
    }

    /// <summary>
    /// 해당 달로 업적을 달성했었나 확인
    /// </summary>
    /// <returns>The achievement moon to achievement.</returns>
    /// <param name="moonType">Moon type.</param>
    public EAchievement GetAchievementMoonToAchievement(ESATELLITE moonType)
    {
        // Reverse of GetMoonTypeAchievementToMoon. COFFEE has no case and returns
        // EAchievement.END, the value for a moon with no linked achievement.
        EAchievement retValue = EAchievement.END;
        switch (moonType)
        {
            case ESATELLITE.NORMAL:
                retValue = EAchievement.FACEBOOKLIKE;
                break;
            case ESATELLITE.PLANETSCALEDOWN:
                retValue = EAchievement.KILLENEMY;
                break;
            case ESATELLITE.PLANETSPEEDUP:
                retValue = EAchievement.WAVEGOAL;
                break;
            case ESATELLITE.PLANETHEARTUP:
                retValue = EAchievement.INGAMEGOLD;
                break;
            case ESATELLITE.TOOSACHEUP:
                retValue = EAchievement.NEVERHITWAVEGOAL;
                break;
            case ESATELLITE.ROTATESPEEDUP:
                retValue = EAchievement.PLANETWAVEGOAL;
                break;
            case ESATELLITE.SCALEDOUBLE:
                retValue = EAchievement.NEVERENTERSHOPWAVEGOAL;
                break;
            case ESATELLITE.SLOWAURA:
                retValue = EAchievement.HAVEPLANETCOUNT;
                break;
            case ESATELLITE.DROPBONUSCOIN:
                retValue = EAchievement.HAVEMOONCOUNT;
                break;
            case ESATELLITE.DESTROY:
                retValue = EAchievement.BUYGEMTOTAL;
                break;
            case ESATELLITE.SHOOTING:
                retValue = EAchievement.BOSSKILLUSEMOON;
                break;
            case ESATELLITE.EMP:
                retValue = EAchievement.NOHAVETURRETWAVEGOAL;
                break;
            case ESATELLITE.LUCKYJACKPOTSHOP:
                retValue = EAchievement.SHOPBUYMOON;
                break;
            case ESATELLITE.JUSTDOUBLE:
                retValue = EAchievement.COLLECTTOTALGOLD;
                break;
        }
        return retValue;
    }

    /// <summary>
    /// 업적 메세지를 반환
    /// </summary>
    /// <returns>The achievement message.</returns>
    /// <param name="achievement">Achievement.</param>
    public string GetAchievementMessage(EAchievement achievement)
    {
        // Progress messages are built from the live counters. For example, 250 kills gives Total
        // Enemies Killed, a line break, then 250/100000; the other messages use fixed text or only
        // the threshold constants.
        var retValue = string.Empty;
        switch (achievement)
        {
            case EAchievement.BOSSKILLUSEMOON:
                retValue = "Kill Boss With Moon";
                break;
            case EAchievement.BUYGEMTOTAL:
                retValue = string.Format("Total Gem Earned\n{0}/{1}", achievementData.buyGemCount, ACHIEVEMENT_BUYGEMCOUNT);
                break;
            case EAchievement.COLLECTTOTALGOLD:
                retValue = string.Format("Total Coin Earned\n{0}/{1}", achievementData.getCoinCount, ACHIEVEMENT_GETCOINTOTALCOUNT);
                break;
            case EAchievement.FACEBOOKLIKE:
                retValue = "LIKE our Facebook !";
                break;
            case EAchievement.HAVEMOONCOUNT:
                retValue = string.Format("Have {0} Moons", ACHIEVEMENT_HAVEMOONCOUNT);
                break;
            case EAchievement.HAVEPLANETCOUNT:
                retValue = string.Format("Have {0} Planets", ACHIEVEMENT_HAVEPLANETCOUNT);
                break;
            case EAchievement.INGAMEGOLD:
                retValue = string.Format("Get {0}Coin Once Game", ACHIEVEMENT_INGAMEGOLD);
                break;
            case EAchievement.KILLENEMY:
                retValue = string.Format("Total Enemies Killed\n{0}/{1}", achievementData.killEnemyCount, ACHIEVEMENT_KILLENEMYCOUNT);
                break;
            case EAchievement.NEVERENTERSHOPWAVEGOAL:
                retValue = string.Format("Reach WAVE {0}\n(Dont Use Shop)", ACHIEVEMENT_WAVEGOALNUM);
                break;
            case EAchievement.NEVERHITWAVEGOAL:
                retValue = string.Format("Reach WAVE {0}\n(No Hits)", ACHIEVEMENT_WAVEGOALNUM);
                break;
            case EAchievement.NOHAVETURRETWAVEGOAL:
                retValue = string.Format("Reach WAVE {0}\n(With NoTurretPlanet)", ACHIEVEMENT_WAVEGOALNUM);
                break;
            case EAchievement.PLANETWAVEGOAL:
                retValue = string.Format("Reach WAVE {0}\n(With MyWay)", ACHIEVEMENT_WAVEGOALNUM);
                break;
            case EAchievement.SHOPBUYMOON:
                retValue = "Buy Rich Moon In Shop";
                break;
            case EAchievement.WAVEGOAL:
                retValue = string.Format("Just Go !!!", ACHIEVEMENT_WAVEGOALNUM);
                break;
        }
        return retValue;
    }
    #endregion

    #region InitializeData
    #region MOON
    /// <summary>
    /// Fills the moon table in the slot order that GetMoonData and GetMoonSprite expect. The \n in
    /// the descriptions splits them into two lines in the UI text.
    /// </summary>
    void InitMoonInfo()
    {
        satelliteDatas[0].name = "Moon";
        satelliteDatas[0].content = "Normal";

        satelliteDatas[1].name = "Flask";
        satelliteDatas[1].content = "Planet Scale -10%";

        satelliteDatas[2].name = "Staaaaaaar";
        satelliteDatas[2].content = "Planet Speed +10%";

        satelliteDatas[3].name = "Heart";
        satelliteDatas[3].content = "Planet Heart +1";

        satelliteDatas[4].name = "Ammo";
        satelliteDatas[4].content = "Turret Ammo\nScale +10%";

        satelliteDatas[5].name = "Shooting Star";
        satelliteDatas[5].content = "Super Fast Moon";

        satelliteDatas[6].name = "Ribbon Moon";
        satelliteDatas[6].content = "Sooooooo BIG!";

        satelliteDatas[7].name = "Heavy Gravity";
        satelliteDatas[7].content = "Slow Nearby\nEnemies";

        satelliteDatas[8].name = "Drop The Coin";
        satelliteDatas[8].content = "2% Coin Drop\nFor Every Kill";

        satelliteDatas[9].name = "Twins";
        satelliteDatas[9].content = "We are Twins";

        satelliteDatas[10].name = "Shooter";
        satelliteDatas[10].content = "I Can Shoot !";

        satelliteDatas[11].name = "EMP";
        satelliteDatas[11].content = "Activate EMP\nEvery 15Sec";

        satelliteDatas[12].name = "DESTROYER (mini)";
        satelliteDatas[12].content = "Kill All Enemy\nEvery 60Sec";

        satelliteDatas[13].name = "Coffee";
        satelliteDatas[13].content = "Turretz 2 ....?";

        satelliteDatas[14].name = "Jackpot";
        satelliteDatas[14].content = "Sometimes Find\nGold At Shop";
    }
    #endregion
    #region PLANET
    /// <summary>
    /// Slot 0 is the starting planet with buyPrice 0, the planet that Awake and LoadData mark
    /// owned. BuyPlanet sets ownership without reading buyPrice.
    /// </summary>
    void InitPlanetInfo()
    {
        planetDatas[0].name = "Planet";
        planetDatas[0].content = "Simple, but\nAddictive";
        planetDatas[0].buyPrice = 0;

        planetDatas[1].name = "BloodSucker";
        planetDatas[1].content = "Heal HP Every\n80 Kills";
        planetDatas[1].buyPrice = 15;

        planetDatas[2].name = "Terminal";
        planetDatas[2].content = "Speed +50%";
        planetDatas[2].buyPrice = 60;

        planetDatas[3].name = "Little Guy";
        planetDatas[3].content = "I'm Not A Moon !!";
        planetDatas[3].buyPrice = 46;

        planetDatas[4].name = "Extra Large Pizza";
        planetDatas[4].content = "With Extra Cheese";
        planetDatas[4].buyPrice = 52;

        planetDatas[5].name = "Coupon";
        planetDatas[5].content = "Can Use Shop\nCost of Production";
        planetDatas[5].buyPrice = 37;

        planetDatas[6].name = "MyWay";
        planetDatas[6].content = "Only One Turret,\nBut Powerful!";
        planetDatas[6].buyPrice = 41;

        planetDatas[7].name = "Stuck";
        planetDatas[7].content = "No Rotation";
        planetDatas[7].buyPrice = 50;

        planetDatas[8].name = "Triplets";
        planetDatas[8].content = "We Are Triplets !";
        planetDatas[8].buyPrice = 35;

        planetDatas[9].name = "Luna";
        planetDatas[9].content = "Has Very Own Moon";
        planetDatas[9].buyPrice = 33;

        planetDatas[10].name = "Cupcake";
        planetDatas[10].content = "No Turrets.\nPeace Out! Has 10 Heart";
        planetDatas[10].buyPrice = 27;

        planetDatas[11].name = "Bit Small";
        planetDatas[11].content = "It's a Bit Small";
        planetDatas[11].buyPrice = 29;

        planetDatas[12].name = "Fat Cat";
        planetDatas[12].content = "It's a Little BIG";
        planetDatas[12].buyPrice = 54;

        planetDatas[13].name = "TANK";
        planetDatas[13].content = "Has 8 Heart";
        planetDatas[13].buyPrice = 44;

        planetDatas[14].name = "Heart";
        planetDatas[14].content = "Ultra Fast,\nBut Has Only 1 Heart";
        planetDatas[14].buyPrice = 60;

        planetDatas[15].name = "Greed";
        planetDatas[15].content = "Can Get More Coin";
        planetDatas[15].buyPrice = 50;
    }

    #endregion
    #endregion

}
