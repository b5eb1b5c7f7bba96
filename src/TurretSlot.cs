using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A turret in the garage's preview list. A tap shows that turret firing in the preview.
/// </summary>
public class TurretSlot : MonoBehaviour
{
	public ETurret myTurretType = ETurret.NONE;

	[SerializeField]
	private Image turretImage;
	[SerializeField]
	private Text nameText;
	[SerializeField]
	private Image recipeImage;
	// Shown on a turret whose recipe has not been completed yet.
	[SerializeField]
	private GameObject recipeLockObj;

	public void SetTurret(ETurret turretType)
	{
		myTurretType = turretType;
		turretImage.sprite = PlayerInfo.Instance.GetTurretIcon(turretType);
		nameText.text = PlayerInfo.Instance.GetTurretName(turretType);

		// Only the turrets with a recipe name have a recipe.
		bool isRecipe = !string.IsNullOrEmpty(PlayerInfo.Instance.GetRecipeName(turretType));
		recipeImage.gameObject.SetActive(isRecipe);
		recipeImage.sprite = RecipeDataManager.Instance.GetRecipeIcon(turretType);
		recipeLockObj.SetActive(isRecipe && !PlayerInfo.Instance.IsBehindClearRecipe(turretType));
	}

	public void OnClick()
	{
		PreviewManager.Instance.OnTurret(myTurretType);
	}
}
