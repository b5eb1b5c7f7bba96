/*
 * Builds a turret-type-to-recipe-icon lookup once in Awake from the assigned recipeDataList and
 * keeps the object across scene loads, reachable through Instance.
 */
using System.Collections.Generic;
using UnityEngine;

public class RecipeDataManager : MonoBehaviour {
	public static RecipeDataManager Instance;
	public RecipeData[] recipeDataList;

	Dictionary<ETurret, Sprite> recipeIconDic = new Dictionary<ETurret, Sprite>();

	private void Awake() {
		Instance = this;
		DontDestroyOnLoad(this.gameObject);
		foreach (RecipeData nowData in recipeDataList) {
			// Add throws on a duplicate targetTurret, cutting the loop short.
			recipeIconDic.Add(nowData.targetTurret, nowData.iconSprite);
		}
		
	}

	/// <summary>
	/// Returns null for a type with no recipe.
	/// </summary>
	public Sprite GetRecipeIcon(ETurret turretType) {
		if (recipeIconDic.ContainsKey(turretType)) {
			return (recipeIconDic[turretType]);
		}
		return null;
	}

}
