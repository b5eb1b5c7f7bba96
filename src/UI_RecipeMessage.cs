/*
 * Shows a recipe's icon with a red "OFF" line when isRemove is true, or a white "ON !" line
 * otherwise. It keeps the message for showTime seconds, fades the text to clear over half a
 * second, then destroys its own game object.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Message that a recipe was completed or broken: shown a moment, then fades out and is removed.
/// </summary>
public class UI_RecipeMessage : MonoBehaviour
{
    [SerializeField] Image iconImage;
    [SerializeField] Text messageText;
    [SerializeField] float showTime = 2f;

    public void SetRecipeMessage(ETurret turretType, bool isRemove)
    {
        iconImage.sprite = RecipeDataManager.Instance.GetRecipeIcon(turretType);

        string recipeName = PlayerInfo.Instance.GetRecipeName(turretType);
        if (isRemove)
        {
            messageText.text = string.Format("{0} OFF", recipeName);
            messageText.color = myColor.redColor;
        }
        else
        {
            messageText.text = string.Format("{0} ON !", recipeName);
            messageText.color = myColor.whiteColor;
        }

        // The fade starts from the colour just set and changes only alpha, so a red message fades
        // out as red.
        Color endColor = messageText.color;
        endColor.a = 0;
        messageText.DOColor(endColor, 0.5f).SetDelay(showTime).OnComplete(() =>
        {
            Destroy(gameObject);
        });
    }
}
