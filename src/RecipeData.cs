using System;
using UnityEngine;

/// <summary>
/// One recipe icon entry of RecipeDataManager, set in the scene.
/// </summary>
[Serializable]
public class RecipeData
{
	public ETurret targetTurret;
	public Sprite iconSprite;
}
