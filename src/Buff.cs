/*
 * A collectible buff pickup: enabling it rolls one of five buff types and shows its sprite.
 * Touching it applies that buff to the planet or GameManager and shows a floating label; shop
 * items first pass a coin check.
 */
using DG.Tweening;
using UnityEngine;

public class Buff : Item {
    public EBuff buffType;

    [Header("Sprites")]
    [SerializeField] private Sprite buffScaleDown;
    [SerializeField] private Sprite buffSateLLite;
    [SerializeField] private Sprite buffLargeObject;
    [SerializeField] private Sprite buffSlowAura;
    [SerializeField] private Sprite buffSuperfast;

    protected override void Awake()
    {
        base.Awake();
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        // Random.Range with int arguments returns 0 to 4, so each of the five cases can be rolled.
        // SetSprite must run after this so the sprite matches the new roll.
        buffType = (EBuff)Random.Range(0, 5);
        SetSprite();
        // Resets the sprite's own transform scale, so each enable starts the sprite at unit size.
        spriteRenderer.transform.localScale = Vector3.one;
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if(isShopItem)
        {
            // Buying deducts itemPrice before the buff is applied; with too few coins no buff is
            // given.
            if(GameManager.Instance.GAMECOIN >= itemPrice)
            {
                GameManager.Instance.AddCoin(-itemPrice);
                BuffAction();
                EatItem();
                CanBuyItem();
            }
            else
            {
                CantBuyItem();
            }
        }
        else
        {
            BuffAction();
            EatItem();
        }
    }

    void BuffAction()
    {
        AudioManager.Instance.PlaySFX("planetz_get_buff_03");

        switch (buffType)
        {
            case EBuff.SCALEDOWN:
                GameManager.Instance.planet.BuffScaleDown(0.75f);
                UIManager.Instance.WorldTextMessage(transform.position, "Planet Scale -25%");
                break;

            case EBuff.FASTSATELLITE:
                GameManager.Instance.planet.BuffSatelliteSpeedUp(30f);
                UIManager.Instance.WorldTextMessage(transform.position, "Moon Speed Up");
                break;

            // The 0.5 passed here is what the label shows as +50%. Likewise, 0.33 below is
            // labelled +33% and 0.75 above is labelled -25%.
            case EBuff.LARGEOBJECT:
                GameManager.Instance.planet.Buff투사체스케일업(0.5f);
                UIManager.Instance.WorldTextMessage(transform.position, "Projectile Scale +50%");
                break;

            case EBuff.SLOWAURA:
                GameManager.Instance.AddPlanetSlowAura(0.2f, false, 1f);
                UIManager.Instance.WorldTextMessage(transform.position, "Slow Aura");
                break;

            case EBuff.SUPERFAST:
                GameManager.Instance.planet.BuffAddSpeed(0.33f);
                UIManager.Instance.WorldTextMessage(transform.position, "Speed +33%");
                break;
        }
    }

    void SetSprite()
    {
        // Stays null if buffType matches no case, which clears the renderer's sprite.
        Sprite sprite = null;

        switch(buffType)
        {
            case EBuff.SCALEDOWN:
                sprite = buffScaleDown;
            break;
            case EBuff.FASTSATELLITE:
                sprite = buffSateLLite;
            break;
            case EBuff.LARGEOBJECT:
                sprite = buffLargeObject;
            break;
            case EBuff.SLOWAURA:
                sprite = buffSlowAura;
            break;
            case EBuff.SUPERFAST:
                sprite = buffSuperfast;
            break;
        }

        spriteRenderer.sprite = sprite;
    }

}
