/*
 * Spawns the configured barrier effect prefab at this object's position with no rotation when
 * Action is called, and does nothing if none is set.
 */
using UnityEngine;

public class BarrierBase : MonoBehaviour {
    [SerializeField] private GameObject barrierObjSrc;

    public void Action()
    {
        BarrierAction();
    }

    void BarrierAction()
    {
        if (barrierObjSrc != null)
        {
            Instantiate(barrierObjSrc, transform.position, Quaternion.identity);
        }
    }

}
