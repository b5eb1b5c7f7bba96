/*
 * Reuses BasicSingleTurret's timed volley unchanged, with an empty pre-fire hook.
 */
using UnityEngine;
using DG.Tweening;

public class BasicMultiTurret : BasicSingleTurret {

    protected override void Awake() {
        base.Awake();
    }

    protected override void FireStartBefore() {
    }
}
