/*
 * Tracks an enemy's hit points; projectile triggers and other callers go through HitMe. When HP
 * reaches zero, HitMe plays the explosion, rolls bonus drops, kills the enemy and fires the spawn
 * manager's kill event; otherwise it flashes the hit colour.
 */
using UnityEngine;

public class EnemyHealth : MonoBehaviour {

    [HideInInspector] public Transform transform;
    [HideInInspector] public EnemyBase enemy;

    [SerializeField] private float hpNow;
    [SerializeField] private float hpMax = 2f;

    [HideInInspector] public float dieParticleScale = 1f;

    void Awake()
    {
        transform = GetComponent<Transform>();
        enemy = GetComponent<EnemyBase>();
    }

    void OnEnable()
    {
        // Clears the owning enemy's death flag each time this component is enabled.
        enemy.isDie = false;
    }

    // 이놈은 HP 설정 !
    public void SetHp(float hp)
    {
        hpNow = hpMax = hp;
    }

    // 대미지 입을 때 호출해야함
    // 죽으면 true, 살았으면 false 반환
    public bool HitMe(float damage)
    {
        bool _isDie = false;

        // Clamped at zero: hpNow 2 hit for 3 becomes 0, not -1.
        hpNow = Mathf.Max(0, hpNow - damage);
        // Preview enemies never die here; at zero HP they take the hit branch instead.
        if (hpNow <= 0 && !enemy.isPreviewEnemy)
        {
            // 죽었으면 아이템 드랍
            _isDie = true;
            AudioManager.Instance.PlaySFX("enemy_explosion");
            RequestSpawnItem();
            enemy.Die();

            if (EnemySpawnManager.Instance.EnemyKillAction != null)
            {
                EnemySpawnManager.Instance.EnemyKillAction?.Invoke();
            }
        }
        else
        {
            enemy.HitRedColor();
            AudioManager.Instance.PlaySFX("enemy_hit");
        }

        return _isDie;
    }

    public void RequestSpawnItem()
    {
            if (Random.Range(0f, 100f) <= 0.7f) // 0.7%
            {
                GameManager.Instance.ItemDrop(transform.position, EItem.HEART);
            }

            // 보너스 코인 비휘 아이템이랑 곂치지 않게
            if (PlayerInfo.Instance.myData.selectSatellite == ESATELLITE.DROPBONUSCOIN)
            {
                if (Random.Range(0f, 100f) <= 1f) // 1%
                {
                    GameManager.Instance.ItemDrop(transform.position, EItem.COIN);
                }
            }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.CompareTag("Projectile"))
        {
            Projectile projectile = col.GetComponent<Projectile>();
            // Expects every object tagged Projectile to carry a Projectile component.
            HitMe(projectile.damage);
        }
    }
}
