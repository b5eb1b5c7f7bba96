/*
 * Moon buff that doubles the parent rotator's current speed by adding its own rate to it.
 */
using UnityEngine;

public class MoonSuperFastRotate : MoonBase {


    protected override void BuffAction()
    {
        MoonRotate mr = GetComponentInParent<MoonRotate>();
        if (mr != null)
        {
            mr.AddRotateSpeed(mr.rotatePerSec);
            Debug.Log("달버프 회전속도 상향");
        }
    }
}
