/*
 * Serializable player state and achievement counters. Gem count and the buff and option flags use
 * the anti-cheat library's obscured types, which keep their values masked in memory, while high
 * scores and achievement counts are plain ints.
 */
using System;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using CodeStage.AntiCheat.Storage;

[Serializable]
public class MyData {
	public EPlanet selectPlanet;
	public ESATELLITE selectSatellite = ESATELLITE.END;  // 선택 위성
	public ObscuredInt gem;

	/// <summary>
	/// Five fixed slots, each zero until written.
	/// </summary>
	public int[] highScore = new int[5];


	public ObscuredBool buffBooster;  // 가속기 무료
	public ObscuredBool buffScaleUp;
	public ObscuredBool buffSlowAura;

	// option
	public ObscuredBool isRemoveADS = false;
	public ObscuredBool isSoundOn = true;
	public ObscuredBool isMusicOn = true;

}  // class






[Serializable]
public class AchievementData {
	public int killEnemyCount;
	public int buyGemCount;
	public int getCoinCount;
}
