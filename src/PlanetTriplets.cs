/*
 * A planet variant whose slots come from the transforms already listed in spawnList instead of
 * being generated on a circle; Init puts one slot prefab under each of them. Rotation spins each
 * transform in slotTransArr about its own pivot rather than turning one shared parent.
 */
using System.Collections;
using UnityEngine;

public class PlanetTriplets : PlanetBase {
    public Transform[] slotTransArr;

    public override void Init() {
        // Unlike the base Init, no slots are generated here, so spawnList must already hold the
        // slot transforms.
        Reset();
        MakeSatellitePivot();

        foreach (Transform spawnT in spawnList) {
            GameObject slotObj = GameObject.Instantiate<GameObject>(turretSlotSrc, spawnT);
            slotObj.name = "SlotTrans";
            Transform slotTrans = slotObj.transform;
            slotTrans.localPosition = Vector3.zero;
            slotTrans.localRotation = Quaternion.identity;
            slotTrans.localScale = Vector2.one;
        }
    }

    protected override IEnumerator RotateSlots() {
        // An empty array ends the coroutine at once.
        if (slotTransArr.Length > 0)
            while (true) {
                foreach (Transform st in slotTransArr) {
                    st.Rotate(0f, 0f, autoRotatePerSec * Time.deltaTime * rotateSpeedRatio);
                }

                yield return null;
            }
    }
}
