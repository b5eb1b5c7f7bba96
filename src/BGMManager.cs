using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the background music by clip name; the settings' music switch pauses and resumes it.
/// </summary>
public class BGMManager : MonoBehaviour
{
    public static BGMManager Instance = null;

    [SerializeField] List<AudioClip> bgmList = new List<AudioClip>();

    AudioSource audioSource;
    bool isPaused = false;

    public float masterVolume
    {
        get { return audioSource.volume; }
        set { audioSource.volume = value; }
    }

    /// <summary>
    /// The first instance is kept across scenes, and any later copy destroys itself.
    /// </summary>
    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);

            audioSource = GetComponent<AudioSource>();
            if (audioSource == null)
            {
                audioSource = gameObject.AddComponent<AudioSource>();
            }
            audioSource.loop = true;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Starts the named track from the beginning.
    /// </summary>
    public void PlayBGM(string clipName)
    {
        AudioClip clip = bgmList.Find(x => x.name == clipName);
        if (clip == null)
        {
            return;
        }

        isPaused = false;
        audioSource.clip = clip;
        audioSource.Play();
    }

    public void PauseBGM()
    {
        if (audioSource.isPlaying)
        {
            audioSource.Pause();
            isPaused = true;
        }
    }

    /// <summary>
    /// Returns true only when a paused track was resumed.
    /// </summary>
    public bool UnPauseBGM()
    {
        if (!isPaused)
        {
            return false;
        }

        isPaused = false;
        audioSource.UnPause();
        return true;
    }
}
