/*
 * Places four wall children just outside the visible area on each enable, and turns all of them on
 * or off together.
 */
using UnityEngine;

public class WallBoxPosition : MonoBehaviour {
    public Transform rightWallTrans;
    public Transform leftWallTrans;
    public Transform topWallTrans;
    public Transform bottomWallTrans;

    void OnEnable()
    {
        // This is the top-right screen corner in world space. Each wall goes 1 unit beyond it,
        // mirrored for left and bottom; for example, a corner at (5, 9) puts walls at x 6 and -6
        // and at y 10 and -10.
        Vector3 v = Camera.main.ScreenToWorldPoint(new Vector2(Camera.main.pixelWidth, Camera.main.pixelHeight));

        rightWallTrans.localPosition = new Vector3(v.x + 1, 0);
        leftWallTrans.localPosition = new Vector3(-v.x - 1, 0);
        topWallTrans.localPosition = new Vector3(0, v.y + 1);
        bottomWallTrans.localPosition = new Vector3(0, -v.y - 1);
    }

    public void Off()
    {
        rightWallTrans.gameObject.SetActive(false);
        leftWallTrans.gameObject.SetActive(false);
        topWallTrans.gameObject.SetActive(false);
        bottomWallTrans.gameObject.SetActive(false);
    }
    public void On()
    {
        rightWallTrans.gameObject.SetActive(true);
        leftWallTrans.gameObject.SetActive(true);
        topWallTrans.gameObject.SetActive(true);
        bottomWallTrans.gameObject.SetActive(true);
    }
}
