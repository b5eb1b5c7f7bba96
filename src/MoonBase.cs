/*
 * Base for moons. It keeps the moon upright when billboarding and kills ordinary enemies on
 * contact. Bosses take 1 damage on contact, then 1 per second of continued overlap. Bosses in
 * contact are tracked with their accumulated time, added on enter and dropped on exit or when
 * their object goes inactive. Two frames after Awake, if a game manager exists, BuffAction runs so
 * subclasses can apply their effect.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MoonBase : MonoBehaviour {

	[HideInInspector]
	public Transform transform;
	
	/// <summary>
	/// Per boss, the seconds accumulated toward its next 1-damage tick.
	/// </summary>
	private Dictionary<EnemyHealth, float> enemyHealthSet = new Dictionary<EnemyHealth, float>();
	private List<EnemyHealth> enemyHealthRemoveList = new List<EnemyHealth>();

	private float intervalTime;
	public ESATELLITE moonType;
	public bool isBillboard=true;

    protected virtual void Awake () {
		this.transform = GetComponent<Transform>();

		MoonBuffNextFrame();

		this.intervalTime = 1f;
	}

	void LateUpdate()
	{
		if (isBillboard)
		{
			this.transform.rotation = Quaternion.identity;
		}
	}

	void OnTriggerEnter2D(Collider2D col)
	{
		if (col.CompareTag("Enemy"))
		{
			EnemyBase enemyBase = col.GetComponent<EnemyBase>();
			if (enemyBase != null && !(enemyBase is EnemyBoss))
			{
				enemyBase.enemyHealth.HitMe(9999);
			}
		}
		//보스는 데미지를 입는다.
		else if (col.CompareTag("EnemyBoss"))
		{
			EnemyBase enemyBase = col.GetComponent<EnemyBase>();
			if (enemyBase == null )
			{
				enemyBase = col.GetComponentInParent<EnemyBase>();
			}
			// A true result from HitMe triggers the achievement check for killing a boss with a
			// moon.
			if (enemyBase.enemyHealth.HitMe(1))
			{
				PlayerInfo.Instance.AchievementKillBossUseMoonCheck();
			}
			if (!enemyHealthSet.ContainsKey(enemyBase.enemyHealth))
			{
				enemyHealthSet.Add(enemyBase.enemyHealth,0);
			}
		}
	}
	void OnTriggerExit2D(Collider2D col)
	{
		EnemyHealth enemyHealth = col.GetComponentInChildren<EnemyHealth>();
		if (enemyHealth == null)
		{
			enemyHealth = col.GetComponentInParent<EnemyHealth>();
		}

		if (enemyHealth != null)
		{
			if (enemyHealthSet.ContainsKey(enemyHealth))
			{
				enemyHealthSet.Remove(enemyHealth);
			}
		}
	}

	void FixedUpdate()
	{
		enemyHealthRemoveList.Clear();

		// The keys are copied because the loop writes values back into the dictionary while
		// iterating.
		List<EnemyHealth> keyList = new List<EnemyHealth>(enemyHealthSet.Keys);

		foreach (EnemyHealth key in keyList)
		{
			if (key.gameObject.activeSelf)
			{
				float time = enemyHealthSet[key];
				time += Time.fixedDeltaTime;
				// With a 0.02 step the total reaches the 1-second interval after about 50 steps.
				// Subtracting keeps the remainder so the ticks do not drift.
				if (time >= intervalTime)
				{
					time -= intervalTime;
					key.HitMe(1);
				}
				enemyHealthSet[key] = time;
			}
			else
			{
				enemyHealthRemoveList.Add(key);
			}
		}
		foreach (EnemyHealth key in enemyHealthRemoveList)
		{
			if (enemyHealthSet.ContainsKey(key))
				enemyHealthSet.Remove(key);
		}
	}
    void MoonBuffNextFrame()
    {
        if (GameManager.Instance)
        {
            StartCoroutine("MoonBuffNextFrameCorou");
        }
    }
    IEnumerator MoonBuffNextFrameCorou()
    {
        yield return null;
        yield return null;

        BuffAction();
    }
    protected virtual void BuffAction()
    {
    }

}
