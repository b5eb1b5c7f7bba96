/*
 * Drives the in-game screen's UI. Game code pushes timers, wave number, keys, coins and hearts
 * into it through the static Instance, and it plays DOTween fades and typed messages. Awake sets
 * Instance and applies the saved tutorial, sound and music settings, and OnDisable clears
 * Instance, so callers cannot reach it once the object is disabled. Customize mode freezes time
 * with Time.timeScale = 0, and its exit coroutine restores time after the throw animation ends,
 * then runs a recipe check. Leaving the scene goes through LoadingCorou, and GameOver swaps the
 * play view for the score view, where a rewarded ad pays out a randomly rolled gem count.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class UIManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and cleared in OnDisable; other scripts reach the UI only through this while
    /// the object is enabled.
    /// </summary>
    public static UIManager Instance;
    /// <summary>
    /// Its rect size turns viewport coordinates into canvas coordinates in WorldGetTurret and
    /// WorldTextMessage.
    /// </summary>
    public RectTransform canvasRect;

    #region 씬 게임오브젝트들
    [Header("Scene")]
    [SerializeField] GameObject mainGameObj; //인게임 조이스틱 상위 게임오브젝트
    [SerializeField] CanvasGroup mainGameCanvas; //캔버스그룹
    [SerializeField] GameObject scoreObj; // 스코어창 캔버스오브젝트
    [SerializeField] CanvasGroup scoreCanvas; // 스코워창 캔버스그룹

    [SerializeField] Text leftTimeText;
    [SerializeField] Text waveNumText;
    [SerializeField] Image bloodScreenImage;
    [SerializeField] GameObject changeTurretPopupObj;
    [SerializeField] Image blackScreenImage;
    #endregion

    #region TUTO
    [Header("tuto")]
    [SerializeField] GameObject tutoObj;
    [SerializeField] GameObject tutoPage01;
    [SerializeField] GameObject tutoPage02;
    #endregion

    #region 인게임 UI
    [Header("InGame")]
    public ChangeTurretPopup changeTurretPopup;
    public ScrollTouch touchScreen; //터치용스크린
    [SerializeField] Text inGameCoinText;
    [SerializeField] RectTransform keyImagesTrans;
    [SerializeField] GameObject[] keyImages;
    [SerializeField] GameObject[] keyBlankImages;
    [SerializeField] GameObject[] heartObjs;
    [SerializeField] GameObject[] heartBlankObjs;
    [SerializeField] GameObject heartHalfObj;
    [SerializeField] GameObject pausePopupObj;
    [SerializeField] GameObject chooseOneObj;
    [SerializeField] public Text shopsellerMessageText;

    #endregion

    #region 스코어화면
    [Header("Scores")]
    [SerializeField] Text[] waveScoreTexts;
    [SerializeField] BlinkColorText[] ranksText;       // 1,2,3등 텍스트  
    [SerializeField] BlinkColorText[] scoresText;      // 1,2,3등 웨이브점수 텍스트  
    [SerializeField] Text scoreWaveNumText;
    [SerializeField] Text getGemCountText;
    [SerializeField] GameObject scoreGetGemAdsButton; // 스코어창에서 젬주는 리워드광고 버튼
    [SerializeField] GameObject scoreGotGemAdsButton; // 스코어창에서 젬주는 리워드광고 버튼
    /// <summary>
    /// Both labels get the same rolled gem count in ScoreTextSet.
    /// </summary>
    [SerializeField] Text showADBtnText, showADBtnText2; // 광고 띄우기전 버튼에 넣을 젬숫자 텍스트 두개
    #endregion

    #region 앞단
    [Header("Front")]
    [SerializeField] GameObject touchBlockObj;
    public RectTransform coffeeUFOTrans;
    public Text coffeeMessageText;
    [SerializeField] Text firstKillBossGuideText;

    [Header("custo")]
    [SerializeField] Animator trashAnim;
    [SerializeField] Animator getGemAnimator;
    [SerializeField] GameObject getTurretAnimSrc;
    [SerializeField] GameObject recipeMessageSrc;
    [SerializeField] GameObject numSrc;
    [SerializeField] Transform messageParentTrans;
    [SerializeField] Transform inGameGemPos;
    [SerializeField] Transform scoreGemPos;
    [SerializeField] Transform coinNumTextPos;

    [SerializeField] GameObject soundOn;
    [SerializeField] GameObject soundOff;
    [SerializeField] GameObject musicOn;
    [SerializeField] GameObject musicOff;
    #endregion
    /// <summary>
    /// Gems paid by a finished reward video; ScoreTextSet rerolls it to 3, 5 or 10 each game over,
    /// and GetGemCorou adds it to the player.
    /// </summary>
    int showADGiveGemCount = 3;
    /// <summary>
    /// Lets the first SoundOn call, made from Awake, skip the button click sound; every later
    /// SoundOn plays it.
    /// </summary>
    bool soundFirst = true;

    private void Awake()
    {
        // Assigned before anything else so that calls made later in Awake, and other scripts, can
        // reach this instance.
        Instance = this;

        TouchBlockOff();
        PublicCanvas.Off();

        mainGameObj.SetActive(true);
        scoreObj.SetActive(false);

        // The tutorial opens only when the saved "TutorialWatched" flag is missing or false;
        // TutoWatch is what sets it.
        if (!CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetBool("TutorialWatched", false))
        {
            tutoObj.SetActive(true);
        }
        else
        {
            tutoObj.SetActive(false);
        }

        // Saved settings are applied through the same methods the buttons use, so PlayerInfo, the
        // toggle icons and the audio state all match from the first frame.
        if (PlayerInfo.Instance.myData.isSoundOn)
        {
            SoundOn();
        }
        else
        {
            SoundOff();
        }

        if (PlayerInfo.Instance.myData.isMusicOn)
        {
            MusicOn();
        }
        else
        {
            MusicOff();
        }

        // Start point of the coffee UFO; GameStart slides it from x 1200 to x -1800.
        coffeeUFOTrans.anchoredPosition3D = new Vector3(1200,-800,0);
    }
    public void TutoWatch()
    {
        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetBool("TutorialWatched", true);
    }
    public void TutorialsOn()
    {
        tutoObj.SetActive(true);
        tutoPage01.SetActive(true);
        tutoPage02.SetActive(false);
    }

    private void OnEnable()
    {
        bloodScreenImage.gameObject.SetActive(false);
        changeTurretPopupObj.SetActive(false);
        pausePopupObj.SetActive(false);

        // The banner shows whenever this UI is enabled; GoHome, GameOver and the scene-leaving
        // methods hide it again.
        ADManager.Instance.ShowBanner();
    }
    private void OnDisable()
    {
        Instance = null;
    }
    public void ButtonClickPlay()
    {
        AudioManager.PlayButtonClick();
    }
    public void GameStart()
    {
        PlayerInfo.Instance.LatePlayCountUp();
        GameManager.Instance.GameStart();
        chooseOneObj.SetActive(false);
        // With the COFFEE satellite the UFO crosses the screen over 20 seconds and deactivates
        // when the tween completes; with any other satellite it stays hidden.
        if(PlayerInfo.Instance.myData.selectSatellite == ESATELLITE.COFFEE)
        {
            coffeeUFOTrans.gameObject.SetActive(true);
            coffeeUFOTrans.DOAnchorPosX(-1800, 20).OnComplete(() => {
                coffeeUFOTrans.gameObject.SetActive(false);
            });
        }
        else
        {
            coffeeUFOTrans.gameObject.SetActive(false);
        }
    }
    public void Reset()
    {
        // Reloads the scene at build index 0 rather than a scene named by string.
        SceneManager.LoadScene(0);
    }
    public void GamePause()
    {
        // GameManager.GamePause returns the new paused state, so the popup simply mirrors it: true
        // shows it, false hides it.
        if(GameManager.Instance.GamePause())
        {
            pausePopupObj.SetActive(true);
        }
        else
        {
            pausePopupObj.SetActive(false);
        }
    }
    public void BloodScreenOn()
    {
        if (!bloodScreenImage.gameObject.activeSelf)
        {
            bloodScreenImage.gameObject.SetActive(true);
        }

        // Killing running tweens first means a hit during a flash restarts it from transparent
        // instead of two fades fighting over the color.
        bloodScreenImage.DOKill();
        bloodScreenImage.color = new Color(1, 0, 0, 0);
        // Flashes red up to 60% alpha in 0.1 s, back to clear in 0.1 s, then deactivates the
        // image, about 0.2 s per hit.
        bloodScreenImage.DOColor(new Color(1, 0, 0, 0.6f), 0.1f).OnComplete(() => {

            bloodScreenImage.DOColor(new Color(1, 0, 0, 0), 0.1f).OnComplete(() =>
            {
                bloodScreenImage.gameObject.SetActive(false);
            });
        });
    }

    public void SetLeftTimeText(float time)
    {
        // An exact 0 is the boss signal: the label reads "BOSS" and blinks red and white three
        // times at 0.3 s per step, about 1.8 s in all.
        if(time == 0)
        {
            Color originColor = leftTimeText.color;
            leftTimeText.text = "BOSS";
            leftTimeText.DOColor(myColor.redColor, 0.3f).OnComplete(()=>
            {
                leftTimeText.DOColor(myColor.whiteColor, 0.3f).OnComplete(()=>
                {
                    leftTimeText.DOColor(myColor.redColor, 0.3f).OnComplete(() =>
                    {
                        leftTimeText.DOColor(myColor.whiteColor, 0.3f).OnComplete(() =>
                        {
                            leftTimeText.DOColor(myColor.redColor, 0.3f).OnComplete(() =>
                            {
                                leftTimeText.DOColor(myColor.whiteColor, 0.3f);
                            });
                        });
                    });
                });
            });
        }
        else
        {
            int leftWaveTime = (int)time;
            // Keeps two digits of the fraction as hundredths, e.g. time 12.345 gives 12 and 34 and
            // prints "12:34"; values of 100 or more print more than two digits.
            int leftWave100 = (int)((time - (int)time) * 100);

            leftTimeText.text = string.Format("{0}:{1}", leftWaveTime.ToString("D2"), leftWave100.ToString("D2"));
        }
    }
    public void SetWaveNumText(int num)
    {
        waveNumText.text = string.Format("{0}", num.ToString());
    }
    public void SetSellerMessage(string message, float duration)
    {
        // Stops any typing tween still running and clears the label before the new message starts.
        shopsellerMessageText.DOKill();
        shopsellerMessageText.text = string.Empty;
        StartCoroutine(SellerMessageCorou(message, duration));
    }
    IEnumerator SellerMessageCorou(string message, float duration)
    {
        yield return new WaitForSeconds(0.1f);
        // Typing effectively starts about 0.4 s after the call: 0.1 s here plus the 0.3 s tween
        // delay. TextSoundStart also waits 0.1 + 0.3 s, so its ticks line up.
        shopsellerMessageText.DOText(message, duration).SetEase(Ease.Linear).SetDelay(0.3f);
        StartCoroutine(TextSoundStart(duration, message.Length));
    }
    public void FirstKillBossMessage(string message, float duration)
    {
        firstKillBossGuideText.DOKill();
        firstKillBossGuideText.text = string.Empty;
        StartCoroutine(FirstKillBossMessageCorou(message, duration));
    }
    IEnumerator FirstKillBossMessageCorou(string message, float duration)
    {
        yield return new WaitForSeconds(0.1f);
        firstKillBossGuideText.DOText(message, duration).SetEase(Ease.Linear).SetDelay(0.3f);
        StartCoroutine(TextSoundStart(duration, message.Length));
    }
    /// <summary>
    /// Plays one "ui_text" tick per character spread evenly over duration, e.g. a 20-character
    /// message over 2 s ticks every 0.1 s, 20 times. The leftover time is carried over by
    /// subtraction so ticks don't drift, and at most one tick fires per frame.
    /// </summary>
    IEnumerator TextSoundStart(float duration, float count)
    {
        // Both this wait and the 0.1 s before it use scaled time, so a zero timeScale holds the
        // sound back along with the text.
        yield return new WaitForSeconds(0.3f);

        float intervalTotaltime = 0;
        float intervalTime = duration / count;
        int soundCount = 0;

        while(true)
        {
            intervalTotaltime += Time.deltaTime;
            if(intervalTotaltime >= intervalTime)
            {
                intervalTotaltime -= intervalTime;
                AudioManager.Instance.PlaySFX("ui_text");
                soundCount++;
                if(soundCount >= count)
                {
                    break;
                }
            }

            yield return null;
        }
    }
    /// <summary>
    /// 터렛 맞바꾸기 팝 기능 켜주기
    /// </summary>
    public void CustomizeModeOn()
    {
        GameManager.Instance.CameraFocusPlanet();
        changeTurretPopupObj.SetActive(true);
        // Releases any drag the touch screen is holding so it doesn't stay pressed while time is
        // frozen.
        touchScreen.OnPointerUp(touchScreen.eventDataTemp);
        // Stops scaled game time while the swap popup is open; CustomizeModeOffDirection sets it
        // back to 1.
        Time.timeScale = 0;
    }
    public void CustomizeModeOff()
    {
        // Input stays blocked until the trash animation and cleanup in CustomizeModeOffDirection
        // finish.
        TouchBlockOn();
        StartCoroutine(CustomizeModeOffDirection());
    }
    IEnumerator CustomizeModeOffDirection()
    {
        trashAnim.Play("Throw", 0);
        // One frame passes after Play so the animator reports the "Throw" state; reading it at
        // once would return the previous state's normalizedTime.
        yield return null;
        while(true)
        {
            AnimatorStateInfo info = trashAnim.GetCurrentAnimatorStateInfo(0);
            // normalizedTime reaching 1.0 means one full play of the clip has finished.
            if (info.normalizedTime >= 1.0f)
            {
                break;
            }
            yield return null;
        }
        GameManager.Instance.CameraFocusReset();
        changeTurretPopupObj.SetActive(false);
        // Time resumes before RecipeChecking runs, so the recipe check happens at normal speed.
        Time.timeScale = 1;
        GameManager.Instance.RecipeChecking();
        TouchBlockOff();
    }

    /// <summary>
    /// 실패한 3합이 있을 경우에 재료를 돌려주기 위해 planet에게 지우라는 명령 내리기
    /// </summary>
    public void TryDestroyPlanetTempTurret()
    {
        GameManager.Instance.planet.TempTurretDestroy();
    }

    public void BlackScreenOn()
    {
        blackScreenImage.gameObject.SetActive(true);
        blackScreenImage.color = new Color(0, 0, 0, 0);
        // Fades from clear to opaque black over 0.5 s; BlackScreenOff reverses it and then
        // deactivates the image.
        blackScreenImage.DOColor(Color.black, 0.5f);
    }
    public void BlackScreenOff()
    {
        blackScreenImage.DOColor(new Color(0, 0, 0, 0), 0.5f).OnComplete(() =>
        {
            blackScreenImage.gameObject.SetActive(false);
        });
    }
    public void SetKeyText(int count)
    {
        // The first count slots show a key and the rest show a blank, e.g. count 2 fills slots 0
        // and 1 and blanks slot 2. Count 3 or more fills all three, and 0 or less blanks all. Both
        // arrays need at least 3 entries.
        for (int i = 0; i < 3; ++i)
        {
            if (i - count >= 0)
            {
                keyImages[i].SetActive(false);
                keyBlankImages[i].SetActive(true);
            }
            else
            {
                keyImages[i].SetActive(true);
                keyBlankImages[i].SetActive(false);
            }
        }
    }
    public void SetCoinText(int count)
    {
        if (inGameCoinText)
        {
            inGameCoinText.text = count.ToString();
        }
    }
    public void SetHeartHp(int hp, int hpMax)
    {
        // Each heart holds 2 hp; heartMax rounds hpMax up to whole hearts, e.g. hpMax 5 or 6 gives
        // 3.
        int heartMax = hpMax / 2;
        int heartMaxCulc = hpMax % 2;

        int halfHp = hp / 2;
        int halfHpCulc = hp % 2;

        heartMax = heartMaxCulc == 0 ? heartMax : heartMax + 1;

        // Trace for hp 5 and hpMax 6: slots 0 and 1 are full, slot 2's blank is hidden because hp
        // is odd (i >= heartMax - 1), and the half heart shows. With hp 4, slot 2 shows a blank
        // and slots from 3 up are hidden. heartBlankObjs must be at least as long as heartObjs.
        for (int i = 0; i < heartObjs.Length; i++)
        {
            if (i < halfHp)
            {
                heartObjs[i].SetActive(true);
                heartBlankObjs[i].SetActive(false);
            }

            else
            {
                heartObjs[i].SetActive(false);
                heartBlankObjs[i].SetActive(true);
            }

            if (halfHpCulc == 0)
            {
                if (i >= heartMax)
                {
                    heartBlankObjs[i].SetActive(false);
                }
            }
            else
            {
                if (i >= heartMax - 1)
                {
                    heartBlankObjs[i].SetActive(false);
                }
            }
        }

        // The half heart is one shared object, shown only when hp is odd.
        if (halfHpCulc == 0)
        {
            heartHalfObj.SetActive(false);
        }
        else
        {
            heartHalfObj.SetActive(true);
        }
    }
    public void GoHome()
    {
        Time.timeScale = 1;
        ADManager.Instance.HideBanner();
        PublicCanvas.On();
        StartCoroutine(LoadingCorou());
    }
    IEnumerator LoadingCorou()
    {
        var asyncLoad = SceneManager.LoadSceneAsync("MainUI");

        // Activation is held back for one real-time second so the shared loading canvas stays up
        // even if loading finishes sooner. Real time is used so the wait works whatever timeScale
        // is.
        asyncLoad.allowSceneActivation = false;
        yield return new WaitForSecondsRealtime(1);
        asyncLoad.allowSceneActivation = true;
        PublicCanvas.Off();
    }
    public void GameOver()
    {
        TouchBlockOn();

        // Releases a drag still in progress only when the touch screen has stored pointer data.
        if (touchScreen.eventDataTemp!=null)
        {
            touchScreen.OnPointerUp(touchScreen.eventDataTemp);
        }
        // Cross-fades over 0.2 s: the play UI fades out and is disabled while the score UI fades
        // in from 0, and touch is unblocked only after the score fade completes.
        mainGameCanvas.DOFade(0, 0.2f).OnComplete(() => {
            mainGameObj.SetActive(false);
        });

        scoreObj.SetActive(true);
        scoreCanvas.alpha = 0;
        scoreCanvas.DOFade(1, 0.2f).OnComplete(()=> {
            TouchBlockOff();
        });

        ScoreTextSet();
        ADManager.Instance.ShowInterstitialAd();
        ADManager.Instance.HideBanner();
    }
    private void ScoreTextSet()
    {
        // Per the call's own comment, the result is the rank index the new score reached, or -1
        // when it didn't rank.
        int highScoreNum = PlayerInfo.Instance.SaveHighScore(); // 하이스코어 저장하고, -1이 나오지 않았으면 하이스코어에 든 것.
        if (highScoreNum != -1)
        {
            // Only the reached rank's rank and score texts are enabled, and the others are reset.
            // When the score didn't rank, the blink texts keep their prior state.
            for (int i = 0; i < waveScoreTexts.Length; i++)
            {
                if (highScoreNum == i)
                {
                    ranksText[i].enabled = true;
                    scoresText[i].enabled = true;
                }
                else
                {
                    ranksText[i].enabled = false;
                    ranksText[i].Reset();
                    scoresText[i].enabled = false;
                    scoresText[i].Reset();
                }
            }
        }

        for (int i = 0; i < waveScoreTexts.Length; i++)
        {
            // Every shown slot reads myData.highScore by the same index, so that array needs at
            // least as many entries as waveScoreTexts. Scores print as three digits, e.g. 7 as
            // "007".
            waveScoreTexts[i].text = PlayerInfo.Instance.myData.highScore[i].ToString("D3");
        }

        // 젬 확률때림
        float getProb = UnityEngine.Random.Range(0, 100.0f);
        // Random.Range over floats includes both ends: about 60% of rolls give 3 gems, 25% give 5
        // and 15% give 10, e.g. a roll of 72.4 gives 5.
        if(getProb <= 60.0f)
        {
            showADGiveGemCount = 3;
        }
        else if(getProb <= 85.0f)
        {
            showADGiveGemCount = 5;
        }
        else
        {
            showADGiveGemCount = 10;
        }
        showADBtnText.text = showADGiveGemCount.ToString();
        showADBtnText2.text = showADGiveGemCount.ToString();

        scoreWaveNumText.text = GameManager.Instance.WaveNum.ToString("D2");
        getGemCountText.text = GameManager.Instance.getThisGameGemCount.ToString("D2");
    }
    public void GoMainSceneHome()
    {
        ADManager.Instance.HideBanner();
        Time.timeScale = 1;
        PublicCanvas.On();
        StartCoroutine(LoadingCorou());
    }
    public void GoMainGarageScene()
    {
        ADManager.Instance.HideBanner();
        // The flag is set on the persistent public canvas before loading "MainUI", so that scene
        // can tell the garage was requested.
        PublicCanvas.Instance.isGarage = true;
        Time.timeScale = 1;
        PublicCanvas.On();
        StartCoroutine(LoadingCorou());
    }
    public void RequestShowRewardADS()
    {
        // RewardVideoSuccess is handed in as the callback, so the gem reward depends on the ad
        // manager invoking it.
        ADManager.Instance.ShowRewardedVideo(RewardVideoSuccess);
    }
    private void RewardVideoSuccess()
    {
        getGemAnimator.gameObject.SetActive(true);
        // Swaps the button to its claimed state right away, before the gem animation ends.
        scoreGetGemAdsButton.SetActive(false);
        scoreGotGemAdsButton.SetActive(true);
        // Started by name, so the string must match the coroutine method's name.
        StartCoroutine("GetGemCorou");
    }
    IEnumerator GetGemCorou()
    {
        yield return null;
        while (true)
        {
            AnimatorStateInfo info = getGemAnimator.GetCurrentAnimatorStateInfo(0);
            if (info.normalizedTime >= 1.0f)
            {
                break;
            }
            yield return null;
        }
        // Gems are added only after one full play of the gem animation.
        PlayerInfo.Instance.AddGem(showADGiveGemCount);
        getGemAnimator.gameObject.SetActive(false);
    }

    public void WorldRecipeIconMessage(Vector3 worldPos, ETurret turretType, bool isRemove, int i)
    {
        GameObject obj = Instantiate(recipeMessageSrc, messageParentTrans);
        RectTransform rect = obj.transform as RectTransform;
        rect.localScale = Vector3.one;
        // The position comes from the row index i, 120 units per row down from y 1770, e.g. i = 2
        // gives y 1530.
        rect.anchoredPosition3D = new Vector3(500, 1770 - 120 * i, 0);

        UI_RecipeMessage uirm = obj.GetComponent<UI_RecipeMessage>();
        uirm.SetRecipeMessage(turretType, isRemove);
    }
    public void WorldGetTurret(Vector3 worldPos, ETurret turretType)
    {
        Vector3 viewPos = Camera.main.WorldToViewportPoint(worldPos);
        // Scales viewport coordinates (0 to 1) by the canvas size, e.g. viewport (0.5, 0.25) on a
        // 1080 by 1920 canvas gives (540, 480).
        Vector3 proportionalPosition = new Vector3(canvasRect.rect.width * viewPos.x, canvasRect.rect.height * viewPos.y, 0);
        GameObject obj = Instantiate(getTurretAnimSrc, messageParentTrans);
        RectTransform rect = obj.transform as RectTransform;
        rect.localScale = Vector3.one;
        rect.anchoredPosition3D = proportionalPosition;

        UI_GetTurretAnimation uiGT = obj.GetComponent<UI_GetTurretAnimation>();
        uiGT.SetTurret(turretType);
    }
    public void WorldTextMessage(Vector3 worldPos, string message)
    {
        Vector3 viewPos = Camera.main.WorldToViewportPoint(worldPos);
        Vector3 proportionalPosition = new Vector3(canvasRect.rect.width * viewPos.x, canvasRect.rect.height * viewPos.y, 0);
        GameObject obj = Instantiate(numSrc, messageParentTrans);
        RectTransform rect = obj.transform as RectTransform;
        rect.localScale = Vector3.one;
        // Same mapping as WorldGetTurret, lifted 120 units so the text sits above the world point.
        rect.anchoredPosition3D = proportionalPosition + new Vector3(0, 120, 0);

        UI_GetNumAnimation uiGN = obj.GetComponent<UI_GetNumAnimation>();
        uiGN.SetText(message);
    }
    public void AddGem(int num)
    {
        // With no number prefab assigned, the gem popup is skipped.
        if(numSrc == null)
        {
            return;
        }
        Transform trans;
        // While a game runs the popup appears at the in-game gem counter; otherwise it appears at
        // the score screen's gem counter.
        if (GameManager.Instance.isGameStart)
        {
            trans = inGameGemPos;
        }
        else
        {
            trans = scoreGemPos;
        }

        GameObject obj = Instantiate(numSrc, trans);
        RectTransform rect = obj.transform as RectTransform;
        rect.localScale = Vector3.one;
        rect.anchoredPosition3D = Vector3.zero;

        UI_GetNumAnimation uiGN = obj.GetComponent<UI_GetNumAnimation>();
        uiGN.SetNum(num);
    }
    public void AddCoin(int num)
    {
        if (numSrc == null)
        {
            return;
        }
        GameObject obj = Instantiate(numSrc, coinNumTextPos);
        RectTransform rect = obj.transform as RectTransform;
        rect.localScale = Vector3.one;
        rect.anchoredPosition3D = Vector3.zero;

        UI_GetNumAnimation uiGN = obj.GetComponent<UI_GetNumAnimation>();
        uiGN.SetNum(num);
    }
    public void TouchBlockOn()
    {
        // A null check guards the block object, so these calls do nothing when it is not assigned.
        if (touchBlockObj)
        {
            touchBlockObj.SetActive(true);
        }
    }
    public void TouchBlockOff()
    {
        if (touchBlockObj)
        {
            touchBlockObj.SetActive(false);
        }
    }
    public void SoundOn()
    {
        PlayerInfo.Instance.SoundOn();
        if (soundOn)
        {
            // When sound is on, the soundOn object is hidden and the soundOff object shown;
            // SoundOff does the reverse. Either icon may be unassigned.
            soundOn.SetActive(false);
        }
        if (soundOff)
        {
            soundOff.SetActive(true);
        }
        

        AudioManager.Instance.SFXStart();
        if(!soundFirst)
        {
            AudioManager.PlayButtonClick();
        }
        else
        {
            soundFirst = false;
        }
    }
    public void SoundOff()
    {
        PlayerInfo.Instance.SoundOff();
        if (soundOn)
        {
            soundOn.SetActive(true);
        }
        if (soundOff)
        {
            soundOff.SetActive(false);
        }

        AudioManager.Instance.SFXStop();
    }
    public void MusicOn()
    {
        PlayerInfo.Instance.MusicOn();
        if (musicOn)
        {
            musicOn.SetActive(false);
        }
        if (musicOff)
        {
            musicOff.SetActive(true);
        }

        // Resumes paused music if UnPauseBGM reports success; otherwise "bgm2" is started fresh.
        if (BGMManager.Instance.UnPauseBGM())
        {

        }
        else
        {
            BGMManager.Instance.PlayBGM("bgm2");
        }

        // The volume is set to 0.6 on every MusicOn call, whichever branch ran.
        BGMManager.Instance.masterVolume = 0.6f;
    }
    public void MusicOff()
    {
        PlayerInfo.Instance.MusicOff();
        if (musicOn)
        {
            musicOn.SetActive(true);
        }
        if (musicOff)
        {
            musicOff.SetActive(false);
        }
        // Only pauses the track, so a later MusicOn can resume it through UnPauseBGM.
        BGMManager.Instance.PauseBGM();
    }
}
