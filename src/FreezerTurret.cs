/*
 * Places a new ice road instance at the FireTrans child, along its rotation, every 5 seconds
 * through BasicSingleTurret's timed loop scaled by attack speed. The upgraded prefab is used when
 * the recipe for this turret type is owned. RecipeOn and RecipeOff swap the turret's visible model
 * to match.
 */
using UnityEngine;

public class FreezerTurret : BasicSingleTurret {
    private Transform myFireTrans;

    [SerializeField]
    private GameObject iceRoadSrc;
    [SerializeField]
    private GameObject iceRoadUpSrc;

    [SerializeField]
    GameObject modelNonUp;
    [SerializeField]
    GameObject modelUp;
    private float fireCoolTime;
    private bool isFire = false;

    [SerializeField]
    private float firePerSec = 2f;


    protected override void Awake() {
        base.Awake();
        myFireTrans = transform.FindChild("FireTrans");
    }

    protected override void OnEnable() {
        base.OnEnable();
        // Set on each enable after the base call, so it overrides any inspector interval. At ratio
        // 2 a road comes every 2.5 s.
        intervalTime = 5f;
    }

    protected override void FireStartBefore() {
    }

    protected override void FireStopBefore() {
    }

    protected override void Fire() {
        GameObject newObj = null;
        GameObject modelToShow = iceRoadSrc;

        if (GameManager.Instance != null) {
            if (GameManager.Instance.IsRecipeHave(myTurretType)) {
                modelToShow = iceRoadUpSrc;
            } else {
                modelToShow = iceRoadSrc;
            }
        }
        // If the chosen state has no prefab, neither a road nor a sound is produced.
        if (modelToShow != null) {
            newObj = GameObject.Instantiate(modelToShow, myFireTrans.position, myFireTrans.rotation);
            AudioManager.Instance.PlaySFX("turret_shoot_ice");
            newObj.transform.localScale = Vector3.one * (GameManager.Instance != null ? GameManager.Instance.planet.투사체스케일 : 1);

        }
    }

    public override void RecipeOn() {
        base.RecipeOn();
        modelNonUp.SetActive(false);
        modelUp.SetActive(true);
    }

    public override void RecipeOff() {
        base.RecipeOff();
        modelNonUp.SetActive(true);
        modelUp.SetActive(false);
    }
}
