/*
 * Shared base for turrets. On enable the collider is turned on and the turret starts in space
 * garbage mode: a free, non-kinematic body whose position is clamped every frame to stay a margin
 * inside the screen. SpaceGarbageModeOff makes it kinematic and stops the clamping. FireStart and
 * FireStop call the FireStartBefore/FireStopBefore hooks and then restart or stop the
 * FireCoroutine that subclasses override; it is started by name so that StopCoroutine by name can
 * end it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class TurretBase : MonoBehaviour, ITurretBase {

    // 기타
    [HideInInspector]
    public new Transform transform;
    [HideInInspector]
    public new Rigidbody2D rigidbody2D;

    public ETurret myTurretType;
    [HideInInspector]
    public SpriteRenderer[] spriteRenderers;
    [HideInInspector]
    public new Collider2D collider2D;
    protected float damage = 1f;
    private GameObject custumizeRayColliderObj;


    // 우주쓰레기
    private float ratio;
    private float interval = 50f;
    private float realInterval;

    // 초기화
    protected virtual void Awake() {
        transform = GetComponent<Transform>();
        rigidbody2D = GetComponent<Rigidbody2D>();
        // Zero gravity lets the turret drift without falling while it is in garbage mode.
        rigidbody2D.gravityScale = 0;
        spriteRenderers = GetComponentsInChildren<SpriteRenderer>();

        collider2D = GetComponent<Collider2D>();

        // The customize collider child is optional and stays hidden until CustomizeModeOn.
        if(transform.FindChild("CustomizeCollider2D") != null) {
            custumizeRayColliderObj = transform.FindChild("CustomizeCollider2D").gameObject;
            if(custumizeRayColliderObj) {
                custumizeRayColliderObj.SetActive(false);
            }
        }
    }

    protected virtual void OnEnable() {
        if (collider2D){
            collider2D.enabled = true;
        }
        // Passing isFirst starts the clamping without a random push when the turret is enabled.
        SpaceGarbageModeOn(true);
    }

    void OnDisable() {
        if (IsInvoking("Disappear")) {
            CancelInvoke("Disappear");
        }
    }
    

    /// <summary>
    /// 우주쓰레기 모드 ON
    /// </summary>
    public void SpaceGarbageModeOn(bool isFirst = false) {
        rigidbody2D.velocity = Vector3.zero;
        rigidbody2D.angularVelocity = 0f;
        // Non-kinematic so that the impulses below and collisions can move the turret.
        rigidbody2D.isKinematic = false;

        float randomX = UnityEngine.Random.Range(-1f, 1f);
        float randomY = UnityEngine.Random.Range(-1f, 1f);
        
        if (!isFirst) {
            // Later calls push the turret in a random direction, up to 0.3 per axis, and add a
            // random spin.
            rigidbody2D.AddForce(new Vector2(randomX, randomY) * 0.3f, ForceMode2D.Impulse);
            rigidbody2D.AddTorque(UnityEngine.Random.Range(-1f, 1f), ForceMode2D.Impulse);
        }
        // Stopping first keeps only one clamping coroutine running when this is called repeatedly.
        StopCoroutine("GarbageModeCameraOut");
        StartCoroutine("GarbageModeCameraOut");
    }

    IEnumerator GarbageModeCameraOut() {
        // The margin is interval as a fraction of 1242, applied to the current pixel width: on a
        // 621-pixel-wide camera it is 25 pixels.
        ratio = interval / 1242f;
        realInterval = Camera.main.pixelWidth * ratio;

        WaitForEndOfFrame wait = new WaitForEndOfFrame();
        while (true) {
            if (GameManager.Instance == null) { yield break; }

            // While focus mode is on, the turret is left where it is.
            if (GameManager.Instance.isFocusMode) {
                yield return wait; continue;
            }

            Vector2 screenPos = Camera.main.WorldToScreenPoint(transform.position);
            Vector3 newLimitPos = transform.position;
            if (screenPos.x < realInterval) {
                // Converts the pixel margin back to world space and uses only the x of that point.
                newLimitPos.x = Camera.main.ScreenToWorldPoint(new Vector3(realInterval, 0f, 0f)).x;
            }
            else if (screenPos.x > Camera.main.pixelWidth - realInterval) {
                newLimitPos.x = Camera.main.ScreenToWorldPoint(new Vector3(Camera.main.pixelWidth - realInterval, 0f, 0f)).x;
            }
            if (screenPos.y < realInterval) {
                newLimitPos.y = Camera.main.ScreenToWorldPoint(new Vector3(0f, realInterval, 0f)).y;
            }
            else if (screenPos.y > Camera.main.pixelHeight - realInterval) {
                newLimitPos.y = Camera.main.ScreenToWorldPoint(new Vector3(0f, Camera.main.pixelHeight - realInterval, 0f)).y;
            }
            // Each axis is clamped separately, so a turret beyond a corner is pulled back in on
            // both axes.
            transform.position = newLimitPos;
            yield return wait;
        }
    }

    void Disappear() {
        foreach (SpriteRenderer sr in spriteRenderers) {
            sr.DOColor(new Color(1f, 1f, 1f, 0f), 0.2f);
        }
        // Destroys the object after 0.22 s, just after the 0.2 s fade has finished.
        StartCoroutine(DisappearCorou());
    }

    // 색변화 리셋
    public void ColorReset(){
        foreach (SpriteRenderer sr in spriteRenderers){
            // Killing the tweens first stops a running fade from overwriting the reset color.
            sr.DOKill();
            sr.color = Color.white;
        }
    }
    IEnumerator DisappearCorou() {
        yield return new WaitForSeconds(0.22f);
        Destroy(gameObject);
    }

    public void SpaceGarbageModeOff() {
        if(rigidbody2D != null) {
            rigidbody2D.isKinematic = true;
            rigidbody2D.velocity = Vector3.zero;
            rigidbody2D.angularVelocity = 0f;
        }
        StopCoroutine("GarbageModeCameraOut");
    }

    public void FireStart() {
        FireStartBefore();


        // Starting to fire cancels any pending Disappear.
        if (IsInvoking("Disappear")) {
            CancelInvoke("Disappear");
        }
        StopCoroutine("FireCoroutine");
        // Restarting by name begins the fire loop afresh on each FireStart.
        StartCoroutine("FireCoroutine");
    }
    public void FireStop() {
        FireStopBefore();
        StopCoroutine("FireCoroutine");
    }
    protected virtual void FireStartBefore() { }
    protected virtual void FireStopBefore() { }
    /// <summary>
    /// The default fire loop only waits one frame; subclasses provide the real loop.
    /// </summary>
    public virtual IEnumerator FireCoroutine(){ yield return null; }

    public void CustomizeModeOn() {
        if(custumizeRayColliderObj) {
            custumizeRayColliderObj.SetActive(true);
        }
    }

    public void CustomizeModeOff() {
        if (custumizeRayColliderObj) {
            custumizeRayColliderObj.SetActive(false);
        }
    }

    /// <summary>
    /// Spawns the recipe particle at the turret's position; VenusTurret overrides this to do
    /// nothing.
    /// </summary>
    public virtual void RecipeOn() {
        GameManager.Instance.RecipeActiveParticle(transform.position);
    }
    public virtual void RecipeOff() {

    }
}
