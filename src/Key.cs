/*
 * Key pickup. Touching it adds one key, unless 3 or more are already held, in which case nothing
 * happens and the key stays. A shop key first needs enough coins and charges its price; with too
 * few, the planet is pushed back instead.
 */
using UnityEngine;
using DG.Tweening;

public class Key : Item
{
    void OnTriggerEnter2D(Collider2D other)
    {
        if (GameManager.Instance.GAMEKEY >= 3)
        {
            return;
        }

        if (isShopItem)
        {
            if (GameManager.Instance.GAMECOIN >= itemPrice)
            {
                AudioManager.Instance.PlaySFX("planetz_get_key");
                GameManager.Instance.AddCoin(-itemPrice);
                GameManager.Instance.AddKey(1);
                this.gameObject.SetActive(false);

                UIManager.Instance.WorldTextMessage(this.transform.position, "KEY !");
                CanBuyItem();
            }
            else
            {
                CantBuyItem();
            }


        }
        else
        {
            AudioManager.Instance.PlaySFX("planetz_get_key");
            GameManager.Instance.AddKey(1);
            UIManager.Instance.WorldTextMessage(this.transform.position, "KEY !");
            this.gameObject.SetActive(false);
        }
    }
}
