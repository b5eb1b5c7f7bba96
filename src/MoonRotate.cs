/*
 * Spins this object about Z at rotatePerSec degrees per second in a coroutine that is started and
 * stopped by name. AddRotateSpeed changes the rate while it runs, so children such as moons orbit
 * faster.
 */
using UnityEngine;
using System.Collections;

public class MoonRotate : MonoBehaviour
{
    [HideInInspector] public Transform transform;
    public float rotatePerSec = 30f;

    void Awake()
    {
        this.transform = GetComponent<Transform>();
    }
    public void AddRotateSpeed(float speed)
    {
        rotatePerSec += speed;
    }
    public void RotateStart()
    {
        StartCoroutine("RotateCorou");
    }
    public void RotateStop()
    {
        StopCoroutine("RotateCorou");
    }
    IEnumerator RotateCorou()
    {
        while (true)
        {
            transform.Rotate(0, 0, rotatePerSec* Time.deltaTime);
            yield return null;
        }
    }
}
