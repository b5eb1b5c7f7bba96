/*
 * Shop moon item. Touching it with enough coins charges the price, records the purchase
 * achievement and deactivates it; with too few coins, the planet is pushed back. Non-shop
 * instances ignore touches.
 */
using UnityEngine;
using DG.Tweening;

public class SpecialMoon : Item
{

    void OnTriggerEnter2D(Collider2D other)
    {

        if (isShopItem)
        {
            if (GameManager.Instance.GAMECOIN >= itemPrice)
            {
                GameManager.Instance.AddCoin(-itemPrice);
                PlayerInfo.Instance.AchievementShopBuyMoonCheck();

                this.gameObject.SetActive(false);
                CanBuyItem();
            }
            else
            {
                CantBuyItem();
            }
            
        }
    }
    

}
