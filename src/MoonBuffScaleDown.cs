/*
 * Moon buff that, if a game manager exists, passes scaleRatio to the planet's scale-down buff.
 */
using UnityEngine;

public class MoonBuffScaleDown : MoonBase {
    [SerializeField] float scaleRatio = 0.9f;


    protected override void BuffAction()
    {
        if (GameManager.Instance)
        {
            GameManager.Instance.planet.BuffScaleDown(scaleRatio);
        }
    }
}
