/*
 * A gem pickup that adds one gem to the saved player data and to the current game's gem count.
 * Shop items charge itemPrice first.
 */
using UnityEngine;

public class Gem : Item {

    void OnTriggerEnter2D(Collider2D other)
    {
        if(isShopItem)
        {
            if(GameManager.Instance.GAMECOIN >= itemPrice)
            {
                GameManager.Instance.AddCoin(-itemPrice);
                PlayerInfo.Instance.AddGem(1);
                PlayerInfo.Instance.AchievementBuyGemTotalCountCheck();
                GameManager.Instance.getThisGameGemCount++;
                // Deactivated directly instead of through EatItem; transform.position is still
                // readable for the message on the next line.
                gameObject.SetActive(false);
                UIManager.Instance.WorldTextMessage(transform.position, "GEM !!");
                CanBuyItem();
            }
            else
            {
                CantBuyItem();
            }
        }
        else
        {
            PlayerInfo.Instance.AddGem(1);
            PlayerInfo.Instance.AchievementBuyGemTotalCountCheck();
            GameManager.Instance.getThisGameGemCount++;
            UIManager.Instance.WorldTextMessage(transform.position, "GEM !!");
            gameObject.SetActive(false);
        }
    }
}
