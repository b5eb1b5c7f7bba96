/*
 * A planet variant whose rotation and attack speed ratios start at 1.5 instead of 1.
 */
using UnityEngine;

public class PlanetFastFast : PlanetBase
{
    protected override void Awake()
    {
        base.Awake();
        BuffAddSpeed(0.5f);
    }
}
