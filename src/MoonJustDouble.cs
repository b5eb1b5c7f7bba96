/*
 * Moon buff that asks the planet to make an extra moon from moonSrc, when one is set.
 */
using UnityEngine;

public class MoonJustDouble : MoonBase {

    [SerializeField]
    GameObject moonSrc;

    protected override void BuffAction()
    {
        if (moonSrc != null)
        {
            GameManager.Instance.planet.MakeMoon(moonSrc);
        }
    }
    
}
