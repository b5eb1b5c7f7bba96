/*
 * Flame turret built on BasicSingleTurret's timed loop that replaces the volley with a single
 * pooled flame from the FireTrans child. Starting sets six flames per second and plays the
 * attached audio source. Stopping halts the loop by name.
 */
using UnityEngine;

public class FlameThrower : BasicSingleTurret {
    
    private Transform myFireTrans;
    private float fireCoolTime;
    private bool isFire = false;

    [SerializeField]
    private float firePerSec = 2f;

    public AudioSource audioSource;


    protected override void Awake() {
        base.Awake();
        myFireTrans = transform.FindChild("FireTrans");
    }

    protected override void OnEnable() {
        base.OnEnable();
    }

    protected override void FireStartBefore() {
        firePerSec = 6f;
        // 1/6 s is about 0.167 s. At an attack speed ratio of 2, flames come about every 0.083 s.
        intervalTime = 1 / firePerSec;
        if (audioSource) {
            audioSource.Play();
        }
    }

    protected override void FireStopBefore() {
        StopCoroutine("FireCoroutine");
    }

    protected override void Fire() {
        GameObject newObj = null;
        string poolName = "Flame";
        if (GameManager.Instance != null) {
            if (GameManager.Instance.IsRecipeHave(myTurretType)) {
                poolName = "FlameUp";
            } else {
                poolName = "Flame";
            }
        }
        // The flame spawns unrotated; its direction comes only from the up vector passed to Fire,
        // and its damage is copied from the turret.
        if (ObjectPoolManager.TryGetNextObject(poolName, myFireTrans.position, Quaternion.identity, out newObj)) {
            Flame flame = newObj.GetComponent<Flame>();
            // Half size, times planet.투사체스케일.
            newObj.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f) * (GameManager.Instance != null ? GameManager.Instance.planet.투사체스케일 : 1);
            if (flame) {
                flame.damage = damage;
                flame.Fire(myFireTrans.up);
            }
        }
    }
}
