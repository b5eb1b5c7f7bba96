/*
 * Moon buff that adds a planet slow aura, passing half of startScale and startScale itself.
 */
using UnityEngine;

public class MoonBuffSlowAura : MoonBase {

    [SerializeField] float startScale = 0.2f;

    protected override void BuffAction()
    {
        GameManager.Instance.AddPlanetSlowAura(startScale/2, true, startScale);
    }

}
