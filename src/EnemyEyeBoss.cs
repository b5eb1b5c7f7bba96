/*
 * Eye boss built on EnemyBase: after a grow-in it waits for an intro animation on an animated
 * model, then swaps to the real model, starts its child turrets firing and begins moving. Its
 * Rotate override, run on each movement frame, keeps the eye sprite looking toward the planet and
 * spins the weapon. Its death hook drops loot and leaves a garbage turret.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class EnemyEyeBoss : EnemyBase
{
    private EnemyItemDrop itemDrop;

    [SerializeField]
    private Transform eyeSpriteTrans;
    [SerializeField]
    private Transform weaponTrans;

    [SerializeField]
    private GameObject animModelObj;
    [SerializeField]
    private GameObject realModelObj;

    [SerializeField]
    private Animator animModelAnimator;
    [SerializeField]
    private Animator weaponAnim;

    /// <summary>
    /// Every TurretBase in the children, found once in Awake; OnEnable reactivates them and
    /// AnimCheck starts their fire.
    /// </summary>
    private TurretBase[] turrets;
    private Transform planetTrans;

    /// <summary>
    /// How far from the centre, in local units, the eye sprite drifts toward the planet.
    /// </summary>
    [SerializeField]
    private float eyeMoveGap = 0.175f;
    private float rotPerSec = 30f;
    protected override void Awake()
    {
        base.Awake();
        if (enemyHealth != null)
            enemyHealth.dieParticleScale = 10f;
        itemDrop = GetComponent<EnemyItemDrop>();
        turrets = GetComponentsInChildren<TurretBase>();
    }

    /// <summary>
    /// Resets to the intro state without calling the base OnEnable: animated model shown, real
    /// model hidden, turrets back on, and no Disappear timer set.
    /// </summary>
    protected override void OnEnable()
    {
        transform.rotation = Quaternion.identity;
        eyeSpriteTrans.localPosition = Vector3.zero;

        animModelObj.SetActive(true);
        realModelObj.SetActive(false);

        foreach (TurretBase turret in turrets)
        {
            turret.gameObject.SetActive(true);
        }

        if (freezeIconObj != null)
        {
            freezeIconObj.SetActive(false);
        }

        if (slowIconObj != null)
        {
            slowIconObj.SetActive(false);
        }
    }

    /// <summary>
    /// Waits a frame so the animator has entered its state, then polls until normalizedTime reaches
    /// 1, opens the weapon, waits 1 s and hands over to the real model, the turrets and movement.
    /// </summary>
    IEnumerator AnimCheck()
    {
        yield return null;

        while (true)
        {
            AnimatorStateInfo animatorStateInfo = animModelAnimator.GetCurrentAnimatorStateInfo(0);
            if (animatorStateInfo.normalizedTime >= 1f)
            {
                if (weaponAnim != null)
                    weaponAnim.Play("Open");
                yield return new WaitForSeconds(1f);
                animModelObj.SetActive(false);
                realModelObj.SetActive(true);
                foreach (TurretBase turret in turrets)
                    turret.FireStart();
                MoveStart();
                break;
            }
            yield return null;
        }
    }

    public void SpawnDirection()
    {
        if (collider2D != null)
            collider2D.enabled = false;
        transform.localScale = Vector3.zero;
        transform.DOScale(1f, 0.6f).SetDelay(0.2f).OnComplete(() =>
        {
            SpawnEndMove();
        });
    }

    /// <summary>
    /// The tween completion may arrive after the boss was disabled during the grow-in; without this
    /// guard StartCoroutine would run on an inactive object.
    /// </summary>
    private void SpawnEndMove()
    {
        if (gameObject.activeSelf == false)
            return;

        if(GameManager.Instance != null)
            GameManager.Instance.BossSpawnWarpOff();

        StartCoroutine(AnimCheck());
        if (collider2D != null)
            collider2D.enabled = true;
    }

    protected override void Rotate()
    {
        // The first call only caches the planet transform, so the eye starts tracking on the next
        // frame.
        if(planetTrans == null)
        {
            planetTrans = GameManager.Instance.planet.transform;
        }
        else
        {
            // 눈 설정
            Vector3 dir = planetTrans.position - transform.position;
            // Example: with the planet straight below, the eye's target is (0, -0.175), and each
            // frame covers 5 × deltaTime of the remaining gap.
            eyeSpriteTrans.localPosition = Vector3.Lerp(eyeSpriteTrans.localPosition, dir.normalized * eyeMoveGap, Time.deltaTime * 5f);
        }

        // 돌리기
        weaponTrans.Rotate(0f, 0f, rotPerSec * Time.deltaTime);
    }

    protected override void DieBefore()
    {
        Debug.Log("1142412");
        if (itemDrop != null)
        {
            int itemSpawnCount = 10;
            // 10 coins, or (int)(10 × 1.5) = 15 on PLANET_DROPGOLD, followed by an 85% key roll
            // and a 60% gem roll.
            if (PlayerInfo.Instance.myData.selectPlanet == EPlanet.PLANET_DROPGOLD)
            {
                itemSpawnCount = (int)(itemSpawnCount * 1.5f);
            }
            for (int i = 0; i < itemSpawnCount; i++)
                itemDrop.DropItem(EItem.COIN);

            if (UnityEngine.Random.value <= 0.85f)
                itemDrop.DropItem(EItem.KEY);

            if (UnityEngine.Random.value <= 0.6f)
                itemDrop.DropItem(EItem.GEM);
        }

        EnemySpawnManager.Instance.SpawnStop();
        GameObject spaceGarbageTurret = null;

        GameManager.Instance.SpawnSpaceGarbageTurret(this.transform.position, Quaternion.identity, ref spaceGarbageTurret);
        if (spaceGarbageTurret != null)
        {
            Vector3 randPos = new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f), 0f);
            // An absolute move to a point 1 unit from the world origin in a random direction.
            spaceGarbageTurret.transform.DOMove(randPos.normalized, 0.6f);
        }
    }
}
