/*
 * Plays the boss eye-opening sound effect whenever EyeOpenSound is called.
 */
using UnityEngine;

public class EnemyEyeSound : MonoBehaviour {

	public void EyeOpenSound()
    {
        AudioManager.Instance.PlaySFX("boss_eye_open");
    }
}
