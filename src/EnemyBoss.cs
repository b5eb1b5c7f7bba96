/*
 * Boss variant of EnemyBase that grows in with its collider off, then starts the usual
 * planet-bound movement, turns smoothly, and on death drops a larger loot set and leaves a garbage
 * turret behind.
 */
using UnityEngine;
using DG.Tweening;

public class EnemyBoss : EnemyBase
{
    private EnemyItemDrop itemDrop;

    protected override void Awake()
    {
        base.Awake();
        enemyHealth.dieParticleScale = 12f;
        itemDrop = GetComponent<EnemyItemDrop>();
    }

    /// <summary>
    /// Replaces the base OnEnable entirely, so no 13 s Disappear is scheduled and sprite colours,
    /// collider and frozen flag are not reset here.
    /// </summary>
    protected override void OnEnable()
    {
        transform.rotation = Quaternion.identity;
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
    /// The collider stays off for the 0.2 s delay plus the 0.6 s scale-up, so the boss cannot be
    /// hit while growing.
    /// </summary>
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

    private void SpawnEndMove()
    {
        GameManager.Instance.bossSpawnEffectPS.Stop();
        GameManager.Instance.BossSpawnWarpOff();
        MoveStart();
        if (collider2D != null)
            collider2D.enabled = true;
    }

    protected override void Rotate()
    {
        // Covers 3 × deltaTime of the remaining turn each frame instead of the base snap on every
        // second frame.
        transform.up = Vector3.Lerp(transform.up, moveDir, Time.deltaTime * 3f);
    }

    protected override void DieBefore()
    {
        if(itemDrop != null)
        {
            int itemSpawnCount = 6;
            // Example: 6 coins become (int)(6 × 1.5) = 9 on PLANET_DROPGOLD.
            if(PlayerInfo.Instance.myData.selectPlanet == EPlanet.PLANET_DROPGOLD)
            {
                itemSpawnCount = (int)(itemSpawnCount * 1.5f);
            }
            for (int i = 0; i < itemSpawnCount; i++)
                itemDrop.DropItem(EItem.COIN);

            if (UnityEngine.Random.value <= 0.5f)
                itemDrop.DropItem(EItem.KEY);

            if (UnityEngine.Random.value <= 0.4f)
                itemDrop.DropItem(EItem.GEM);
        }

        AudioManager.Instance.PlaySFX("planet_explosion");
        EnemySpawnManager.Instance.SpawnStop();
        GameObject spaceGarbageTurret = null;

        GameManager.Instance.SpawnSpaceGarbageTurret(this.transform.position, Quaternion.identity, ref spaceGarbageTurret);
        if (spaceGarbageTurret != null)
        {
            Vector3 randPos = new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f), 0f);
            // DOMove is absolute here, so the turret heads to a point 0.7 units from the world
            // origin in a random direction.
            spaceGarbageTurret.transform.DOMove(randPos.normalized * 0.7f, 0.6f);
        }
    }
}
