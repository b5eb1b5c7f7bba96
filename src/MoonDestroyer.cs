/*
 * Moon that, once its buff starts, spawns the assigned destroyer object at its position every
 * cooltime seconds, 60 by default. Time accumulates only while the game is started, and the
 * remainder after each spawn carries over, so spawns keep a steady period.
 */
using UnityEngine;
using System.Collections;

public class MoonDestroyer : MoonBase {
    [SerializeField] GameObject destroyerAllKillObjSrc;
    [SerializeField] float cooltime = 60;
    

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
            if (totaltime >= cooltime)
            {
                totaltime -= cooltime;
                if (destroyerAllKillObjSrc != null)
                {
                    Instantiate(destroyerAllKillObjSrc, transform.position, Quaternion.identity);
                }
                
            }
            yield return null;
        }
        
    }

}
