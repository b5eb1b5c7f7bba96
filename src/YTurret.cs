/*
 * BasicSingleTurret variant that sets intervalTime to 0.33 on every FireStart.
 */
using UnityEngine;
using DG.Tweening;

public class YTurret : BasicSingleTurret {

    protected override void Awake() {
        base.Awake();
    }

    protected override void FireStartBefore() {
        intervalTime = 0.33f;
    }
}
