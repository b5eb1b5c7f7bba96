using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Touch area over the game screen: while a pointer is held, the target (the planet) follows the
/// finger's movement in world units.
/// </summary>
public class ScrollTouch : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
{
    // Data of the pointer being held; null once it is released.
    public PointerEventData eventDataTemp;

    Transform targetTrans;

    public void SetTarget(GameObject target)
    {
        targetTrans = target.transform;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        eventDataTemp = eventData;
    }

    public void OnDrag(PointerEventData eventData)
    {
        // A released pointer (popup, pause, camera zoom) moves nothing until it is pressed again.
        if (eventDataTemp == null)
            return;
        eventDataTemp = eventData;
        if (targetTrans == null)
            return;

        // Previous and current pointer positions to world points with the current camera.
        Vector3 prevPos = Camera.main.ScreenToWorldPoint(eventData.position - eventData.delta);
        Vector3 nowPos = Camera.main.ScreenToWorldPoint(eventData.position);
        Vector3 move = nowPos - prevPos;
        move.z = 0;
        targetTrans.position += move;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        eventDataTemp = null;
    }
}
