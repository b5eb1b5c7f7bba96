/*
 * Spawns pooled enemies at points just outside the camera view, tracks the live ones, and can
 * clear them all at once. Awake builds a ring of 120 spawn points. SpawnStart runs a coroutine
 * that picks a spawn interval and speed from the wave number. It then spawns one enemy per
 * interval while the tracked count stays near 150. RemoveSpawnEnemy drops entries from that set,
 * and SpawnStop ends the coroutine and kills every tracked enemy. SpawnEnemyBoss separately picks
 * a boss type and scales its HP by wave.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemySpawnManager : MonoBehaviour {
    /// <summary>
    /// Assigned in Awake, so it refers to the most recently awakened instance.
    /// </summary>
    public static EnemySpawnManager Instance = null;

    public System.Action EnemyKillAction = null;

    /// <summary>
    /// One point per 3 degrees, giving 120 candidates; filled once in Awake.
    /// </summary>
    private List<Vector3> randomPos = new List<Vector3>();
    /// <summary>
    /// Its Count throttles the spawn loop, and AllEnemyKill empties it.
    /// </summary>
    private HashSet<EnemyHealth> enemyHealthSet = new HashSet<EnemyHealth>();
    /// <summary>
    /// Scratch list, so Die runs only after the set has been cleared rather than while it is
    /// enumerated.
    /// </summary>
    private List<EnemyHealth> reserveRemoveList = new List<EnemyHealth>();

    private void Awake() {
        Instance = this;

        Camera m = Camera.main;
        for (int i = 0; i < 360; i += 3) {
            // Adding 90 degrees makes the first point straight up; each point lies 18 world units
            // from the origin at z 0.
            Vector3 v = new Vector3(Mathf.Cos((i + 90) * Mathf.Deg2Rad), Mathf.Sin((i + 90) * Mathf.Deg2Rad), 0);
            v *= 18;
            // Off-screen coordinates are moved to 100 px past the left or right edge, or 80 px
            // past the bottom or top (w.x of -300 becomes -100). In-range coordinates stay
            // unchanged, and w.z keeps the depth for the reverse conversion.
            Vector3 w = m.WorldToScreenPoint(v);

            if (w.x < 0) w.x = -100;
            else if (w.x > m.pixelWidth) w.x = m.pixelWidth + 100;

            if (w.y < 0) w.y = -80;
            else if (w.y > m.pixelHeight) w.y = m.pixelHeight + 80;

            randomPos.Add(m.ScreenToWorldPoint(w));
        }

        // PlayerInfo.Instance must already exist when this Awake runs.
        EnemyKillAction += PlayerInfo.Instance.AchievementDataKillEnemyCheck;
    }

    public void SpawnStart() {
        // Started by name so that StopCoroutine with the same string can end it.
        StartCoroutine("EnemySpawnStartCoroutine");
    }

    public void SpawnStop() {
        StopCoroutine("EnemySpawnStartCoroutine");
        AllEnemyKill();
    }

    private IEnumerator EnemySpawnStartCoroutine() {
        // If the game has not started, nothing spawns, and SpawnStart must be called again later.
        if (!GameManager.Instance.isGameStart) yield break;
        int limitSpawnCount = 150;
        float moveSpeed = 2f;
        float spawnIntervalTime = 0.15f;

        // The tiers always overwrite the defaults above; for example, WaveNum 9 gives 0.3 s and
        // speed 2.2.
        if (GameManager.Instance.WaveNum <= 5) {
            spawnIntervalTime = 0.5f;                       // 생성 딜레이 0.5 롱
            moveSpeed = 1.8f;
        } else if (GameManager.Instance.WaveNum <= 7) {
            spawnIntervalTime = 0.4f;
            moveSpeed = 2f;
        } else if (GameManager.Instance.WaveNum <= 10) {
            spawnIntervalTime = 0.3f;                       // 생성 딜레이 0.3 미디움
            moveSpeed = 2.2f;
        } else if(GameManager.Instance.WaveNum <= 12) {
            spawnIntervalTime = 0.25f;
            moveSpeed = 2.4f;
        }else if (GameManager.Instance.WaveNum <= 14) {
            spawnIntervalTime = 0.2f;                       // 생성 딜레이 0.2 숏
            moveSpeed = 2.5f;
        } else if(GameManager.Instance.WaveNum <= 17) {
            spawnIntervalTime = 0.15f;                      // 0.15 매우 숏       
            moveSpeed = 2.7f;
        } else if (GameManager.Instance.WaveNum <= 20) {
            spawnIntervalTime = 0.1f;     // 0.1 매우매우 숏
            moveSpeed = 3f;
        } else {
            spawnIntervalTime = 0.05f;    // 0.05 엄청 숏
            moveSpeed = 3.3f;
        }

        // The tier is fixed for the coroutine's lifetime, so a wave change applies only after a
        // restart.
        var wait = new WaitForSeconds(spawnIntervalTime);

        while (true) {
            yield return wait;

            int rand = Random.Range(0, randomPos.Count);
            // When the pool yields no object, this tick spawns nothing.
            if (ObjectPoolManager.TryGetNextObject("Enemy", randomPos[rand], Quaternion.identity, out GameObject newobj)) {
                newobj.transform.localScale = Vector3.one;

                EnemyBase enemyComponent = newobj.GetComponent<EnemyBase>();
                enemyComponent.moveSpeed = moveSpeed;
                enemyComponent.MoveStart();

                EnemyHealth enemyHealth = newobj.GetComponent<EnemyHealth>();
                enemyHealth.SetHp(1);

                AddSpawnEnemy(enemyHealth);
            }

            // A spawn happens while Count is at most 150, so the set can reach 151 before spawning
            // pauses.
            yield return new WaitUntil(() => enemyHealthSet.Count <= limitSpawnCount);
        }

    }

    private void AddSpawnEnemy(EnemyHealth eh) {
        if (!enemyHealthSet.Contains(eh)) enemyHealthSet.Add(eh);
    }

    public void RemoveSpawnEnemy(EnemyHealth eh, bool isKill = true) {
        // 플레이어가 죽이거나, 보스 등장 시킨 것만 지움

        if(enemyHealthSet.Contains(eh)) enemyHealthSet.Remove(eh);
    }

    public void SpawnEnemyBoss(ref GameObject bossObj) {

        string bossName = string.Empty;
        float moveSpeed = 1.7f;

        if(GameManager.Instance.WaveNum <= 1) {
            moveSpeed = 1.7f;
        } else if(GameManager.Instance.WaveNum <= 5) {
            moveSpeed = 1.85f;
        } else if(GameManager.Instance.WaveNum <= 15) {
            moveSpeed = 2;
        } else {
            moveSpeed = 2.4f;
        }

        bool isSpecialBoss = false;
        // 5 WaveNum 나머지가 0으로 떨어지면 특수 보스 { bool for 활동 정지 }
        if (GameManager.Instance.WaveNum % GameManager.EYEBOSSINTERVAL == 0) {
            isSpecialBoss = true;

            // Values 1 to 100 split as 33, 33 and 34 across the three eye bosses.
            int rand = Random.Range(1, 101);
            if(rand <= 33) {
                bossName = "EnemyEyeBoss";
            }else if(rand <= 66) {
                bossName = "EnemyEyeChargerBoss";
            } else {
                bossName = "EnemyEyeHeadBoss";
            }
        } else {
            bossName = "EnemyBoss";
        }

        // Placed above the origin and rotated 180 degrees.
        ObjectPoolManager.TryGetNextObject(bossName, new Vector3(0, 11.7f, 0), Quaternion.Euler(0, 0, 180), out bossObj);

        EnemyBase enemyComponent = bossObj.GetComponent<EnemyBase>();
        if (enemyComponent) {
            enemyComponent.moveSpeed = moveSpeed;
        }

        if (enemyComponent is EnemyBoss) {
            var boss = enemyComponent as EnemyBoss;
            boss.SpawnDirection();
            // WaveNum 4 gives 3 × 10 + 20 = 50 HP; the eye bosses below get 3 × 15 + 20 = 65.
            boss.enemyHealth.SetHp((GameManager.Instance.WaveNum - 1) * 10 + 20);
        } else if(enemyComponent is EnemyEyeBoss) {
            var eyeBoss = enemyComponent as EnemyEyeBoss;
            eyeBoss.SpawnDirection();
            eyeBoss.enemyHealth.SetHp((GameManager.Instance.WaveNum - 1) * 15 + 20);
        }else if (enemyComponent is EnemyEyeChargerBoss) {
            var eyeChargerBoss = enemyComponent as EnemyEyeChargerBoss;
            eyeChargerBoss.SpawnDirection();
            eyeChargerBoss.enemyHealth.SetHp((GameManager.Instance.WaveNum - 1) * 15 + 20);
        } else if(enemyComponent is EnemyEyeHeadBoss) {
            var eyeHeadBoss = enemyComponent as EnemyEyeHeadBoss;
            eyeHeadBoss.SpawnDirection();
            eyeHeadBoss.enemyHealth.SetHp((GameManager.Instance.WaveNum - 1) * 15 + 20);
        }
    }

    public void AllEnemyKill() {
        // 게임 오버 시 모든 Enemy를 비워줌
        // 이 과정에서 PlayerInfo의 Kill Score를 Call 하는 Action도 사라짐.

        foreach(var v in enemyHealthSet) {
            // The null check skips entries whose objects have been destroyed.
            if (v != null) {
                reserveRemoveList.Add(v);
            }
        }

        // Clearing before calling Die means the set is no longer being enumerated, so changes Die
        // makes to it cannot break the loop.
        enemyHealthSet.Clear();

        for(int i = 0; i < reserveRemoveList.Count; i++) {
            reserveRemoveList[i].enemy.Die();
        }

        reserveRemoveList.Clear();
    }


}
