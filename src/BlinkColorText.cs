using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// While enabled, its Text blinks between the original colour and blinkColor.
/// </summary>
public class BlinkColorText : MonoBehaviour
{
    [SerializeField] Color blinkColor = myColor.redColor;
    [SerializeField] float interval = 0.3f;

    Text text;
    Color originColor;
    float totalTime;
    bool isBlink;

    void Awake()
    {
        Init();
    }

    void Init()
    {
        if (text != null)
            return;
        text = GetComponent<Text>();
        originColor = text.color;
    }

    void Update()
    {
        // Unscaled, so it also blinks while the game is paused.
        totalTime += Time.unscaledDeltaTime;
        if (totalTime >= interval)
        {
            totalTime -= interval;
            isBlink = !isBlink;
            text.color = isBlink ? blinkColor : originColor;
        }
    }

    public void Reset()
    {
        Init();
        totalTime = 0;
        isBlink = false;
        text.color = originColor;
    }
}
