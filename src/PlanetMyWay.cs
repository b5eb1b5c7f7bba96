/*
 * A planet variant that starts with 투사체스케일 at 6 instead of 1.
 */
using UnityEngine;

public class PlanetMyWay : PlanetBase
{
    protected override void Awake()
    {
        base.Awake();
        Buff투사체스케일업(5f);
    }
}
