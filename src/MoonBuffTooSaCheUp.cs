/*
 * Moon buff that passes tooSaCheScaleUpRatio, 0.1 by default, to the planet's matching buff
 * method.
 */
using UnityEngine;

public class MoonBuffTooSaCheUp : MoonBase {
    [SerializeField] float tooSaCheScaleUpRatio = 0.1f;

    protected override void BuffAction()
    {
        GameManager.Instance.planet.Buff투사체스케일업(tooSaCheScaleUpRatio);
    }
}
