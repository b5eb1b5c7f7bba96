/*
 * Moon buff that adds speedRatio to the planet's speed buff.
 */
using UnityEngine;

public class MoonBuffSpeedUp : MoonBase {
    [SerializeField] float speedRatio = 0.1f;

    protected override void BuffAction()
    {
        GameManager.Instance.planet.BuffAddSpeed(speedRatio);
    }
}
