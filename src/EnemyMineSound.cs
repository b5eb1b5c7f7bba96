/*
 * Plays the "mine_alarm" sound effect whenever Sound is called.
 */
using UnityEngine;

public class EnemyMineSound : MonoBehaviour {

	public void Sound()
    {
        AudioManager.Instance.PlaySFX("mine_alarm");
    }
}
