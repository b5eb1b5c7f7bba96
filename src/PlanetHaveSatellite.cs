/*
 * A planet variant with a second satellite: after the base setup, Awake builds a separate pivot
 * that MoonRotate turns at -25 degrees per second, and hangs one moon 3 units out on it. Unlike
 * the main pivot, this one starts turning at once, and RotateStop does not stop it.
 */
using DG.Tweening;
using UnityEngine;

public class PlanetHaveSatellite : PlanetBase
{
    Transform subMoonTrans;
    Transform subSatelliteTrans;
    [SerializeField] GameObject satelliteSrc;

    protected override void Awake()
    {
        base.Awake();
        var subSatelliteObj = new GameObject("SubSatellitePivot");
        var mRotate = subSatelliteObj.AddComponent<MoonRotate>();
        mRotate.rotatePerSec = -25f;        
        mRotate.RotateStart();
        subSatelliteTrans = subSatelliteObj.transform;
        subSatelliteTrans.SetParent(this.transform);
        subSatelliteTrans.localPosition = Vector3.zero;
        subSatelliteTrans.localRotation = Quaternion.identity;
        MakeSubMoon();
    }

    void MakeSubMoon()
    {
        GameObject subMoon = GameObject.Instantiate<GameObject>(satelliteSrc);
        subMoonTrans = subMoon.transform;
        subMoonTrans.SetParent(subSatelliteTrans);
        subMoonTrans.localPosition = new Vector3(3f, 0f, 0f);
        subMoonTrans.localScale = Vector3.one;
    }

    public override void SubMoonPositionReset()
    {
        subMoonTrans.localScale = Vector3.zero;
        // The moon regrows from zero over 0.5 seconds after a 0.2 second delay, back at radius 3.
        subMoonTrans.DOScale(1f, 0.5f).SetDelay(0.2f);
        subMoonTrans.localPosition = new Vector3(3f, 0f, 0f);
    }
}
