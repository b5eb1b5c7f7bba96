/*
 * Runs the player's planet: it lays turret slots around itself, docks turrets and shop items that
 * touch it, takes damage from enemies and bosses, and holds the buff ratios its turrets and
 * satellites read. Awake caches components and then calls Init, which builds the slots before
 * anything indexes spawnList. equipTurretList maps each docked turret to its slot index, and a
 * slot counts as free while no value equals its index. Hits go first to barriers, taken last-in
 * first-out, and then to hpNow; reaching zero runs a death sequence that ends by deactivating the
 * object. LateUpdate keeps the planet a fixed pixel margin inside the screen every frame.
 */
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class PlanetBase : MonoBehaviour
{
    /// <summary>
    /// Hides the inherited transform property with a field that Awake fills once from GetComponent,
    /// so the rest of the class reads this cached reference.
    /// </summary>
    [HideInInspector]
    public new Transform transform;
    protected Transform modelTrans;
    /// <summary>
    /// Parent of every generated slot; RotateSlots spins this one transform, so all docked turrets
    /// turn together.
    /// </summary>
    [SerializeField] Transform slotsTrans;
    public CircleCollider2D collider2D;

    [Header("Src")]
    [SerializeField] GameObject equipParticleSrc;    
    /// <summary>
    /// Awake loads the Resources prefab into this when it is still null.
    /// </summary>
    protected GameObject turretSlotSrc;
    [HideInInspector]
    public SlowAura slowAura;
    public Transform satelliteTrans;
    protected MoonRotate moonRotate;
    protected SpriteRenderer spriteRenderer;

    [Header("Generate Slot Count")]
    public int slotCount = 3;

    /// <summary>
    /// Slot transforms indexed by slot number; MakeSlotObjects appends them, and the int stored in
    /// equipTurretList is an index into this list.
    /// </summary>
    public List<Transform> spawnList = new List<Transform>();
    [HideInInspector]
    public Dictionary<TurretBase, int> equipTurretList = new Dictionary<TurretBase, int>();
    [SerializeField] int hpNow = 5;
    [SerializeField] public int hpMax = 5;
    /// <summary>
    /// The last barrier added is the first to absorb a hit.
    /// </summary>
    Stack<BarrierBase> myBarrierStack = new Stack<BarrierBase>();

    private float ratio;
    /// <summary>
    /// Screen margin in pixels, derived in OnEnable from interval and the camera width.
    /// </summary>
    private float realInterval;

    /// <summary>
    /// Cleared by the first hit that reaches hp; Reset sets it back to true.
    /// </summary>
    public ObscuredBool isNeverHit = true;    

    protected virtual void Awake()
    {
        transform = GetComponent<Transform>();
        modelTrans = transform.FindChild("Model");
        if(turretSlotSrc == null)
            turretSlotSrc = Resources.Load<GameObject>("Prefabs/Turret/TurretSlot");
        spriteRenderer = GetComponentInChildren<SpriteRenderer>();
        // Init runs last because MakeSlotObjects needs spriteRenderer and turretSlotSrc, which are
        // set just above.
        Init();
    }

    public List<ETurret> GetEquipTurretList()
    {
        // Copies the keys; duplicate turret types are kept, and the order follows dictionary
        // enumeration.
        List<TurretBase> keys = new List<TurretBase>(equipTurretList.Keys);
        List<ETurret> retValue = new List<ETurret>();
        for(int i = 0; i < keys.Count; ++i)
        {
            retValue.Add(keys[i].myTurretType);
        }
        return retValue;
    }

    void OnEnable()
    {
        // Every enable refills hp to hpMax.
        SetHp(hpMax);
        // For example, interval 50 on a camera 1242 pixels wide gives a 50 pixel margin, and on a
        // camera 621 pixels wide gives 25 pixels.
        ratio = interval / 1242f;
        realInterval = Camera.main.pixelWidth * ratio;        
    }

    public void SetHp(int hp)
    {
        // Sets both current and maximum, so one call changes the cap and fully heals; the heart UI
        // is skipped while no UIManager exists.
        hpNow = hpMax = hp;
        if(UIManager.Instance)
            UIManager.Instance.SetHeartHp(hpNow, hpMax);
    }
    public virtual void Init()
    {
        MakeSlotObjects();
        Reset();
        MakeSatellitePivot();
    }

    protected void Reset()
    {
        // The ratios start at 1, so multiplying by them leaves speeds unchanged until a buff adds
        // to them.
        rotateSpeedRatio = 1f;
        attackSpeedRatio = 1f;
        buffScale = 1f;
        투사체스케일 = 1f;
        isInvincible = false;
        isNeverHit = true;
    }

    protected void MakeSatellitePivot()
    {
        // Reuses a pivot already in the prefab; otherwise creates one at the planet's origin with
        // identity rotation and unit scale.
        satelliteTrans = transform.FindChild("SatellitePivot");
        if(satelliteTrans == null)
        {
            satelliteTrans = new GameObject("SatellitePivot").transform;
            satelliteTrans.SetParent(this.transform);
            satelliteTrans.localPosition = Vector3.zero;
            satelliteTrans.localScale = Vector3.one;
            satelliteTrans.localRotation = Quaternion.identity;
        }
        if(satelliteTrans != null)
        {
            // Each call adds another MoonRotate component; Init calls this once, and RotateStart
            // and RotateStop drive it.
            moonRotate = satelliteTrans.gameObject.AddComponent<MoonRotate>();
        }
    }

    [HideInInspector]
    public List<Transform> myMoonTrans = new List<Transform>();
    public void MakeMoon(GameObject moonObjSrc)
    {
        GameObject moon = GameObject.Instantiate(moonObjSrc);
        Transform moonTrans = moon.transform;
        moonTrans.SetParent(satelliteTrans);
        // The first moon goes 2 units right of the pivot and every later moon 2 units left, so a
        // third moon shares the second one's spot.
        if(myMoonTrans.Count == 0)
            moonTrans.localPosition = new Vector3(2f, 0f, 0f);
        else
            moonTrans.localPosition = new Vector3(-2f, 0f, 0f);
        moonTrans.localScale = Vector3.one;

        myMoonTrans.Add(moonTrans);
    }

    void MakeSlotObjects()
    {
        // With slotCount 3, angle is 120 and slot i sits at 90 - 120*i degrees: 90, -30 and -150,
        // which starts at the top and goes clockwise. When slotCount is 0, the loop creates no
        // slots.
        float angle = 360f / slotCount;
        float radius = collider2D.radius;
        // Scales the collider radius by the sprite's x scale so the slots sit on the visible rim;
        // only the x scale is used.
        radius *= spriteRenderer.transform.localScale.x;
        for(int i = 0; i < slotCount; ++i)
        {
            float angleRadians = (-angle * i + 90) * Mathf.Deg2Rad;

            Vector3 pos;
            pos.x = Mathf.Cos(angleRadians);
            pos.y = Mathf.Sin(angleRadians);
            pos.z = 0f;

            GameObject slotObj = GameObject.Instantiate<GameObject>(turretSlotSrc);
            slotObj.name = "SlotTrans " + i;
            Transform slotTrans =  slotObj.transform;
            slotTrans.SetParent(this.slotsTrans);
            // Pointing the slot's up axis along the unit direction makes each turret face outward
            // from the center.
            slotTrans.up = pos;
            // The position is set after parenting, so it is local to slotsTrans and turns with it.
            slotTrans.localPosition = pos * radius;
            spawnList.Add(slotTrans);
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if(col.CompareTag("Turret"))
        {
            TurretBase turret = col.GetComponent<TurretBase>();
            // A planet with no slots cannot dock turrets, so the turret explodes and is destroyed,
            // but the game still starts.
            if(slotCount == 0)
            {
                UIManager.Instance.GameStart();
                GameManager.Instance.ExplosionParticle(turret.transform.position,
                                                        Quaternion.identity, 1f);
                GameManager.Instance.RemoveSpawnTurretList(turret.gameObject);
                Destroy(turret.gameObject);
                return;
            }

            // A turret that carries an Item component is a shop purchase and must be paid for
            // before it can dock.
            Item targetItem = col.GetComponent<Item>();
            if(targetItem != null)
            {
                if(GameManager.Instance.GAMECOIN < targetItem.itemPrice)
                {
                    var dir = col.transform.position - this.transform.position;
                    // When there is too little coin, the planet is pushed 3 units straight away
                    // from the item over 0.3 seconds and the turret stays undocked.
                    transform.DOMove(-dir.normalized * 3f, 0.3f).SetRelative(true);
                    AudioManager.Instance.PlaySFX("ui_turret_unselect");
                    UIManager.Instance.SetSellerMessage("NOT ENOUGH COIN.", 0.8f);
                    return;
                }
                else
                {
                    UIManager.Instance.SetSellerMessage("THX FOR BUY !", 0.7f);
                    GameManager.Instance.AddCoin(-(targetItem.itemPrice));
                    targetItem.DestroyCanvas();
                    AudioManager.Instance.PlaySFX("planetz_buy_planet");
                    // Only the Item component is destroyed, so the turret itself goes on to dock
                    // like any other.
                    Destroy(targetItem);
                }                
            }

            if(equipTurretList.Count < slotCount)
            {
                // Disabling the turret's collider keeps it from triggering this planet again once
                // docked.
                turret.collider2D.enabled = false;
                turret.SpaceGarbageModeOff();
                for(int i = 0; i < slotCount; ++i)
                {
                    if(equipTurretList.ContainsValue(i) == false)
                    {
                        Transform slot = spawnList[i];
                        Transform turretTrans = turret.transform;
                        // Stops any tween still moving the turret, so the tween cannot pull it off
                        // the slot after reparenting.
                        turretTrans.DOKill();
                        turretTrans.SetParent(slot);
                        turretTrans.localScale = Vector3.one;
                        turretTrans.localRotation = Quaternion.identity;
                        turretTrans.localPosition = Vector3.zero;
                        equipTurretList.Add(turret, i);
                        // Docking the first turret starts the game and takes that turret out of
                        // the starting turret list.
                        if(equipTurretList.Count == 1)
                        {
                            GameManager.Instance.startTurretList.Remove(turret.gameObject);
                            UIManager.Instance.GameStart();
                        }

                        EquipPaticle(i);
                        // Restarts firing for all docked turrets; this does nothing before the
                        // game starts or while the shop is open.
                        FireRestart();
                        turret.ColorReset();
                        AudioManager.Instance.PlaySFX("ui_turret_set");
                        UIManager.Instance.WorldGetTurret(this.transform.position + new Vector3(0f, 1.5f, 0f), turret.myTurretType);
                        // Recipes are rechecked after every successful dock.
                        GameManager.Instance.RecipeChecking();
                        break;
                    }
                }
                GameManager.Instance.RemoveSpawnTurretList(turret.gameObject);
            }
            else
            {
                // When all slots are taken, the turret is hidden and held here while the change
                // popup is shown; TryChangeTempTurret or TempTurretDestroy later resolves it.
                changeTempTurret = turret;
                changeTempTurret.gameObject.SetActive(false);
                UIManager.Instance.CustomizeModeOn();
                UIManager.Instance.changeTurretPopup.SetNewTurretSlotImage(turret.myTurretType);
            }
        }
        else if(col.CompareTag("Enemy"))
        {
            HitMe(col);
        }
        else if(col.CompareTag("EnemyBoss"))
        {
            // Boss contact starts repeat damage in FixedUpdate; the first hit lands at once, and
            // the timer restarts from zero.
            isTriggerStay = true;
            bossHitTotaltime = 0f;
            // Passing a null collider keeps HitMe from killing the boss.
            HitMe(null);
        }
    }

    [HideInInspector]
    public TurretBase changeTempTurret = null;

    public bool isTriggerStay;
    float bossHitTotaltime = 0f;
    /// <summary>
    /// Seconds between repeated boss hits while the boss stays in contact.
    /// </summary>
    float bossHitIntervalTime = 0.5f;

    void OnTriggerExit2D(Collider2D col)
    {
        if(col.CompareTag("EnemyBoss"))
        {
            // Leaving the boss's trigger stops the repeat damage in FixedUpdate.
            isTriggerStay = false;
        }
    }

    void FixedUpdate()
    {
        if(isTriggerStay)
        {
            // Inside FixedUpdate, Time.deltaTime returns the fixed step, so with a 0.02 step the
            // planet takes a hit every 25 steps; subtracting the interval instead of zeroing it
            // keeps the remainder.
            bossHitTotaltime += Time.deltaTime;
            if(bossHitTotaltime >= bossHitIntervalTime)
            {
                bossHitTotaltime -= bossHitIntervalTime;
                HitMe(null);
            }
        }
    }

    public void HitMe(Collider2D col)
    {
        // While invincible, neither barriers nor hp are touched, but a regular enemy's collider
        // still leads to its death below.
        if(isInvincible == false)
        {
            if(myBarrierStack.Count > 0)
            {
                BarrierBase barrier = myBarrierStack.Pop();
                barrier.Action();
                // A barrier absorbing a hit also ends boss contact damage until the boss triggers
                // entry again.
                isTriggerStay = false;
                Destroy(barrier.gameObject);
            }
            else
            {
                AudioManager.Instance.PlaySFX("planet_hit");
                isNeverHit = false;
                UIManager.Instance.BloodScreenOn();
                GameManager.Instance.ShakeHitCamera();
                // Decrements and clamps at 0, so hp never goes negative.
                hpNow = Mathf.Max(0, --hpNow);
                UIManager.Instance.SetHeartHp(hpNow, hpMax);
                if(hpNow <= 0)
                {
                    Die();
                }
            }
        }

        if(col != null)
        {
            EnemyBase enemy = col.GetComponent<EnemyBase>();
            if(enemy == null)
                enemy = col.GetComponentInParent<EnemyBase>();
            // Regular enemies die on contact; bosses survive and keep dealing damage through
            // FixedUpdate.
            if(enemy != null && enemy as EnemyBoss == null)
                enemy.Die();
        }
    }
    public void TryChangeTempTurret()
    {
        if(changeTempTurret == null)
        {
            return;
        }
        // Places the held turret in the lowest free slot. If no slot is free, nothing is placed,
        // yet the turret is still removed from the spawn list and the reference is cleared below.
        for(int i = 0; i < slotCount; ++i)
        {
            if(equipTurretList.ContainsValue(i) == false)
            {
                changeTempTurret.gameObject.SetActive(true);
                changeTempTurret.collider2D.enabled = false;
                changeTempTurret.CustomizeModeOn();
                changeTempTurret.SpaceGarbageModeOff();
                Transform slot = spawnList[i];
                Transform turretTrans = changeTempTurret.transform;
                turretTrans.SetParent(slot);
                turretTrans.localScale = Vector3.one;
                turretTrans.localRotation = Quaternion.identity;
                turretTrans.localPosition = Vector3.zero;
                equipTurretList.Add(changeTempTurret, i);
                EquipPaticle(i);
                FireRestart();
                changeTempTurret.ColorReset();
                UIManager.Instance.TouchBlockOff();
                AudioManager.Instance.PlaySFX("ui_turret_set");
                AudioManager.Instance.PlaySFX("planet_explosion");
                break;
            }
        }
        GameManager.Instance.RemoveSpawnTurretList(changeTempTurret.gameObject);
        changeTempTurret = null;
    }

    public int BLANKINDEX
    {
        get
        {
            // Returns the lowest slot index not used as a value in equipTurretList, or -1 when
            // every slot is taken or slotCount is 0.
            int retValue = -1;
            for(int i = 0; i < slotCount; ++i)
            {
                if(equipTurretList.ContainsValue(i) == false)
                {
                    retValue = i;
                    break;
                }
            }
            return retValue;
        }
    }


    void EquipPaticle(int index)
    {
        // Spawns the effect at the slot's world position with a random spin, parented to
        // slotsTrans so it turns with the slots.
        var pos = spawnList[index].position;
        GameObject.Instantiate<GameObject>(equipParticleSrc, 
                                          pos,
                                          Quaternion.Euler(0,0,Random.Range(0f,360f)),
                                          slotsTrans);
    }
    public void Heal(int count)
    {
        // Heals up to hpMax; for example, hp 3 of 5 healed by 4 becomes 5.
        hpNow = Mathf.Min(hpMax, hpNow + count);
        UIManager.Instance.SetHeartHp(hpNow, hpMax);
    }

    public void RotateStart()
    {
        // Started by name so that RotateStop can stop it by the same name; a subclass override of
        // RotateSlots is the one that runs.
        StartCoroutine("RotateSlots");
        if(moonRotate != null)
        {
            moonRotate.RotateStart();
        }
    }

    public void RotateStop()
    {        
        StopCoroutine("RotateSlots");
        if(moonRotate != null)
        {
            moonRotate.RotateStop();
        }
    }

    public float rotateSpeedRatio
    {
        get;
        private set;
    }

    public float attackSpeedRatio
    {
        get;
        private set;
    }

    public float buffScale
    {
        get;
        private set;
    }

    public float 투사체스케일 
    {
        get;
        private set;
    }

    public bool isInvincible
    {
        get;
        set;
    }

    /// <summary>
    /// Degrees per second around z, before rotateSpeedRatio is applied; negative turns clockwise,
    /// so a ratio of 1.5 gives -90 degrees per second.
    /// </summary>
    public float autoRotatePerSec = -60f;

    protected virtual IEnumerator RotateSlots()
    {
        // Without a slotsTrans, the coroutine ends at once.
        if(slotsTrans)
            while(true)
            {
                slotsTrans.Rotate(0f, 0f, autoRotatePerSec * Time.deltaTime * rotateSpeedRatio);
                yield return null;
            }
    }

    public void FireStart()
    {
        // No firing before the game starts or while the shop is open.
        if(!GameManager.Instance.isGameStart)
            return ;
        if(GameManager.Instance.isNowShop)
            return;

        foreach(KeyValuePair<TurretBase, int> kp in equipTurretList)
        {
            // Each turret is stopped before it is started, so its firing begins afresh.
            kp.Key.FireStop();
            kp.Key.FireStart();
        }
    }

    public void FireStop()
    {
        // Stops every docked turret without the game-state checks that the start methods make.
        foreach(KeyValuePair<TurretBase, int> kp in equipTurretList)
        {
            kp.Key.FireStop();
        }
    }

    public void FireRestart()
    {
        if(!GameManager.Instance.isGameStart)
            return ;            
        if(GameManager.Instance.isNowShop)
            return;
        foreach(KeyValuePair<TurretBase, int> kp in equipTurretList)
        {
            kp.Key.FireStop();
            kp.Key.FireStart();
        }
    }

    public void TempTurretDestroy()
    {
        if(changeTempTurret != null)
        {
            GameObject.Destroy(changeTempTurret.gameObject);
            changeTempTurret = null;
        }
    }

    public void TurretPositionReset()
    {
        // Puts every docked turret back at the center of its slot.
        List<TurretBase> keys = new List<TurretBase>(equipTurretList.Keys);
        foreach(var key in keys)
        {  
            key.transform.localPosition = Vector3.zero;
        }
    }

    public void MoonPositionReset()
    {
        if(myMoonTrans.Count > 0)
        {
            for(int i = 0; i < myMoonTrans.Count; ++i)
            {
               myMoonTrans[i].localScale = Vector3.zero;
               // Each moon regrows from zero to full scale over 0.5 seconds, back at the spot
               // MakeMoon gave it.
               myMoonTrans[i].DOScale(1f, 0.5f);
               if(i == 0)
                    myMoonTrans[i].localPosition = new Vector3(2f, 0f, 0f);
                else
                    myMoonTrans[i].localPosition = new Vector3(-2f, 0f, 0f);
            }            
        }
    }

    /// <summary>
    /// Hook for subclasses with extra satellites; the base planet has none.
    /// </summary>
    public virtual void SubMoonPositionReset()
    {
    }

    public void CustomizeModeOn()
    {
        foreach(KeyValuePair<TurretBase, int> kp in equipTurretList)
        {
            kp.Key.CustomizeModeOn();
        }
    }

    public void CustomizeModeOff()
    {
        foreach(KeyValuePair<TurretBase, int> kp in equipTurretList)
        {
            kp.Key.CustomizeModeOff();
        }
    }

    /// <summary>
    /// Base screen margin, scaled by the camera width in OnEnable.
    /// </summary>
    private float interval = 50f;
    public void BuffAddSpeed(float ratio)
    {
        // Both ratios are additive: starting from 1, a +0.5 buff and then a -0.3 buff leave 1.2.
        attackSpeedRatio += ratio;
        rotateSpeedRatio += ratio;
    }

    public void BuffScaleDown(float ratio)
    {
        // The scale is multiplicative, so two calls with 0.8 leave 0.64, and the planet tweens to
        // that uniform scale.
        buffScale *= ratio;
        transform.DOScale(buffScale, 0.8f).SetEase(Ease.InElastic);
    }

    public void Buff투사체스케일업(float ratio)
    {
        // Additive on top of its starting value of 1.
        투사체스케일 += ratio;
    }

    public void BuffSlowAura(float ratio)
    {
        if(slowAura != null)
        {
            slowAura.AddScale(ratio);
        }
    }

    public void BuffSatelliteSpeedUp(float anglePerSec)
    {
        if(moonRotate != null)
        {
            moonRotate.AddRotateSpeed(anglePerSec);
        }
    }

    public void BuffInvincible(float duration)
    {
        isInvincible = true;
        // Restarting the coroutine by name makes a new buff replace the remaining time rather than
        // add to it; 3 seconds left plus a 10 second buff gives 10 seconds.
        invincibleDuration = duration;
        StopCoroutine("InvincibleCoroutine");
        StartCoroutine("InvincibleCoroutine");
    }

    float invincibleDuration = 10f;
    IEnumerator InvincibleCoroutine()
    {
        float totalTime = 0f;
        while(true)
        {
            // Time only counts while the game is running, so time before the start does not use up
            // invincibility.
            if(GameManager.Instance.isGameStart)
                totalTime += Time.deltaTime;
            if(totalTime >= invincibleDuration)
            {
                break;
            }
            yield return null;        
        }
        isInvincible = false;
    }

    private void LateUpdate()
    {
        // Skipped until a UIManager exists.
        if(UIManager.Instance == null)
            return;

        Vector2 screenPos = Camera.main.WorldToScreenPoint(this.transform.position);
        var pos = this.transform.position;

        // Clamps each axis so the planet's center stays realInterval pixels inside the screen
        // edges, converting the clamped pixel back to world space; an axis already inside is left
        // alone.
        if(screenPos.x < realInterval)
        {
            pos.x = Camera.main.ScreenToWorldPoint(new Vector3(realInterval, 0f, 0f)).x;
        }
        else if(screenPos.x > Camera.main.pixelWidth - realInterval)
        {
            pos.x = Camera.main.ScreenToWorldPoint(new Vector3(Camera.main.pixelWidth - realInterval, 0f, 0f)).x;
        }

        if(screenPos.y < realInterval)
        {
            pos.y = Camera.main.ScreenToWorldPoint(new Vector3(0f, realInterval, 0f)).y;
        }
        else if(screenPos.y > Camera.main.pixelHeight - realInterval)
        {
            pos.y = Camera.main.ScreenToWorldPoint(new Vector3(0f, Camera.main.pixelHeight - realInterval, 0f)).y;
        }

        // Running in LateUpdate applies the clamp after this frame's Update-time movement.
        this.transform.position = pos;
    }

    public void AddBarrier(GameObject barrierObj)
    {
        Transform barrierTrans = barrierObj.transform;
        // The barrier becomes a child centered on the planet at unit local scale.
        barrierTrans.SetParent(this.transform);
        barrierTrans.localScale = Vector3.one;
        barrierTrans.localPosition = Vector3.zero;

        BarrierBase barrierBase = barrierObj.GetComponent<BarrierBase>();
        // Pushed last, so this barrier is the next one HitMe pops.
        myBarrierStack.Push(barrierBase);
    }

    void Die()
    {
        UIManager.Instance.TouchBlockOn();
        // Releases any touch still held, so dragging ends before game over.
        if(UIManager.Instance.touchScreen.eventDataTemp != null)
            UIManager.Instance.touchScreen.OnPointerUp(UIManager.Instance.touchScreen.eventDataTemp);
        GameManager.Instance.GameOver();
        StartCoroutine(DieDirection());
    }

    IEnumerator DieDirection()
    {
        // Disabling the collider first stops further triggers and hits during the 2.5 second
        // sequence.
        if(collider2D)
            collider2D.enabled = false;
        FireStop();
        RotateStop();
        isTriggerStay = false;
        transform.DOShakePosition(2f, 0.3f, 100);
        // Waits past the 2 second shake before exploding.
        yield return new WaitForSeconds(2.5f);
        GameManager.Instance.ExplosionParticle(this.transform.position, Quaternion.identity, 1f);
        foreach(Transform moonTrans in myMoonTrans)
        {
           // Moons get smaller explosions at 0.3 scale and are hidden before the planet itself is
           // deactivated.
           GameManager.Instance.ExplosionParticle(moonTrans.position, Quaternion.identity, 0.3f);
           moonTrans.gameObject.SetActive(false);
        }
        AudioManager.Instance.PlaySFX("planet_explosion");
        gameObject.SetActive(false);
    }
}
