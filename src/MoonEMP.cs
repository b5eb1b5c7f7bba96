/*
 * Moon that, once its buff starts, spawns the assigned EMP object at its position and plays a
 * sound every coolTime seconds, 15 by default. Time accumulates only while the game is started,
 * and the remainder carries over between spawns.
 */
using UnityEngine;
using System.Collections;

public class MoonEMP : MoonBase {

    [SerializeField] GameObject empObjSrc;
    [SerializeField] float coolTime = 15;

    protected override void BuffAction()
    {
        StartCoroutine("ShootCorou");
    }

    IEnumerator ShootCorou()
    {
        float totaltime = 0;

        while (true)
        {
            if (!GameManager.Instance.isGameStart)
            {
                yield return null;
                continue;
            }
            totaltime += Time.deltaTime;
            if (totaltime >= coolTime)
            {
                totaltime -= coolTime;

                if (empObjSrc != null)
                {
                    Instantiate(empObjSrc, transform.position, Quaternion.identity);
                    AudioManager.Instance.PlaySFX("turret_cc");

                }
            }
            yield return null;
        }
    }
}
