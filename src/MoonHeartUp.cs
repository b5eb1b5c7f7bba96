/*
 * Moon buff that raises the planet's maximum hp by hpCount through SetHp.
 */
using UnityEngine;

public class MoonHeartUp : MoonBase {

    [Header("2 == 한칸 // 1 == 반칸")]
    [SerializeField] int hpCount = 2;


    protected override void BuffAction()
    {
        GameManager.Instance.planet.SetHp(GameManager.Instance.planet.hpMax + hpCount);
    }
}
