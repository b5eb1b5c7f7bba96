/*
 * A planet variant whose rotation and attack speed ratios start at 2 instead of 1.
 */
using UnityEngine;

public class PlanetSuperFast : PlanetBase
{
    protected override void Awake()
    {
        base.Awake();
        BuffAddSpeed(1f);
    }
}
