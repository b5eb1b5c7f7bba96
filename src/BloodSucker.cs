/*
 * Counts enemy kills reported by the spawn manager's kill event, and each time the count reaches
 * killIntervalCount it resets to zero and heals this object's planet by 2.
 */
using UnityEngine;

[RequireComponent(typeof(PlanetBase))]
public class BloodSucker : MonoBehaviour {

    [SerializeField]
    int killCount = 0;
    PlanetBase planet;

    [SerializeField] int killIntervalCount = 10;

    private void Awake()
    {
        planet = GetComponent<PlanetBase>();
    }
    void Start()
    {
        if (EnemySpawnManager.Instance)
        {
            EnemySpawnManager.Instance.EnemyKillAction += KillCountUp;
        }
    }

    public void KillCountUp()
    {
        killCount += 1;

        if (killCount == killIntervalCount)
        {
            killCount = 0;
            planet.Heal(2);
        }
    }
}
