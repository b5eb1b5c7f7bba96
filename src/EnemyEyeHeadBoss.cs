/*
 * The head of a snake-shaped boss: after a grow-in and an intro animation, it starts moving and
 * spawns a chain of tail segments one by one. SpawnDirection starts the sequence, and SpawnEndMove
 * hands over to AnimCheck, which swaps the animated model for the real one and starts SpawnTail.
 * Each Rotate call steers the eye toward the planet, records the head's position and moves the
 * tails. On death, it drops loot, stops enemy spawning, leaves a turret and destroys the tails one
 * after another.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class EnemyEyeHeadBoss : EnemyBase, IEnemySnake {

    private EnemyItemDrop itemDrop;

    public GameObject tailSrc;
    [SerializeField] private Transform eyeSpriteTrans;
    [SerializeField] private GameObject animModelObj;
    [SerializeField] private GameObject realModelObj;
    [SerializeField] private float eyeMoveGap = 0.175f;
    [SerializeField] private Animator animModelAnimator;

    public List<EnemyEyeTailBoss> tailList;
    private int orderInLayer = -100;
    private int spawnCount = 3;
    private float rotPerSec = 30f;

    Transform planetTrans;

    /// <summary>
    /// Shadows Component.transform with a settable property so the head satisfies IEnemySnake;
    /// Awake fills it with this object's Transform.
    /// </summary>
    [HideInInspector]
    public Transform transform { get; set; }

    protected override void Awake()
    {
        base.Awake();
        if (enemyHealth)
        {
            enemyHealth.dieParticleScale = 10f;
        }

        itemDrop = GetComponent<EnemyItemDrop>();
        transform = GetComponent<Transform>();
        // Overrides the field's default of 3, so each boss spawns 8 tail segments.
        spawnCount = 8;
    }

    protected override void OnEnable() // 초기화
    {
        transform.rotation = Quaternion.identity;
        tailList = new List<EnemyEyeTailBoss>();
        animModelObj.SetActive(true);
        realModelObj.SetActive(false);
        eyeSpriteTrans.localPosition = Vector3.zero;
        radius = 1f;
        if (freezeIconObj)
        {
            freezeIconObj.SetActive(false);
        }
        if (slowIconObj)
        {
            slowIconObj.SetActive(false);
        }
    }

    IEnumerator AnimCheck()
    {
        // Skips a frame, then polls the intro animation on layer 0. Once normalizedTime reaches 1,
        // the real model replaces it and movement and tail spawning start.
        yield return null; // wait next frame
        while (true)
        {
            AnimatorStateInfo stateInfo = animModelAnimator.GetCurrentAnimatorStateInfo(0);
            if (stateInfo.normalizedTime >= 1f)
            {
                animModelObj.SetActive(false);
                realModelObj.SetActive(true);
                MoveStart();
                StartCoroutine(SpawnTail());
                break;
            }

            yield return null;
        }
    }

    IEnumerator SpawnTail()
    {
        // One cached wait spaces the spawns 0.3 s apart, so the eighth tail appears 2.1 s after
        // the first.
        var wait = new WaitForSeconds(0.3f);
        for (int i = 0; i < spawnCount; i++)
        {
            AddTail();

            yield return wait;
        }
    }

    public void SpawnDirection()
    {
        // The collider stays off while the head grows from zero to full scale (0.6 s after a 0.2 s
        // delay), and SpawnEndMove turns it back on.
        if (collider2D)
        {
            collider2D.enabled = false;
        }
        transform.localScale = Vector3.zero;
        transform.DOScale(1f, 0.6f).SetDelay(0.2f).OnComplete(() =>
        {
            SpawnEndMove();
        });
    }

    private void SpawnEndMove()
    {
        // The tween can finish after the boss has been deactivated; in that case nothing more is
        // started.
        if (!gameObject.activeSelf) return;

        if (GameManager.Instance)
        {
            GameManager.Instance.BossSpawnWarpOff();
        }

        StartCoroutine(AnimCheck());

        if (collider2D)
        {
            collider2D.enabled = true;
        }
    }

    public float radius { get; set; }
    public Vector3 prevPos { get; set; }

    // The head is moved by EnemyBase's move coroutine; only tail segments use these two.
    public void Move()
    {
    }

    public void RePosition()
    {
    }

    protected override void Rotate()
    {
        // The first call only caches the planet's transform; the eye starts following on the next
        // call.
        if (planetTrans == null)
        {
            planetTrans = GameManager.Instance.planet.transform;
        }
        else
        {
            Vector3 dir = planetTrans.position - transform.position;
            // Each frame, eases the eye sprite toward an offset of eyeMoveGap in the planet's
            // direction, by a share set by Time.deltaTime * 5.
            eyeSpriteTrans.localPosition = Vector3.Lerp(eyeSpriteTrans.localPosition, dir.normalized * eyeMoveGap, Time.deltaTime * 5f);
        }

        // prevPos must be stored before TailMove, since the first tail moves toward the head's
        // prevPos.
        prevPos = transform.position;
        TailMove();
    }

    protected override void DieBefore()
    {
        if (itemDrop != null)
        {
            // Ten coins by default; with the gold-drop planet selected it becomes (int)(10 * 1.5)
            // = 15.
            int coinCount = 10;

            if (PlayerInfo.Instance.myData.selectPlanet == EPlanet.PLANET_DROPGOLD)
            {
                coinCount = (int)(coinCount * 1.5f);
            }

            for (int i = 0; i < coinCount; i++)
            {
                itemDrop.DropItem(EItem.COIN);
            }

            if (Random.value <= 0.8f) // 80%
            {
                itemDrop.DropItem(EItem.KEY);
            }
            if (Random.value <= 0.6f) // 60%
            {
                itemDrop.DropItem(EItem.GEM);
            }

        }
        // 스포너 넘기기 stop
        EnemySpawnManager.Instance.SpawnStop();

        GameObject spaceTurret = null;
        // The turret comes back through the ref argument and may stay null, which the check below
        // handles.
        GameManager.Instance.SpawnSpaceGarbageTurret(transform.position, Quaternion.identity, ref spaceTurret);

        if (spaceTurret != null)
        {
            Vector3 randomDirection = new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), 0);
            spaceTurret.transform.DOMove(randomDirection.normalized, 0.6f);
        }
    }

    protected override void DieDirection()
    {
        AllTailDestroy();
    }

    private void AllTailDestroy()
    {
        for (int i = 0; i < tailList.Count; i++)
        {
            // Each tail dies by name through Invoke, 0.1 s apart starting at 0.1 s, so with 8
            // tails the last goes at 0.8 s.
            tailList[i].Invoke("Die", (i * 0.1f) + 0.1f);
        }
    }


    void AddTail()
    {
        GameObject tailObj = null;
        // A new tail appears at the current last tail, or at the head if there is none yet. It is
        // linked to that segment as its parent, so the chain runs head, tail 0, tail 1 and so on.
        if (tailList.Count > 0)
        {
            tailObj = Instantiate(tailSrc, tailList[tailList.Count - 1].transform.position, Quaternion.identity);
        }
        else
        {
            tailObj = Instantiate(tailSrc, transform.position, Quaternion.identity);
        }

        EnemyEyeTailBoss tail = tailObj.GetComponent<EnemyEyeTailBoss>();
        tail.radius = radius;

        if (tailList.Count == 0)
        {
            tail.myParent = this;
        }
        else
        {
            tail.myParent = tailList[tailList.Count - 1];
        }

        tail.FireStart();
        // Post-increment gives the first tail -100, the next -99 and so on, so each newer segment
        // sorts above the one before.
        tail.spriteRenderer.sortingOrder = orderInLayer++;
        tailList.Add(tail);
    }

    public void TailMove()
    {
        // Runs in spawn order, so each tail's parent has already stored its pre-move prevPos
        // before the child follows it.
        foreach (EnemyEyeTailBoss tail in tailList)
        {
            tail.Move();
            tail.RePosition();
        }
    }

}
