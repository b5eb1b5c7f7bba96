/*
 * Shows or hides a laser made of two parts. LaserStart sets the start piece to full scale and
 * grows the end piece along y from 0 to laserSize over one second with an OutCubic ease. LaserStop
 * shrinks both parts to zero, and enabling the object calls it, so the laser begins hidden.
 */
using DG.Tweening;
using UnityEngine;

public class LaserObject : MonoBehaviour
{
    public Transform laserStart;
    public Transform laserEnd;
    public float laserSize = 90;

    void OnEnable()
    {
        LaserStop();
    }

    public void LaserStart()
    {
        if (laserStart)
        {
            laserStart.localScale = Vector3.one;
        }

        if (laserEnd)
        {
            laserEnd.localScale = new Vector3(1, 0, 1);
            laserEnd
                .DOScaleY(laserSize, 1f)
                .SetEase(Ease.OutCubic);
        }
    }

    public void LaserStop()
    {
        if (laserStart)
        {
            laserStart.localScale = Vector3.zero;
        }

        if (laserEnd)
        {
            laserEnd.localScale = Vector3.zero;
        }
    }
}
