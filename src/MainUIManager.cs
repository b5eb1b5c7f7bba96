/*
 * Runs the menu scene's UI. Awake builds the planet, satellite and turret slot grids from prefabs,
 * applies the saved sound and music settings, and fills the gem and in-app displays from
 * PlayerInfo.Instance. Moving between the main, garage, high score and credits panels is a
 * cross-fade: the outgoing CanvasGroup fades to 0 and deactivates its object when the tween
 * completes, while the incoming one is activated, has pending tweens killed and fades from 0 to 1.
 * Inside the garage, the planet, satellite, turret preview and in-app tabs switch the same way and
 * also move, reorder and highlight their tab buttons. Slot highlights are recomputed from the
 * player's saved selections, and GameStart loads the game scene only on a press made while the
 * buff check popup is already open.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;

using CodeStage.AntiCheat.ObscuredTypes;

public class MainUIManager : MonoBehaviour
{
	/// <summary>
	/// Assigned in Awake with no duplicate check, so the instance that woke last is the one other
	/// scripts reach.
	/// </summary>
	public static MainUIManager Instance;

	/// <summary>
	/// MainToGarage passes it the selected planet's integer enum value.
	/// </summary>
	public CameraGoTarget camGoTarget;

	[Header("PlanetSlot")]
	public Transform gridTrans;
	[SerializeField]
	private GameObject planetSlotSrc;

	[Header("MoonSlot")]
	public Transform moonGridTrans;
	[SerializeField]
	private GameObject moonSlotSrc;
	[SerializeField]
	private GameObject moonPositionObj;

	[Header("PreviewSlot")]
	public GameObject planetInfoObj;
	[SerializeField]
	private GameObject turretSlot;

	[SerializeField]
	private Transform turretSlotGridTrans;


	[Header("Main")]
	[SerializeField]
	private GameObject adsButton;

	// rate
	[SerializeField]
	private GameObject ratePopupObj;
	[SerializeField]
	private CanvasGroup ratePopupCanvas;
	[SerializeField]
	private GameObject ratePopObj;

	[Header("UI Depth")]
	[SerializeField]
	private GameObject mainObj;
	[SerializeField]
	private CanvasGroup mainCanvas;
	[SerializeField]
	private GameObject garageObj;
	[SerializeField]
	private CanvasGroup garageCanvas;
	[SerializeField]
	private GameObject highScoreObj;
	[SerializeField]
	private CanvasGroup	highScoreCanvas;
	[SerializeField]
	private GameObject creditsObj;
	[SerializeField]
	private CanvasGroup creditsCanvas;

	[Header("Btn")]
	// 게임 시작 버튼
	[SerializeField]
	private GameObject playButtonActiveObj;
	[SerializeField]
	private GameObject playButtonInActiveObj;

	[Header("GarageScrollObj")]
	[SerializeField]
	private GameObject planetScrollObj;
	[SerializeField]
	private CanvasGroup planetScrollCanvas;
	[SerializeField]
	private GameObject moonScrollObj;
	[SerializeField]
	private CanvasGroup	moonScrollCanvas;
	[SerializeField]
	private GameObject inappScrollObj;
	[SerializeField]
	private CanvasGroup inappScrollCanvas;

	[SerializeField]
	private GameObject previewTurretScrollObj;
	[SerializeField]
	private CanvasGroup previewTurretScrollCanvas;

	// private inapp button & restore
	[SerializeField]
	private GameObject inappButtonObj;
	[SerializeField]
	private GameObject unInappButtonObj;

	// 스크롤 버튼들
	[SerializeField]
	private Transform planetscrollBtnTrans;
	[SerializeField]
	private GameObject planetScrollBtnBlackObj;
	[SerializeField]
	private Transform moonScrollBtnTrans;
	[SerializeField]
	private GameObject moonScrollBtnBlackObj;
	[SerializeField]
	private Transform previewScrollBtnTrans;
	[SerializeField]
	private GameObject previewScrollBtnBlackObj;

	// buff check
	[SerializeField]
	private GameObject buffcheckPopupPopObj;
	[SerializeField]
	private GameObject buffcheckPopupObj;
	[SerializeField]
	private CanvasGroup buffcheckPopupCanvas;

	[Header("GarageScene")]

	// cant buy popup
	[SerializeField]
	private GameObject cantBuyPopupObj;

	// 행성 이름 텍스트
	[SerializeField]
	private Text planetNameText;
	// 행성 하트량 텍스트
	[SerializeField]
	private Text planetHeartCountText;
	// 위성 이름
	[SerializeField]
	private Text moonNameText;
	// 보석 텍스트
	[SerializeField]
	private Text gemText;

	[Header("HighScore")]
	[SerializeField]
	private Text[] highScoreTexts;


	[Header("PlanetMapObj")]
	[SerializeField]
	private GameObject planetsObjs;

	// sound music
	[SerializeField]
	private GameObject soundOn;
	[SerializeField]
	private GameObject soundOff;
	[SerializeField]
	private GameObject musicOn;
	[SerializeField]
	private GameObject musicOff;


	[SerializeField]
	private GameObject inappCoffee;
	[SerializeField]
	private GameObject inappCoffeeSoldout;


	[SerializeField]
	private GameObject touchBlockObj;

	/// <summary>
	/// Filled by Awake in EPlanet order; RefreshPlanetSlot walks it to mark the selected planet as
	/// used and every other planet as unused.
	/// </summary>
	[SerializeField]
	private List<PlanetSlot> planetSlotList = new List<PlanetSlot>();
	[SerializeField]
	private List<MoonSlot> moonSlotList = new List<MoonSlot>();

	/// <summary>
	/// Display order of the satellite slots: COFFEE first, then every other ESATELLITE value in
	/// enum order, each value once.
	/// </summary>
	private List<ESATELLITE> satelliteOrderList = new List<ESATELLITE>();

	/// <summary>
	/// Stays true until the first SoundOn call, which is the one Awake makes when applying saved
	/// settings, so that call plays no click.
	/// </summary>
	private bool soundFirst = true;


	private void Awake()
	{
		// Awake runs before OnEnable and Start, so the slot lists built here already exist when
		// OnEnable's PlanetScrollOn and Start's RefreshMoonSlot walk them.
		Instance = this;

        cantBuyPopupObj.SetActive(false);
		moonNameText.gameObject.SetActive(false);
		moonPositionObj.SetActive(false);
        // This method has not filled moonSlotList yet, so the coffee purchase and sold-out toggle
        // is the part that matters here; the moon slots built below set their own used state.
        InAppRefresh();
        SetGemText(PlayerInfo.Instance.SHOWGEM);

        // 처음에 16개 붙여놓음
        if (planetSlotSrc)
        {
            // Builds one slot per EPlanet value.
            for (int i = 0; i < (int)EPlanet.END; i++)
            {
                GameObject obj = Instantiate(planetSlotSrc, gridTrans);
                Transform objTrans = obj.transform;
                objTrans.localScale = Vector3.one;
                PlanetSlot slotObj = obj.GetComponent<PlanetSlot>();
                if (slotObj)
                {
                    slotObj.SetPlanet((EPlanet)i);
                    // Only the saved planet is marked used at build time; the rest keep whatever
                    // state the prefab starts with until RefreshPlanetSlot runs.
                    if (PlayerInfo.Instance.myData.selectPlanet == (EPlanet)i)
                    {
                        slotObj.ThisUsed();
                    }
                    planetSlotList.Add(slotObj);
                }
            }
        }

		// 위성 순서
		satelliteOrderList.Add(ESATELLITE.COFFEE);  // 커피는 가장 앞
		// The Contains check skips COFFEE because it was already added. If the enum has values 0
		// through 4 and COFFEE is 3, the order becomes 3, 0, 1, 2, 4.
		for (int i = 0; i < (int)ESATELLITE.END; i++)
		{
			if (!satelliteOrderList.Contains((ESATELLITE)i))
			{
				satelliteOrderList.Add((ESATELLITE)i);
			}
		}

        // 처음에 위성 상자도 15개 붙여놓음
        if (moonSlotSrc)
        {
            for (int i = 0; i < satelliteOrderList.Count; i++)
            {
                GameObject obj = Instantiate(moonSlotSrc, moonGridTrans);
                Transform objTrans = obj.transform;
                objTrans.localScale = Vector3.one;

                MoonSlot slotObj = obj.GetComponent<MoonSlot>();
                if (slotObj)
                {
                    // The used state is set before SetMoon assigns the satellite type, and it is
                    // based on satelliteOrderList rather than the loop index.
                    if (PlayerInfo.Instance.myData.selectSatellite == satelliteOrderList[i])
                    {
                        slotObj.ThisUsed();
                    }
                    else
                    {                        
                        slotObj.ThisUnUsed();
                    }          
                    moonSlotList.Add(slotObj);
                    slotObj.SetMoon(satelliteOrderList[i]);
                }
            }
        }

        // 터렛 상자 22개 붙여넣기
        if (turretSlot)
		{
			// 터렛 상자 22개
			for (int i = 0; i < 22; i++)
			{
				// Each index 0 to 21 is cast directly to ETurret, so slot order follows the enum's
				// numeric values.
				GameObject obj = Instantiate(turretSlot, turretSlotGridTrans);
				Transform objTrans = obj.transform;
				objTrans.localScale = Vector3.one;
				TurretSlot slotObj = obj.GetComponent<TurretSlot>();

				slotObj.SetTurret((ETurret)i);
			}
		}

		// 사운드 설정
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

		// The touch blocker starts hidden; only TouchBlockOn shows it again.
		TouchBlockOff();
	}

	public void Reset()
	{
		// Deletes all ObscuredPrefs data and clears the PlayerInfo singleton reference, then
		// reloads build index 1 so that player state is built again from empty storage.
		ObscuredPrefs.DeleteAll();
		PlayerInfo.Instance = null;

		SceneManager.LoadScene(1);
	}

	/// <summary>
	/// Runs every time this object is activated. It snaps back to the main panel without fades,
	/// hides the garage and popup objects, and selects the planet tab.
	/// </summary>
	private void OnEnable()
	{
		highScoreObj.SetActive(false);
		garageObj.SetActive(false);
        mainObj.SetActive(true);
		planetsObjs.SetActive(false);
		buffcheckPopupObj.SetActive(false);
		inappScrollObj.SetActive(false);

		// 인앱 버튼, 리스토어 버튼 온오프
		if (inappButtonObj)
		{
			inappButtonObj.SetActive(true);
		}

		if(unInappButtonObj)
		{
			unInappButtonObj.SetActive(false);
		}

		PlanetScrollOn();

		// Sets the ads button's visibility from the saved remove-ads flag each time the menu is
		// enabled.
		CheckRemoveADS();
	}

	private void Start()
	{
		// 위성 슬롯들 체크
		foreach(MoonSlot moonSlot in moonSlotList)
		{
			// Calls SelectThis on the slot matching the saved satellite; RefreshMoonSlot then sets
			// the used state of every slot.
			if(moonSlot.mySatelliteType == PlayerInfo.Instance.myData.selectSatellite)
			{
				moonSlot.SelectThis();
			}
		}        

        RefreshMoonSlot();

		// Set by the game's garage button (UIManager.GoMainGarageScene): open on the garage.
		if (PublicCanvas.Instance.isGarage)
		{
			// The flag is cleared before switching, so it opens the garage only once and later
			// openings start on the main panel.
			PublicCanvas.Instance.isGarage = false;
			MainToGarage();
		}

		if (!PlayerInfo.Instance.myData.isRemoveADS)
		{
            Percent.CrossPromotion.showAds();
		}

		// PlayerInfo decides whether the popup is due; this method only opens it.
		if (PlayerInfo.Instance.RequestRatePopup())
		{
			RateUsPopOpen();
		}
    }

	/// <summary>
	/// Opens the store listing, then closes the popup, and the close plays the click sound.
	/// </summary>
	public void RateUsYes()
	{
		Application.OpenURL("market://details?id=com.example.turretzplanetz");
		RateUsPopClose();
	}

	/// <summary>
	/// The fade lasts 0.2 s and the shrink to 0.4 lasts 0.3 s. The object is deactivated only when
	/// the shrink completes, so it is already transparent by then.
	/// </summary>
	public void RateUsPopClose()
	{
		AudioManager.PlayButtonClick();
		ratePopupCanvas.DOFade(0.0f, 0.2f);
		ratePopObj.transform.DOScale(0.4f, 0.3f).OnComplete(delegate
		{
			ratePopupObj.SetActive(false);
		});
	}

	/// <summary>
	/// Alpha 0 and scale 0.4 are set before tweening, so every open animates from the same starting
	/// state no matter how the last close ended.
	/// </summary>
	public void RateUsPopOpen()
	{
		ratePopupObj.SetActive(true);
		ratePopupCanvas.alpha = 0.0f;
		ratePopupCanvas.DOFade(1.0f, 0.2f);

		ratePopObj.transform.localScale = Vector3.one * 0.4f;
		ratePopObj.transform.DOScale(1.0f, 0.3f);
	}

	public void CheckRemoveADS()
	{
		if (PlayerInfo.Instance.myData.isRemoveADS)
		{
			adsButton.SetActive(false);
		}
		else
		{
			adsButton.SetActive(true);
		}
	}

	public void BuyNOADS()
	{
		IapManager.Instance.BuyNoADS();
	}

	public void ButtonClickSound()
	{
		AudioManager.PlayButtonClick();
	}

	/// <summary>
	/// The main panel stays visible while it fades out over 0.2 s, and the garage fades in over the
	/// same time. The planet map and moon position objects appear immediately.
	/// </summary>
	public void MainToGarage()
	{
		mainCanvas.DOFade(0.0f, 0.2f).OnComplete(delegate
		{
			mainObj.SetActive(false);
		});

		garageObj.SetActive(true);
		garageCanvas.DOKill(); // a fade-out still pending here would hide it again
		garageCanvas.alpha = 0.0f;
		garageCanvas.DOFade(1.0f, 0.2f);
		planetsObjs.SetActive(true);
		moonPositionObj.SetActive(true);

		camGoTarget.Find((int)PlayerInfo.Instance.myData.selectPlanet);

		// 해금 여부 체크한 게임 시작버튼 설정
		if (PlayerInfo.Instance.IsHavePlanet(PlayerInfo.Instance.myData.selectPlanet))
		{
			PlayButtonActive();
		}
		else
		{
			PlayButtonInActive();
		}

		RefreshPlanetSlot();
	}

	public void GarageToMain()
	{
		// This mirrors MainToGarage, except that the planet map and moon position objects are
		// hidden at once rather than faded.
		garageCanvas.DOFade(0.0f, 0.2f).OnComplete(delegate
		{
			garageObj.SetActive(false);
		});

		mainObj.SetActive(true);
		mainCanvas.DOKill();
		mainCanvas.alpha = 0.0f;
		mainCanvas.DOFade(1.0f, 0.2f);
		planetsObjs.SetActive(false);
		moonPositionObj.SetActive(false);
	}

	public void MainToHighScore()
	{
		mainCanvas.DOFade(0.0f, 0.2f).OnComplete(delegate
		{
			mainObj.SetActive(false);
		});

		highScoreObj.SetActive(true);
		highScoreCanvas.DOKill();
		highScoreCanvas.alpha = 0.0f;
		highScoreCanvas.DOFade(1.0f, 0.2f);

		SetHighScoreText();
	}

	public void HighScoreToMain()
	{
		highScoreCanvas.DOFade(0.0f, 0.2f).OnComplete(delegate
		{
			highScoreObj.SetActive(false);
		});

		mainObj.SetActive(true);
		mainCanvas.DOKill();
		mainCanvas.alpha = 0.0f;
		mainCanvas.DOFade(1.0f, 0.2f);
	}

	/// <summary>
	/// Text i shows highScore[i]. The format "D3" pads to three digits, so 7 becomes "007", 42
	/// becomes "042" and 1234 stays "1234".
	/// </summary>
	private void SetHighScoreText()
	{
        for(int i=0; i<highScoreTexts.Length; i++)
        {
            highScoreTexts[i].text = PlayerInfo.Instance.myData.highScore[i].ToString("D3");
        }
	}

    /// <summary>
    /// Credits are layered over the high score panel, which stays active. CreditToHighScore
    /// therefore only needs to fade the credits out.
    /// </summary>
    public void HighScoreToCredit()
    {
        creditsObj.SetActive(true);
        creditsCanvas.DOKill();
        creditsCanvas.alpha = 0.0f;
        creditsCanvas.DOFade(1.0f, 0.2f);
	}

	public void CreditToHighScore()
	{
        creditsCanvas.DOFade(0.0f, 0.2f).OnComplete(delegate
        {
            creditsObj.SetActive(false);
        });
	}

    public void GameStart()
    {
		// Play 버튼을 한번 누르면 팝업이 나타나고, 팝업창에서 누르면 플레이함.
		if (!buffcheckPopupObj.activeSelf)
		{
			BuffCheckPopupOpen();
			AudioManager.Instance.PlaySFX("ui_popup_open");
		}
		else
		{
			AudioManager.Instance.PlaySFX("ui_btn_play");
			// Player data is saved here, before the scene load coroutine starts.
			PlayerInfo.Instance.SaveData();
			
			PublicCanvas.On();
			StartCoroutine(LoadingCorou());
        }
	}
	
	/// <summary>
	/// Realtime waits ignore Time.timeScale. The load starts after 0.25 s with activation held
	/// back, then activation is allowed 1 s later, so the game scene appears no sooner than about
	/// 1.25 s after the press even if loading finishes earlier.
	/// </summary>
	IEnumerator LoadingCorou()
	{
		yield return new WaitForSecondsRealtime(0.25f);
		AsyncOperation asyncLoad= SceneManager.LoadSceneAsync("MainGame");
        
        asyncLoad.allowSceneActivation = false;

        yield return new WaitForSecondsRealtime(1f);
		asyncLoad.allowSceneActivation = true;
    }

	/// <summary>
	/// The play button's yoyo loop of -1 repeats forever until BuffCheckPopupClose kills it.
	/// </summary>
	public void BuffCheckPopupOpen()
	{
		buffcheckPopupCanvas.alpha = 0.0f;
		buffcheckPopupCanvas.DOFade(1.0f, 0.15f);
		buffcheckPopupObj.SetActive(true);
		buffcheckPopupPopObj.transform.localScale = 0.6f * Vector3.one;
		buffcheckPopupPopObj.transform.DOScale(1.0f, 0.3f).SetEase(Ease.OutBounce);
		playButtonActiveObj.transform.DOScale(1.08f, 0.3f).SetLoops(-1, LoopType.Yoyo);
	}

	public void BuffCheckPopupClose()
	{
		// The panel shrinks over 0.2 s. The canvas fade starts 0.05 s in and lasts 0.1 s, so it is
		// fully transparent at 0.15 s, before the object is deactivated at 0.2 s.
		buffcheckPopupPopObj.transform.DOScale(0.3f, 0.2f).SetEase(Ease.OutCubic).OnComplete(delegate
		{
			buffcheckPopupObj.SetActive(false);
		});
		AudioManager.Instance.PlaySFX("ui_btn_click01");
		buffcheckPopupCanvas.DOFade(0.0f, 0.1f).SetDelay(0.05f);

		// Killing without completing leaves the scale wherever the yoyo stopped, so the scale is
		// reset to 1 on the next line.
		playButtonActiveObj.transform.DOKill(false);
		playButtonActiveObj.transform.localScale = Vector3.one;
	}

	/// <summary>
	/// Each tab switch follows the same pattern. The chosen tab's button is raised to y 99 while
	/// the others sit at y 82, it is moved to draw last, and its black overlay is turned on. The
	/// other scroll panels fade out only if they are active.
	/// </summary>
	public void MoonScrollOn()
	{
		// 다른 버튼 지우기
		if(planetScrollObj.activeSelf)
		{
			planetScrollCanvas.DOFade(0.0f, 0.2f).OnComplete(delegate
			{
				planetScrollObj.SetActive(false);
			});
		}

		if(previewTurretScrollObj.activeSelf)
		{
			previewTurretScrollCanvas.DOFade(0.0f, 0.2f).OnComplete(delegate
			{
				previewTurretScrollObj.SetActive(false);
			});
		}


		// 달데이터 UI 켜기
		moonScrollObj.SetActive(true);
		moonScrollCanvas.DOKill(); // a fade-out still pending here would hide it again
		moonScrollCanvas.alpha = 0.0f;
		moonScrollCanvas.DOFade(1.0f, 0.2f);

		// 위치 바꾸기
		planetscrollBtnTrans.localPosition = new Vector3(-427.0f, 82.0f, 0.0f);
		moonScrollBtnTrans.localPosition = new Vector3(-142.9f, 99.0f, 0.0f);
		previewScrollBtnTrans.localPosition = new Vector3(150f, 82.0f, 0.0f);
	
		// 트랜스폼 순서 바꾸기
		moonScrollBtnTrans.SetAsLastSibling();

		// 블랙 on off
		planetScrollBtnBlackObj.SetActive(false);
		previewScrollBtnBlackObj.SetActive(false);
		moonScrollBtnBlackObj.SetActive(true);

		// 인앱 버튼, 리스토어 버튼 온오프
		if (inappButtonObj)
		{
			inappButtonObj.SetActive(true);
		}

		if (unInappButtonObj)
		{
			unInappButtonObj.SetActive(false);
		}

		// 인앱 창이 꺼짐
		if (inappScrollObj.activeSelf)
		{
			inappScrollCanvas.DOFade(0.0f, 0.2f).OnComplete(delegate
			{
				inappScrollObj.SetActive(false);
			});
		}


		// 인앱 버튼, 리스토어 버튼 온오프
		if (inappButtonObj)
		{
			inappButtonObj.SetActive(true);
		}

		if (unInappButtonObj)
		{
			unInappButtonObj.SetActive(false);
		}

		RefreshMoonSlot();
	}

	/// <summary>
	/// The planet tab. OnEnable and InAppScrollOff both land here, and it ends by marking the
	/// selected planet's slot.
	/// </summary>
	public void PlanetScrollOn()
	{
		// 다른 버튼 지우기
		if (moonScrollObj.activeSelf)
		{
			moonScrollCanvas.DOFade(0.0f, 0.2f).OnComplete(delegate
			{
				moonScrollObj.SetActive(false);
			});
		}

		if (previewTurretScrollObj.activeSelf)
		{
			previewTurretScrollCanvas.DOFade(0.0f, 0.2f).OnComplete(delegate
			{
				previewTurretScrollObj.SetActive(false);
			});
		}

		// 행성 데이터 UI 켜기
		planetScrollObj.SetActive(true);
		planetScrollCanvas.DOKill();
		planetScrollCanvas.alpha = 0.0f;
		planetScrollCanvas.DOFade(1.0f, 0.2f);

		// 트랜스폼 순서 바꾸기
		planetscrollBtnTrans.SetAsLastSibling();

		// 위치 바꾸기
		planetscrollBtnTrans.localPosition = new Vector3(-427.0f, 99.0f, 0.0f);
		moonScrollBtnTrans.localPosition = new Vector3(-142.9f, 82.0f, 0.0f);
		previewScrollBtnTrans.localPosition = new Vector3(150f, 82.0f, 0.0f);

		// 블랙 on off
		moonScrollBtnBlackObj.SetActive(false);
		planetScrollBtnBlackObj.SetActive(true);
		previewScrollBtnBlackObj.SetActive(false);

		// 인앱 창이 꺼짐
		if (inappScrollObj.activeSelf)
		{
			inappScrollCanvas.DOFade(0.0f, 0.2f).OnComplete(delegate
			{
				inappScrollObj.SetActive(false);
			});
		}

		// 인앱 버튼, 리스토어 버튼 온오프
		if (inappButtonObj)
		{
			inappButtonObj.SetActive(true);
		}

		if (unInappButtonObj)
		{
			unInappButtonObj.SetActive(false);
		}

		RefreshPlanetSlot();
	}

	/// <summary>
	/// Every tab button is lowered and no overlay is shown. The in-app and restore buttons swap,
	/// and the planet button is moved to first sibling so that it draws beneath the others.
	/// </summary>
	public void InAppScrollOn()
	{
		// 위치 바꾸기
		planetscrollBtnTrans.localPosition = new Vector3(-427.0f, 82.0f, 0.0f);
		moonScrollBtnTrans.localPosition = new Vector3(-142.9f, 82.0f, 0.0f);
		previewScrollBtnTrans.localPosition = new Vector3(150f, 82.0f, 0.0f);

		// 블랙 on off
		planetScrollBtnBlackObj.SetActive(false);
		moonScrollBtnBlackObj.SetActive(false);
		previewScrollBtnBlackObj.SetActive(false);

		// 인앱 버튼, 리스토어 버튼 온오프
		if (inappButtonObj)
		{
			inappButtonObj.SetActive(false);
		}

		if (unInappButtonObj)
		{
			unInappButtonObj.SetActive(true);
		}

		// 인앱 창 켜기
		inappScrollObj.SetActive(true);
		inappScrollCanvas.DOKill();
		inappScrollCanvas.alpha = 0.0f;
		inappScrollCanvas.DOFade(1.0f, 0.2f);


		// 다른 버튼 지우기
		if (moonScrollObj.activeSelf)
		{
			moonScrollCanvas.DOFade(0.0f, 0.2f).OnComplete(delegate
			{
				moonScrollObj.SetActive(false);
			});
		}

		if (planetScrollObj.activeSelf)
		{
			planetScrollCanvas.DOFade(0.0f, 0.2f).OnComplete(delegate
			{
				planetScrollObj.SetActive(false);
			});
		}

		if (previewTurretScrollObj.activeSelf)
		{
			previewTurretScrollCanvas.DOFade(0.0f, 0.2f).OnComplete(delegate
			{
				previewTurretScrollObj.SetActive(false);
			});
		}

		// 트랜스폼 순서 바꾸기
		planetscrollBtnTrans.SetAsFirstSibling();
	}

	/// <summary>
	/// The turret preview tab. Its button is the one raised to y 99 and drawn last.
	/// </summary>
	public void PreviewScrollOn()
	{
		// 다른 버튼 지우기
		if (moonScrollObj.activeSelf)
		{
			moonScrollCanvas.DOFade(0.0f, 0.2f).OnComplete(delegate
			{
				moonScrollObj.SetActive(false);
			});
		}

		if (planetScrollObj.activeSelf)
		{
			planetScrollCanvas.DOFade(0.0f, 0.2f).OnComplete(delegate
			{
				planetScrollObj.SetActive(false);
			});
		}

		previewTurretScrollObj.SetActive(true);
		previewTurretScrollCanvas.DOKill();
		previewTurretScrollCanvas.alpha = 0.0f;
		previewTurretScrollCanvas.DOFade(1.0f, 0.2f);

		// 위치 바꾸기
		planetscrollBtnTrans.localPosition = new Vector3(-427.0f, 82.0f, 0.0f);
		moonScrollBtnTrans.localPosition = new Vector3(-142.9f, 82.0f, 0.0f);
		previewScrollBtnTrans.localPosition = new Vector3(150f, 99.0f, 0.0f);

		// 트랜스폼 순서 바꾸기
		previewScrollBtnTrans.SetAsLastSibling();

		planetScrollBtnBlackObj.SetActive(false);
		moonScrollBtnBlackObj.SetActive(false);
		previewScrollBtnBlackObj.SetActive(true);

		// 인앱 버튼, 리스토어 버튼 온오프
		if (inappButtonObj)
		{
			inappButtonObj.SetActive(true);
		}

		if (unInappButtonObj)
		{
			unInappButtonObj.SetActive(false);
		}

		// 인앱 창이 꺼짐
		if (inappScrollObj.activeSelf)
		{
			inappScrollCanvas.DOFade(0.0f, 0.2f).OnComplete(delegate
			{
				inappScrollObj.SetActive(false);
			});
		}
		// 인앱 버튼, 리스토어 버튼 온오프
		if (inappButtonObj)
		{
			inappButtonObj.SetActive(true);
		}

		if (unInappButtonObj)
		{
			unInappButtonObj.SetActive(false);
		}

		RefreshMoonSlot();
	}	

	public void InAppScrollOff()
	{
		inappScrollObj.SetActive(true);
		inappScrollCanvas.alpha = 0.0f;
		inappScrollCanvas.DOFade(1.0f, 0.2f);

		inappScrollCanvas.DOFade(0.0f, 0.2f).OnComplete(delegate
		{
			inappScrollObj.SetActive(false);
		});

		// 스크롤 전환
		PlanetScrollOn();
	}

	/// <summary>
	/// Every slot is compared with the saved planet; a match gets ThisUsed and the rest get
	/// ThisUnUsed, so duplicates of the same planet would all be marked used.
	/// </summary>
	public void RefreshPlanetSlot()
	{
		foreach(PlanetSlot planetSlot in planetSlotList)
		{
			// 유저에게 선택된 것 On
			if (planetSlot.myPlanetType == PlayerInfo.Instance.myData.selectPlanet)
			{
				planetSlot.ThisUsed();
			}
			else
			{
				planetSlot.ThisUnUsed();
			}
		}
	}

	public void RefreshMoonSlot()
	{
		foreach (MoonSlot moonSlot in moonSlotList)
		{
			// 유저가 선택했으면 On
			if (moonSlot.mySatelliteType == PlayerInfo.Instance.myData.selectSatellite)
			{
				moonSlot.ThisUsed();
			}
			else
			{
				moonSlot.ThisUnUsed();
			}
		}
	}

	/// <summary>
	/// The heart count is halved with integer division, so 7 hearts show "x 3" and 1 heart shows "x
	/// 0".
	/// </summary>
	public void SetPlanetInfo(EPlanet planetType, int heartCount)
	{
		PlanetData planetData = PlayerInfo.Instance.GetPlanetData(planetType);

		planetNameText.text = planetData.name;

		heartCount = heartCount / 2;        // 두개는 안뜨게
		planetHeartCountText.text = string.Format("x {0}", heartCount);
	}

	public void SetGemText(int count)
	{
		gemText.text = count.ToString();
	}

	/// <summary>
	/// Awake hides the name text, so the first call makes it visible and later calls only change
	/// the text.
	/// </summary>
	public void SetMoonName(string name)
	{
		if(!moonNameText.gameObject.activeSelf)
		{
			moonNameText.gameObject.SetActive(true);
		}

		moonNameText.text = name;
	}

	/// <summary>
	/// The active and inactive play buttons are kept mutually exclusive, with exactly one shown.
	/// </summary>
	public void PlayButtonActive()
	{
		playButtonActiveObj.SetActive(true);
		playButtonInActiveObj.SetActive(false);
	}

	public void PlayButtonInActive()
	{
		playButtonActiveObj.SetActive(false);
		playButtonInActiveObj.SetActive(true);
	}

	/// <summary>
	/// The achievement check runs right after the page is requested, whatever happens in the
	/// browser.
	/// </summary>
	public void OpenFaceBook()
	{
		Application.OpenURL("https://www.facebook.com/examplestudio");

		PlayerInfo.Instance.AchievementFacebookLikeCheck();
	}

	public void OpenYoutube()
	{
		Application.OpenURL("https://www.youtube.com/channel/EXAMPLE_CHANNEL_ID");
	}

	public void MoreGames()
	{
		Application.OpenURL("https://play.google.com/store/apps/dev?id=EXAMPLE_DEVELOPER_ID");
	}

	public void CantBuyPopupOn()
	{
		AudioManager.Instance.PlaySFX("ui_popup_open");
		cantBuyPopupObj.SetActive(true);
	}

	public void ShowLeaderBoard()
	{
		SocialPlatformManager.Instance.ShowLeaderBoard();
	}

	public void SelfBadge()
	{
        Application.OpenURL("market://details?id=com.example.turretz");
	}

	public void RequestRestore()
	{
		IapManager.Instance.MakeAndroidRestore();
	}

	/// <summary>
	/// While sound is on, the soundOff object is shown and soundOn is hidden; SoundOff swaps them.
	/// The null checks let either object be unassigned.
	/// </summary>
	public void SoundOn()
	{
		PlayerInfo.Instance.SoundOn();

		if (soundOn)
		{
			soundOn.SetActive(false);
		}

		if(soundOff)
		{
			soundOff.SetActive(true);
		}

		// SFX are started before the click plays, so the click is audible when sound is switched
		// back on.
		AudioManager.Instance.SFXStart();

		// 첫번째로 실행되는 SoundOn은 건너뛰도록 함
		if(soundFirst)
		{
			soundFirst = false;
		}
		else
		{
			AudioManager.PlayButtonClick();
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

		// BGM이 처음도 아닌데 BGM이 안뜨고있으면 Play 해줌
		if (BGMManager.Instance.UnPauseBGM())		// 이건 퍼즈 상태인지만 판단해줌
		{
			// 언퍼즈 했으니까 아무것도 없음
		}
		else
		{
			BGMManager.Instance.PlayBGM("bgm2");
		}

		// 외부에서 Volume이 조정될 수도 있으니, 마지막으로 리셋해준다.
		BGMManager.Instance.masterVolume = 0.6f;
	}

	/// <summary>
	/// The music is paused rather than stopped, so MusicOn can resume it through UnPauseBGM.
	/// </summary>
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

		BGMManager.Instance.PauseBGM();
	}

	// 인앱, 버튼도 refresh 하기도 함
	public void InAppRefresh()
	{
		RefreshMoonSlot();      // 달로 인앱 리프레시 겸함
		// If the player already owns COFFEE, the sold-out object is shown and the purchase object
		// is hidden.
		InappObjOnOff(PlayerInfo.Instance.IsHaveMoon(ESATELLITE.COFFEE), ref inappCoffee, ref inappCoffeeSoldout);
	}

	/// <summary>
	/// When isOff is true, offObj is shown and onObj hidden; when false, the reverse. Exactly one
	/// of the two is visible afterwards.
	/// </summary>
	private void InappObjOnOff(bool isOff, ref GameObject onObj, ref GameObject offObj)
	{
		if(isOff)
		{
			offObj.SetActive(true);
			onObj.SetActive(false);
		}
		else
		{
			offObj.SetActive(false);
			onObj.SetActive(true);
		}
	}

	/// <summary>
	/// Each buy method forwards to IapManager. In this class, the gem text and the coffee display
	/// are redrawn only through SetGemText and InAppRefresh.
	/// </summary>
	public void BuyCoffee()
	{
		IapManager.Instance.BuyCoffee();
	}

	public void Buy10Gem()
	{
		IapManager.Instance.BuyGem01();
	}

	public void Buy45Gem()
	{
		IapManager.Instance.BuyGem02();
	}

	public void Buy110Gem()
	{
		IapManager.Instance.BuyGem03();
    }

	/// <summary>
	/// Adds the given count through PlayerInfo.AddGem with no purchase involved.
	/// </summary>
	public void CheatGem(int count)
	{
		PlayerInfo.Instance.AddGem(count);
	}

	/// <summary>
	/// 터치 블락
	/// </summary>
	public void TouchBlockOn()
	{
		// Shows the touch blocker object; TouchBlockOff hides it again.
		touchBlockObj.SetActive(true);
	}

	public void TouchBlockOff()
	{
		touchBlockObj.SetActive(false);
	}
}
