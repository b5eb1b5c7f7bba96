using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the sound effects by clip name while sound is on (the settings' sound switch).
/// </summary>
public class AudioManager : MonoBehaviour
{
    public static AudioManager Instance = null;

    [SerializeField] List<AudioClip> clipList = new List<AudioClip>();

    Dictionary<string, AudioClip> clipDic = new Dictionary<string, AudioClip>();
    AudioSource audioSource;
    bool isSFXOn = true;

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

            foreach (AudioClip clip in clipList)
            {
                clipDic[clip.name] = clip;
            }
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public static void PlayButtonClick()
    {
        if (Instance)
        {
            Instance.PlaySFX("ui_btn_click01");
        }
    }

    public void PlaySFX(string clipName)
    {
        if (!isSFXOn)
        {
            return;
        }

        AudioClip clip;
        if (clipDic.TryGetValue(clipName, out clip))
        {
            audioSource.PlayOneShot(clip);
        }
    }

    public void SFXStart()
    {
        isSFXOn = true;
    }

    public void SFXStop()
    {
        isSFXOn = false;
        audioSource.Stop();
    }
}
