using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Canvas kept across scenes: the loading overlay and the achievement popup.
/// </summary>
public class PublicCanvas : MonoBehaviour
{
    public static PublicCanvas Instance = null;

    // Set when the game scene goes back to the garage.
    public bool isGarage = false;

    [SerializeField] GameObject loadingObj;
    [SerializeField] GameObject achievementObj;
    [SerializeField] Text achievementText;
    [SerializeField] float achievementShowTime = 2f;

    // Achievements cleared together (a moon granted by one can clear another in the same frame) are
    // shown one after another.
    Queue<string> achievementMessages = new Queue<string>();

    /// <summary>
    /// The first instance is kept across scenes, and any later copy destroys itself.
    /// </summary>
    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
            loadingObj.SetActive(false);
            achievementObj.SetActive(false);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public static void On()
    {
        if (Instance)
        {
            Instance.loadingObj.SetActive(true);
        }
    }

    public static void Off()
    {
        if (Instance)
        {
            Instance.loadingObj.SetActive(false);
        }
    }

    public void AchievementOn(EAchievement achievement)
    {
        achievementMessages.Enqueue(PlayerInfo.Instance.GetAchievementMessage(achievement));
        if (achievementMessages.Count == 1)
        {
            StartCoroutine(AchievementCorou());
        }
    }

    IEnumerator AchievementCorou()
    {
        while (achievementMessages.Count > 0)
        {
            achievementText.text = achievementMessages.Peek();
            achievementObj.SetActive(true);
            AudioManager.Instance.PlaySFX("ui_popup_open");

            // Realtime, so a paused game still closes the popup.
            yield return new WaitForSecondsRealtime(achievementShowTime);
            achievementObj.SetActive(false);
            achievementMessages.Dequeue();
        }
    }
}
