using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A moon in the garage's moon list. A tap selects the moon if it is owned.
/// </summary>
public class MoonSlot : MonoBehaviour
{
	public ESATELLITE mySatelliteType = ESATELLITE.END;

	[SerializeField]
	private Image moonImage;
	[SerializeField]
	private Text nameText;
	// The moon's effect, or while locked the achievement that unlocks it.
	[SerializeField]
	private Text contentText;
	[SerializeField]
	private GameObject lockObj;
	[SerializeField]
	private GameObject selectObj;

	public void SetMoon(ESATELLITE satelliteType)
	{
		mySatelliteType = satelliteType;
		moonImage.sprite = PlayerInfo.Instance.GetMoonSprite(satelliteType);
		nameText.text = PlayerInfo.Instance.GetMoonData(satelliteType).name;
		RefreshLock();
	}

	public void ThisUsed()
	{
		selectObj.SetActive(true);
		RefreshLock();
	}

	public void ThisUnUsed()
	{
		selectObj.SetActive(false);
		RefreshLock();
	}

	/// <summary>
	/// Ownership can change in the menu (achievement, store), so every refresh reads it again.
	/// </summary>
	private void RefreshLock()
	{
		bool isHave = PlayerInfo.Instance.IsHaveMoon(mySatelliteType);
		lockObj.SetActive(!isHave);

		string content = PlayerInfo.Instance.GetMoonData(mySatelliteType).content;
		if (!isHave)
		{
			// COFFEE has no achievement (END gives an empty message) and keeps its content.
			string message = PlayerInfo.Instance.GetAchievementMessage(PlayerInfo.Instance.GetAchievementMoonToAchievement(mySatelliteType));
			if (!string.IsNullOrEmpty(message))
			{
				content = message;
			}
		}
		contentText.text = content;
	}

	public void OnClick()
	{
		// A moon not owned cannot be selected.
		if (!PlayerInfo.Instance.IsHaveMoon(mySatelliteType))
		{
			return;
		}

		AudioManager.PlayButtonClick();
		SelectThis();
	}

	public void SelectThis()
	{
		PlayerInfo.Instance.myData.selectSatellite = mySatelliteType;
		PlayerInfo.Instance.SaveData();
		MainUIManager.Instance.SetMoonName(PlayerInfo.Instance.GetMoonData(mySatelliteType).name);
		MainUIManager.Instance.RefreshMoonSlot();
	}
}
