/*
 * Moon whose buff does nothing, leaving only the shared moon contact behaviour.
 */
using UnityEngine;

public class MoonCoffee : MoonBase {

    [SerializeField] float cool = 2f;
    protected override void BuffAction()
    {

    }
}
