/*
 * Eye boss that, besides turrets and planet-bound movement, charges on a loop: SkillCoolTime
 * counts 8 s, ChargerModeOn stops movement and raises the wall box, ChargerModeAnimSync shakes the
 * boss and launches it at the planet as a physics body, and WaitMoveStop waits for it to slow down
 * before resuming movement and restarting the count. AnimCheck starts the first cycle after the
 * intro, and the swap between the animated and real model objects marks the intro and charge
 * phases. DieDirection clears the wall box and velocity that a death during a charge leaves
 * behind.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class EnemyEyeChargerBoss : EnemyBase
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

    private TurretBase[] turrets;
    private Transform planetTrans;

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
    /// Resets to the intro state without the base OnEnable; the turrets are left as they are.
    /// </summary>
    protected override void OnEnable()
    {
        transform.rotation = Quaternion.identity;
        eyeSpriteTrans.localPosition = Vector3.zero;

        animModelObj.SetActive(true);
        realModelObj.SetActive(false);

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
    /// The same intro hand-over as the plain eye boss, after which the first SkillCoolTime begins.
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
                StartCoroutine(SkillCoolTime());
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
    /// Returns if the boss was disabled during the grow-in, since a coroutine cannot start on an
    /// inactive object.
    /// </summary>
    private void SpawnEndMove()
    {
        if (gameObject.activeSelf == false)
            return;

        if (GameManager.Instance != null)
            GameManager.Instance.BossSpawnWarpOff();

        StartCoroutine(AnimCheck());
        if (collider2D != null)
            collider2D.enabled = true;
    }

    /// <summary>
    /// At rotPerSec 30 the weapon turns a full circle every 12 s.
    /// </summary>
    protected override void Rotate()
    {
        if (planetTrans == null)
        {
            planetTrans = GameManager.Instance.planet.transform;
        }
        else
        {
            // 눈 설정
            Vector3 dir = planetTrans.position - transform.position;
            eyeSpriteTrans.localPosition = Vector3.Lerp(eyeSpriteTrans.localPosition, dir.normalized * eyeMoveGap, Time.deltaTime * 5f);
        }

        // 돌리기
        weaponTrans.Rotate(0f, 0f, rotPerSec * Time.deltaTime);
    }

    protected override void DieBefore()
    {
        if (itemDrop != null)
        {
            int itemSpawnCount = 10;
            if (PlayerInfo.Instance.myData.selectPlanet == EPlanet.PLANET_DROPGOLD)
            {
                itemSpawnCount = (int)(itemSpawnCount * 1.5f);
            }
            for (int i = 0; i < itemSpawnCount; i++)
                itemDrop.DropItem(EItem.COIN);

            if (UnityEngine.Random.value <= 0.8f)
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
            spaceGarbageTurret.transform.DOMove(randPos.normalized, 0.6f);
        }
    }

    /// <summary>
    /// A death mid-charge stops WaitMoveStop before its end, so the wall box and the charge's speed
    /// are reset here as it would.
    /// </summary>
    protected override void DieDirection()
    {
        GameManager.Instance.wallBox.Off();
        rigidbody2D.velocity = Vector3.zero;
    }

    /// <summary>
    /// Starts a charge: the wall box goes on, MoveStop ends MoveCoroutine and sets isFreeze, and
    /// the animated model replaces the real one for the wind-up animation.
    /// </summary>
    public void ChargerModeOn()
    {
        GameManager.Instance.wallBox.On();
        MoveStop();
        animModelObj.SetActive(true);
        realModelObj.SetActive(false);

        animModelAnimator.Play("ChargerModeOn");
        StartCoroutine(ChargerModeAnimSync());
    }

    /// <summary>
    /// Waits a frame for the new state, then until the wind-up animation has played through once.
    /// </summary>
    IEnumerator ChargerModeAnimSync()
    {
        yield return null;
        while(true)
        {
            AnimatorStateInfo animatorStateInfo = animModelAnimator.GetCurrentAnimatorStateInfo(0);
            if (animatorStateInfo.normalizedTime >= 1f)
            {
                break;
            }
            yield return null;
        }

        // A 1.2 s shake of strength 0.3 that fades out; the 1.3 s wait below lets it finish before
        // the launch.
        transform.DOShakePosition(1.2f, 0.3f, 100, 360, false, true);

        // Makes the body dynamic so the impulse moves it; zero gravity keeps the charge straight,
        // and drag 0.5 bleeds off speed so WaitMoveStop can end.
        rigidbody2D.isKinematic = false;
        rigidbody2D.gravityScale = 0f;
        rigidbody2D.drag = 0.5f;
        yield return new WaitForSeconds(1.3f);

        Vector3 dir = GameManager.Instance.planet.transform.position - transform.position;
        // An impulse of 30 toward the planet's current position, so the launch speed is 30 divided
        // by the body's mass.
        rigidbody2D.AddForce(dir.normalized * 30f, ForceMode2D.Impulse);

        StartCoroutine(WaitMoveStop());
    }

    /// <summary>
    /// Ends the charge once speed falls to 4 or below and halts the body, then plays the recovery
    /// animation to its end before restoring movement, the real model and the cooldown.
    /// </summary>
    IEnumerator WaitMoveStop()
    {
        yield return new WaitUntil(() =>
        {
            return rigidbody2D.velocity.magnitude <= 4f;
        });

        rigidbody2D.velocity = Vector3.zero;

        animModelAnimator.Play("ChargerModeOff");
        yield return null;
        while (true)
        {
            AnimatorStateInfo animatorStateInfo = animModelAnimator.GetCurrentAnimatorStateInfo(0);
            if (animatorStateInfo.normalizedTime >= 1f)
            {
                break;
            }
            yield return null;
        }
        yield return null;
        GameManager.Instance.wallBox.Off();
        MoveStart();
        animModelObj.SetActive(false);
        realModelObj.SetActive(true);
        StartCoroutine(SkillCoolTime());

    }

    /// <summary>
    /// Adds up scaled frame time, so a zero time scale also halts the countdown; after 8 s it
    /// starts the next charge and ends.
    /// </summary>
    IEnumerator SkillCoolTime()
    {
        float totalTime = 0f;
        float coolTime = 8f;
        while(true)
        {
            totalTime += Time.deltaTime;
            if(totalTime >= coolTime)
            {
                ChargerModeOn();
                break;
            }

            yield return null;
        }
        
    }
}
