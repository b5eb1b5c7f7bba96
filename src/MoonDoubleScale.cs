/*
 * Moon buff that doubles this moon's own scale.
 */
using UnityEngine;

public class MoonDoubleScale : MoonBase {
    protected override void BuffAction()
    {
        transform.localScale = Vector3.one * 2f;
    }
}
