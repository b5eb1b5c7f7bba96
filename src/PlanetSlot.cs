using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A planet in the garage's planet list. A tap selects the planet, and buys it first when it is
/// not owned and there are enough gems.
/// </summary>
public class PlanetSlot : MonoBehaviour
{
	public EPlanet myPlanetType;

	[SerializeField]
	private Image planetImage;
	[SerializeField]
	private Text nameText;
	// The planet's effect.
	[SerializeField]
	private Text contentText;
	// Lock cover with the gem price, shown while the planet is not owned.
	[SerializeField]
	private GameObject lockObj;
	[SerializeField]
	private Text priceText;
	[SerializeField]
	private GameObject selectObj;

	public void SetPlanet(EPlanet planetType)
	{
		myPlanetType = planetType;
		PlanetData planetData = PlayerInfo.Instance.GetPlanetData(planetType);
		planetImage.sprite = PlayerInfo.Instance.GetPlanetSprite(planetType);
		nameText.text = planetData.name;
		contentText.text = planetData.content;
		priceText.text = planetData.buyPrice.ToString();
		RefreshLock();
	}

	public void ThisUsed()
	{
		selectObj.SetActive(true);
		MainUIManager.Instance.SetPlanetInfo(myPlanetType, GetHeartCount());
		RefreshLock();
	}

	public void ThisUnUsed()
	{
		selectObj.SetActive(false);
		RefreshLock();
	}

	private void RefreshLock()
	{
		lockObj.SetActive(!PlayerInfo.Instance.IsHavePlanet(myPlanetType));
	}

	public void OnClick()
	{
		AudioManager.PlayButtonClick();
		PlayerInfo playerInfo = PlayerInfo.Instance;
		MainUIManager mainUI = MainUIManager.Instance;

		// Not owned: bought when the gems are enough, else the can't-buy popup opens.
		if (!playerInfo.IsHavePlanet(myPlanetType))
		{
			int price = playerInfo.GetPlanetData(myPlanetType).buyPrice;
			if (playerInfo.myData.gem >= price)
			{
				playerInfo.AddGem(-price);
				playerInfo.BuyPlanet(myPlanetType);
				AudioManager.Instance.PlaySFX("planetz_buy_planet");
			}
			else
			{
				mainUI.CantBuyPopupOn();
			}
		}

		// A planet not owned can be looked at, but the play button stays inactive.
		playerInfo.myData.selectPlanet = myPlanetType;
		playerInfo.SaveData();
		mainUI.camGoTarget.Find((int)myPlanetType);
		if (playerInfo.IsHavePlanet(myPlanetType))
		{
			mainUI.PlayButtonActive();
		}
		else
		{
			mainUI.PlayButtonInActive();
		}
		mainUI.RefreshPlanetSlot();
	}

	/// <summary>
	/// Hearts of this planet: the hpMax of its planet in the garage's planet row.
	/// </summary>
	private int GetHeartCount()
	{
		Transform planetTrans = MainUIManager.Instance.camGoTarget.targetList[(int)myPlanetType];
		return planetTrans.GetComponentInChildren<PlanetBase>(true).hpMax;
	}
}
