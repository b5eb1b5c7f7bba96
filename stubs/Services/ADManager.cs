// Stand-in for the ad service (ADManager: banner, interstitial, rewarded video): headless, written from the project's calls.
using System;
using UnityEngine;

public class ADManager : MonoBehaviour
{
    public static ADManager Instance;

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else if (Instance != this)
        {
            Destroy(gameObject);
        }
    }

    public void ShowBanner() { }

    public void HideBanner() { }

    public void ShowInterstitialAd() { }

    // The video "plays" at once: reported finished, then the reward callback runs.
    public void ShowRewardedVideo(Action onFinished)
    {
        Console.WriteLine("ads: rewarded video finished");
        if (onFinished != null) onFinished();
    }
}
