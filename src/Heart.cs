/*
 * A heart pickup that heals the planet by 2 when touched. Shop items charge itemPrice first and
 * give no heal if coins are short.
 */
using UnityEngine;

public class Heart : Item {

    void OnTriggerEnter2D(Collider2D other)
    {
        if(isShopItem)
        {
            if(GameManager.Instance.GAMECOIN >= itemPrice)
            {
                GameManager.Instance.AddCoin(-itemPrice);
                GameManager.Instance.planet.Heal(2);
                EatItem();
                CanBuyItem();
                UIManager.Instance.WorldTextMessage(transform.position, "HEAL !");
            }
            else
            {
                CantBuyItem();
            }
        }
        else
        {
            // Only the free pickup plays the heart sound here.
            AudioManager.Instance.PlaySFX("planetz_get_heart");
            GameManager.Instance.planet.Heal(2);
            EatItem();
            UIManager.Instance.WorldTextMessage(transform.position, "HEAL !");
        }
    }
}
