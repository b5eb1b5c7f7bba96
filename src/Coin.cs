/*
 * A coin pickup whose value is rolled on enable and credited to the game and achievement totals
 * when touched.
 */
using UnityEngine;

public class Coin : Item {
    [SerializeField] private Sprite normal;
    [SerializeField] private Sprite middle;
    [SerializeField] private Sprite high;

    private int coinAmount = 1;

    protected override void OnEnable()
    {
        base.OnEnable();
        // 일정 확률로 코인 갯수 조절
        float rand = Random.Range(0, 100f); // 0, 100
        // rand is a float from 0 to 100. About 95% of rolls give 1 coin, values above 95 up to 98
        // give 5, and the top 2% give 10.
        if (rand <= 95)
        {
            coinAmount = 1;
            spriteRenderer.sprite = normal;
        }
        else if (rand <= 98)
        {
            coinAmount = 5;
            spriteRenderer.sprite = middle;
        }
        else
        {
            coinAmount = 10;
            spriteRenderer.sprite = high;
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        GameManager.Instance.AddCoin(coinAmount);
        PlayerInfo.Instance.AchievementGetCoinTotalCountCheck(coinAmount);
        AudioManager.Instance.PlaySFX("planetz_get_coin");
        UIManager.Instance.WorldTextMessage(transform.position, "COIN !");
        // Deactivates instead of destroying, so the object can be enabled again and rerolled.
        gameObject.SetActive(false);
    }
}
