using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Pops up the icon and name of a turret just mounted, then fades out and is removed.
/// </summary>
public class UI_GetTurretAnimation : MonoBehaviour
{
    [SerializeField] Image iconImage;
    [SerializeField] Text nameText;
    [SerializeField] float showTime = 1f;

    public void SetTurret(ETurret turretType)
    {
        iconImage.sprite = PlayerInfo.Instance.GetTurretIcon(turretType);
        nameText.text = PlayerInfo.Instance.GetTurretName(turretType);

        transform.localScale = Vector3.zero;
        transform.DOScale(1f, 0.2f).SetEase(Ease.OutBack);

        Color endColor = nameText.color;
        endColor.a = 0;
        nameText.DOColor(endColor, 0.5f).SetDelay(showTime).OnComplete(() =>
        {
            Destroy(gameObject);
        });
    }
}
