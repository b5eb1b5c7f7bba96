/*
 * A collectible shield pickup: each time it is enabled it rolls one of five barrier types and
 * shows the matching sprite. On touch it either sells or grants that type to the planet through
 * the GameManager and shows a "SHIELD !" label.
 */
using UnityEngine;

public class Barrier : Item {
    [SerializeField] private EBarrier barrierType;

    [Header("Barriers Sprite")]
    [SerializeField] private Sprite barrierNormal;
    [SerializeField] private Sprite barrierDouble;
    [SerializeField] private Sprite barrierFreeze;
    [SerializeField] private Sprite barrierSlow;
    [SerializeField] private Sprite barrierBomb;

    protected override void Awake()
    {
        base.Awake();
    }

    protected override void OnEnable()
    {
        base.OnEnable();

        // The int overload of Random.Range excludes its upper bound, so this yields 0 through 4,
        // one value for each case below.
        barrierType = (EBarrier)Random.Range(0, 5);
        switch (barrierType)
        {
            case EBarrier.NORMAL:
                spriteRenderer.sprite = barrierNormal;
                break;
            case EBarrier.FREEZE:
                spriteRenderer.sprite = barrierFreeze;
                break;
            case EBarrier.DOUBLE:
                spriteRenderer.sprite = barrierDouble;
                break;
            case EBarrier.BOMB:
                spriteRenderer.sprite = barrierBomb;
                break;
            case EBarrier.SLOW:
                spriteRenderer.sprite = barrierSlow;
                break;
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        // Shop items charge itemPrice only when the coin total covers it; otherwise no barrier is
        // granted and CantBuyItem is called.
        if(isShopItem)
        {
            if(GameManager.Instance.GAMECOIN >= itemPrice)
            {
                AudioManager.Instance.PlaySFX("planetz_get_buff_01");
                // The price is removed by adding its negative.
                GameManager.Instance.AddCoin(-itemPrice);
                GameManager.Instance.AddPlanetBarrier(barrierType);
                EatItem();
                CanBuyItem();
                UIManager.Instance.WorldTextMessage(transform.position, "SHIELD !");
            }
            else
            {
                CantBuyItem();
            }
        }
        else
        {
            // Free pickups skip the coin check and grant the rolled type directly.
            GameManager.Instance.AddPlanetBarrier(barrierType);
            AudioManager.Instance.PlaySFX("planetz_get_buff_01");
            UIManager.Instance.WorldTextMessage(transform.position, "SHIELD !");
            EatItem();
        }
    }
}
