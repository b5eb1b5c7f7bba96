/*
 * A planet variant whose rotation and attack speed ratios start at 0.7 instead of 1.
 */
using UnityEngine;

public class PlanetSlow : PlanetBase
{
    protected override void Awake()
    {
        base.Awake();
        BuffAddSpeed(-0.3f);
    }
}
