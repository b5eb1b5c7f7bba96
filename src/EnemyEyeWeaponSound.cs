/*
 * Plays the boss weapon-on sound effect whenever EquipSound is called.
 */
using UnityEngine;

public class EnemyEyeWeaponSound : MonoBehaviour {

	public void EquipSound()
    {
        AudioManager.Instance.PlaySFX("boss_weapon_on");
    }
}
