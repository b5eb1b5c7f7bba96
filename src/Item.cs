/*
 * Base behaviour for pickups. Awake caches the transform, sprite, collider and "Model" child.
 * While the item is enabled and not a shop item, its model pulses. ShootItem flings it outward
 * with a tween, and every late update it is held inside a screen margin. In shop mode it attaches
 * a price canvas and shows the price. Subclasses call EatItem, CanBuyItem or CantBuyItem from
 * their trigger handlers.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class Item : MonoBehaviour
{
    protected Transform modelTrans;
    protected SpriteRenderer spriteRenderer;
    [HideInInspector] public Transform transform;
    [HideInInspector] public Collider2D collider2D;

    public bool isShopItem=false;
    [SerializeField]
    private GameObject shopCanvasSrc;
    [HideInInspector]
    public GameObject shopCanvasObj;
    public Text priceText;

    private float shootRangeMin = 1.5f;
    private float shootRangeMax = 3.5f;
    public int itemPrice = 5;


    float ratio;
    float realInterval;
    float interval=50;

    protected virtual void Awake()
    {
        this.transform = GetComponent<Transform>();
        this.spriteRenderer = GetComponentInChildren<SpriteRenderer>();
        this.collider2D = GetComponent<Collider2D>();
        this.modelTrans = transform.FindChild("Model");

        // The margin is 50 units of a 1242-wide reference, scaled to the real camera width; on a
        // 621-pixel-wide camera realInterval is 25 pixels.
        ratio = interval / 1242;
        realInterval = Camera.main.pixelWidth * ratio;
    }

    public void ShootItem(Vector3 dir)
    {
        dir.Normalize();
        // The move is relative, so the item travels 1.5 to 3.5 units along dir over 0.8 to 1.2
        // seconds. A zero dir stays zero after Normalize, so the item does not move.
        this.transform.DOMove(dir * Random.Range(shootRangeMin, shootRangeMax), Random.Range(0.8f, 1.2f)).SetRelative().SetEase(Ease.OutCubic);
    }

    public void SetPrice(int price)
    {
        itemPrice = price;
        if (priceText != null)
        {
            // D2 pads to two digits, so a price of 5 shows as x05.
            priceText.text = string.Format("x{0:D2}", itemPrice);
        }
    }


    protected virtual void OnEnable()
    {
        if (isShopItem)
        {
            SetShopItem();            
        }
        
        // Undoes what EatItem leaves on a pooled item: the collider is back on, and the sprite
        // scale and alpha are restored.
        this.collider2D.enabled = true;
        if (!isShopItem) {
            // The pulse loop never ends by itself; it stops when the object is deactivated, which
            // halts its coroutines.
            StartCoroutine(ScaleBoingLoop());
        }
        this.spriteRenderer.transform.localScale = Vector3.one;
        this.spriteRenderer.color = Color.white;
    }


    private IEnumerator ScaleBoingLoop()
    {
        WaitForSeconds wait = new WaitForSeconds(1.2f);

        while (true)
        {
            this.modelTrans.DOPunchScale(Vector3.one * 0.2f, 0.4f, 8, 10);
            yield return wait;
        }
    }

    public void SetShopItem()
    {
        isShopItem = true;
        // The canvas is built once and kept, so later calls only refresh the price text. Its
        // prefab comes from the inspector field or, failing that, from Resources.
        if (shopCanvasObj == null)
        {
            if (shopCanvasSrc == null)
            {
                shopCanvasSrc = Resources.Load<GameObject>("Prefabs/UI/ItemPriceCanvas");
            }
            if (shopCanvasSrc != null)
            {
                shopCanvasObj = Instantiate(shopCanvasSrc, this.transform.position, Quaternion.identity, this.transform);
                shopCanvasObj.transform.localScale = Vector3.one * 0.5f;
                priceText = shopCanvasObj.GetComponentInChildren<Text>();
            }
            
        }
        if (priceText != null)
        {
            Debug.Log("상점 가격 재설정");
            priceText.text = string.Format("x{0:D2}", itemPrice);
        }
    }


    protected void EatItem()
    {
        // The collider goes off first so the item cannot trigger again while it grows to scale 3
        // and fades over 0.4 seconds before deactivating.
        this.collider2D.enabled = false;
        this.spriteRenderer.transform.DOScale(3, 0.4f);
        this.spriteRenderer.DOColor(new Color(1, 1, 1, 0), 0.2f).SetDelay(0.2f).OnComplete(() =>
        {
            this.gameObject.SetActive(false);
        });
    }

    protected void CantBuyItem()
    {
        // Pushes the planet 3 units directly away from this item, relative to where it is, over
        // 0.3 seconds.
        Vector3 vecTemp = transform.position - GameManager.Instance.planet.transform.position;
        GameManager.Instance.planet.transform.DOMove(-(vecTemp.normalized) * 3f, 0.3f).SetRelative();
        AudioManager.Instance.PlaySFX("ui_turret_unselect");
        UIManager.Instance.SetSellerMessage("NOT ENOUGH COIN.", 0.8f);
    }
    protected void CanBuyItem()
    {
        UIManager.Instance.SetSellerMessage("Thank You !", 0.7f);
        AudioManager.Instance.PlaySFX("planetz_buy_planet");
    }


    void LateUpdate()
    {
        if (UIManager.Instance == null) // 씬 이동 예외처리. 1회
        {
            return;
        }
        if (GameManager.Instance != null && GameManager.Instance.isNowShop)
            return;
        // Each axis is clamped separately to realInterval pixels from the nearest screen edge,
        // then converted back to world space.
        Vector2 vec2Temp = Camera.main.WorldToScreenPoint(transform.position);
        Vector3 targetPos = transform.position;
        if (vec2Temp.x < realInterval)
        {
            targetPos.x = Camera.main.ScreenToWorldPoint(new Vector3(realInterval, 0, 0)).x;
        }
        else if (vec2Temp.x > Camera.main.pixelWidth - realInterval)
        {
            targetPos.x = Camera.main.ScreenToWorldPoint(new Vector3(Camera.main.pixelWidth - realInterval, 0, 0)).x;
        }
        if (vec2Temp.y < realInterval)
        {
            targetPos.y = Camera.main.ScreenToWorldPoint(new Vector3(0, realInterval, 0)).y;
        }
        else if (vec2Temp.y > Camera.main.pixelHeight - realInterval)
        {
            targetPos.y = Camera.main.ScreenToWorldPoint(new Vector3(0, Camera.main.pixelHeight - realInterval, 0)).y;
        }
        transform.position = targetPos;
    }

    public void DestroyCanvas()
    {
        if(shopCanvasObj!=null)
            GameObject.Destroy(shopCanvasObj);
    }
}
