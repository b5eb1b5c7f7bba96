// Stand-in for the leaderboard service (SocialPlatformManager): headless, written from the project's calls.
using System;
using System.Collections.Generic;
using UnityEngine;

public class SocialPlatformManager : MonoBehaviour
{
    public static SocialPlatformManager Instance;

    // Waves reported in this run (kept in memory only).
    readonly List<int> scores = new List<int>();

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

    // Reports the wave the finished game reached.
    public void ScoreReport()
    {
        int wave = GameManager.Instance != null ? GameManager.Instance.WaveNum : 0;
        scores.Add(wave);
        Console.WriteLine("leaderboard: reported wave " + wave);
    }

    public void ShowLeaderBoard()
    {
        List<int> sorted = new List<int>(scores);
        sorted.Sort((a, b) => b.CompareTo(a));
        Console.WriteLine("leaderboard: " + (sorted.Count == 0 ? "no scores" : string.Join(", ", sorted)));
    }
}
