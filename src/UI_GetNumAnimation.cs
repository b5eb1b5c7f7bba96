using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Floating text ("+3", "COIN !"): rises while it fades out, then is removed.
/// </summary>
public class UI_GetNumAnimation : MonoBehaviour
{
    [SerializeField] Text numText;
    [SerializeField] float riseHeight = 60f;
    [SerializeField] float duration = 0.8f;

    public void SetNum(int num)
    {
        // Spending shows its own minus sign.
        SetText(num >= 0 ? string.Format("+{0}", num) : num.ToString());
    }

    public void SetText(string message)
    {
        numText.text = message;

        transform.DOLocalMoveY(transform.localPosition.y + riseHeight, duration);
        Color endColor = numText.color;
        endColor.a = 0;
        numText.DOColor(endColor, duration).OnComplete(() =>
        {
            Destroy(gameObject);
        });
    }
}
