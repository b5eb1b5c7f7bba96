/*
 * Drives a pooled 2D enemy: it caches its components once, resets its look and timers each time it
 * is enabled, and while MoveCoroutine runs it steps toward the planet held by GameManager at
 * moveSpeed scaled by slowRatio. Status effects share two pieces of state: isMovePause, set by Emp
 * and cleared by ReMove (which the Push tweens also schedule), halts every movement loop, and
 * slowRatio lowers speed until SlowOff or the next disable. Die, the 13 second Disappear fade and
 * OnDisable all end in deactivation, and OnDisable tells EnemySpawnManager the enemy is gone.
 * Preview enemies skip the fade timer and Die and run local-space preview loops instead, while
 * subclasses hook in through Rotate, DieBefore and DieDirection.
 */
using System;
using System.Collections;
using UnityEngine;
using DG.Tweening;

public class EnemyBase : MonoBehaviour
{
    /// <summary>
    /// Set by Die so the death effect, hooks and deactivation run only once; Awake is the only
    /// place here that sets it back to false.
    /// </summary>
    public bool isDie { get; set; }
    /// <summary>
    /// When true, OnEnable schedules no Disappear and Die returns at once, leaving the preview
    /// loops in charge of the object.
    /// </summary>
    [SerializeField]
    public bool isPreviewEnemy;

    /// <summary>
    /// World units per second before slowRatio is applied; the preview loops use it too. Example: 2
    /// × 0.5 slow × a 0.02 s frame gives a 0.02 unit step.
    /// </summary>
    public float moveSpeed = 2.0f;
    [HideInInspector]
    public EnemyHealth enemyHealth;
    /// <summary>
    /// Hides the inherited Component property with a field filled in Awake; rigidbody2D and
    /// collider2D below do the same, collider2D taking the first Collider2D found on this object or
    /// its children.
    /// </summary>
    [HideInInspector]
    public new Transform transform;
    [HideInInspector]
    public new Rigidbody2D rigidbody2D;

    // 느리게 적용하는 비율
    private float slowRatio = 1f;

    [HideInInspector]
    public new Collider2D collider2D;

    [SerializeField]
    private SpriteRenderer modelSpriteRenderer;
    /// <summary>
    /// While true, MoveCoroutine and the preview loops idle without moving; Emp sets it, and ReMove
    /// and OnDisable clear it.
    /// </summary>
    protected bool isMovePause;

    [SerializeField]
    protected GameObject freezeIconObj;
    [SerializeField]
    protected GameObject slowIconObj;

    [SerializeField]
    protected Sprite slowSprite;
    [SerializeField]
    protected Sprite freezeSprite;
    [SerializeField]
    protected Sprite normalSprite;

    /// <summary>
    /// Unit direction toward the planet from the latest MoveCoroutine step; Rotate faces it and the
    /// first Push overload knocks back against it. It is zero until the first step, so an earlier
    /// Push moves nothing.
    /// </summary>
    protected Vector3 moveDir = Vector3.zero;

    private SpriteRenderer[] spriteRenderers;
    private Transform modelTrans;

    /// <summary>
    /// Runs once per object before its first OnEnable, so pooled reuse keeps these references;
    /// spriteRenderers holds only the children present at this point.
    /// </summary>
    protected virtual void Awake()
    {
        enemyHealth = GetComponent<EnemyHealth>();
        transform = GetComponent<Transform>();
        rigidbody2D = GetComponent<Rigidbody2D>();
        collider2D = GetComponentInChildren<Collider2D>();
        spriteRenderers = GetComponentsInChildren<SpriteRenderer>();
        // Null when there is no child named "Model"; the preview methods check for that.
        modelTrans = transform.FindChild("Model");
        isDie = false;
    }

    /// <summary>
    /// Undoes what a previous life may have changed: the alpha fade and red hit flash, a disabled
    /// collider, shown status icons, a swapped sprite and the frozen flag.
    /// </summary>
    protected virtual void OnEnable()
    {
        foreach(SpriteRenderer spriteRenderer in spriteRenderers)
        {
            spriteRenderer.color = Color.white;
        }

        collider2D.enabled = true;

        if(freezeIconObj != null)
        {
            freezeIconObj.SetActive(false);
        }

        if(slowIconObj != null)
        {
            slowIconObj.SetActive(false);
        }

        if(modelSpriteRenderer != null)
        {
            modelSpriteRenderer.sprite = normalSprite;
        }

        isFreeze = false;

        // Starts the lifetime limit: 13 s after enabling, Disappear fades the enemy out and
        // disables it, unless OnDisable cancels the call first.
        if (!isPreviewEnemy)
            Invoke("Disappear", 13f);
    }

    /// <summary>
    /// Clears pause and slow so a pooled object comes back at full speed, and drops any pending
    /// fade so it cannot hide the next life.
    /// </summary>
    void OnDisable()
    {
        isMovePause = false;
        slowRatio = 1f;
        if (IsInvoking("Disappear"))
        {
            CancelInvoke("Disappear");
        }
        if (EnemySpawnManager.Instance != null)
            EnemySpawnManager.Instance.RemoveSpawnEnemy(enemyHealth, true);
    }

    void ReMove()
    {
        isMovePause = false;
    }

    /// <summary>
    /// Each call cancels the pending ReMove, so the pause ends time seconds after the latest call.
    /// Example: Emp(3) at 0 s and Emp(1) at 1 s resume movement at 2 s, not 3 s.
    /// </summary>
    public void Emp(float time)
    {
        isMovePause = true;

        if (IsInvoking("ReMove"))
        {
            CancelInvoke("ReMove");
        }

        Invoke("ReMove", time);
    }

    /// <summary>
    /// Restarts rather than stacks: stopping by name first keeps a single MoveCoroutine, and the
    /// active check avoids starting a coroutine on an inactive object.
    /// </summary>
    public void MoveStart()
    {
        if (gameObject.activeSelf == false)
            return;
        StopCoroutine("MoveCoroutine");
        StartCoroutine("MoveCoroutine");
    }

    /// <summary>
    /// isFreeze stays true until the next OnEnable, so afterwards SlowOn shows the freeze sprite
    /// and SlowOff keeps it.
    /// </summary>
    public void MoveStop()
    {
        isFreeze = true;
        StopCoroutine("MoveCoroutine");
    }

    /// <summary>
    /// Keeps the strongest slow, as the stored ratio only falls. Example: SlowOn(0.5) then
    /// SlowOn(0.8) leaves 0.5. A ratio of 0 stops MoveCoroutine from moving and shows freezeSprite.
    /// </summary>
    public void SlowOn(float slowRatio)
    {
        if (this.slowRatio > slowRatio)
            this.slowRatio = slowRatio;

        if (modelSpriteRenderer != null)
        {
            // The sprite follows the argument, not the stored ratio, so a weaker slow arriving
            // after a ratio of 0 switches the sprite back to slowSprite while the enemy stays
            // stopped.
            if (slowRatio != 0 && !isFreeze)
            {
                if (slowSprite != null)
                    modelSpriteRenderer.sprite = slowSprite;
            }
            else
            {
                if (freezeSprite != null)
                    modelSpriteRenderer.sprite = freezeSprite;
            }
        }
    }

    /// <summary>
    /// Removes every slow at once, whichever calls applied it; while frozen the freeze sprite is
    /// kept.
    /// </summary>
    public void SlowOff()
    {
        slowRatio = 1f;
        if (modelSpriteRenderer != null && !isFreeze)
        {
            if(normalSprite != null)
                modelSpriteRenderer.sprite = normalSprite;
        }

    }

    /// <summary>
    /// Waits one frame before reading the planet, then on each unpaused frame faces and steps
    /// toward the planet's current position; without a GameManager the loop only idles.
    /// </summary>
    IEnumerator MoveCoroutine()
    {
        yield return null;
        Transform targetTrans = null;
        if (GameManager.Instance != null)
            targetTrans = GameManager.Instance.planet.transform;
        while (true)
        {
            if (isMovePause == true)
            {
                yield return null;
                continue;
            }

            if(targetTrans != null)
            {
                moveDir = targetTrans.position - transform.position;
                moveDir.Normalize();

                Rotate();
                // A frame-rate independent step in world space; with slowRatio 0 the enemy still
                // turns but does not move.
                transform.Translate(moveDir * moveSpeed * Time.deltaTime * slowRatio, Space.World);
            }

            yield return null;
        }
    }

    /// <summary>
    /// Counts Rotate calls so the base version turns only on every second movement frame.
    /// </summary>
    int count = 0;
    /// <summary>
    /// Called only from MoveCoroutine, after moveDir is updated; subclasses override it to ease the
    /// turn or drive extra parts.
    /// </summary>
    protected virtual void Rotate()
    {
        count++;
        if(count == 2)
        {
            count = 0;
            transform.up = moveDir;
        }
    }

    /// <summary>
    /// Fades every sprite to transparent over 0.3 s; each tween's completion deactivates the
    /// object, so the first one to finish does it.
    /// </summary>
    private void Disappear()
    {
        foreach (SpriteRenderer spriteRenderer in spriteRenderers)
        {
            spriteRenderer.DOColor(new Color(1f, 1f, 1f, 0f), 0.3f).OnComplete(() =>
            {
                gameObject.SetActive(false);
            });
        }
    }

    /// <summary>
    /// The particle is placed while the transform is still in place, the subclass hooks run before
    /// SetActive(false), and OnDisable then reports the removal.
    /// </summary>
    public void Die()
    {
        if (isPreviewEnemy)
            return;
        if (isDie)
            return;
        isDie = true;

        GameObject dieEffect = null;
        // A pooled particle with a random spin, sized by the EnemyHealth scale that bosses raise
        // in Awake; if the pool yields nothing the death goes on without it.
        if (ObjectPoolManager.TryGetNextObject("EnemyDieParticle", transform.position, Quaternion.Euler(0f, 0f, UnityEngine.Random.Range(0f, 360f)), out dieEffect))
        {
            dieEffect.transform.localScale = Vector3.one * enemyHealth.dieParticleScale;
        }
        if (GameManager.Instance != null)
        {
            // DieBefore, where bosses drop items, runs only while the planet object is active;
            // DieDirection runs either way.
            if (GameManager.Instance.planet.gameObject.activeSelf == true)
            {
                DieBefore();
            }
            DieDirection();
        }
           
        gameObject.SetActive(false);
    }

    protected virtual void DieDirection()
    {
    }

    protected virtual void DieBefore()
    {
    }

    /// <summary>
    /// Knocks the enemy back opposite its last move direction by dist units over 0.5 seconds.
    /// ReMove then clears isMovePause after stopTime, unless a pending resume (from Emp) is kept;
    /// this method does not set it.
    /// </summary>
    public void Push(float dist = 1.0f, float stopTime = 0.0f)
    {
        transform.DOMove(-moveDir * dist, 0.5f).SetEase(Ease.OutCubic).SetRelative().OnComplete(() =>
        {
            if (!IsInvoking("ReMove"))
                Invoke("ReMove", stopTime);
        });
    }

    /// <summary>
    /// The parameter shadows the moveDir field, so this knock-back goes along the given direction
    /// scaled by a random 0.8 to 1. Example: dist 2 moves 1.6 to 2 units over 0.5 s, then schedules
    /// ReMove as the other overload does.
    /// </summary>
    public void Push(Vector3 moveDir, float dist = 1.0f, float stopTime = 0.0f)
    {
        transform.DOMove(moveDir * dist * UnityEngine.Random.Range(0.8f, 1f), 0.5f).SetEase(Ease.OutCubic).SetRelative().OnComplete(() =>
        {
            if (!IsInvoking("ReMove"))
                Invoke("ReMove", stopTime);
        });
    }

    /// <summary>
    /// DOKill completes any fade in progress, so the red flash is not overwritten and a Disappear
    /// fade still deactivates the object; the colour returns to white 0.1 seconds later.
    /// </summary>
    public void HitRedColor()
    {
        foreach (SpriteRenderer spriteRenderer in spriteRenderers)
        {
            spriteRenderer.DOKill(true);
            spriteRenderer.color = Color.red;
        }

        if (IsInvoking("ReturnColor"))
        {
            CancelInvoke("ReturnColor");
        }

        Invoke("ReturnColor", 0.1f);
    }

    /// <summary>
    /// Eases back to white over 0.15 s once the 0.1 s red flash has elapsed.
    /// </summary>
    void ReturnColor()
    {
        foreach (SpriteRenderer spriteRenderer in spriteRenderers)
        {
            spriteRenderer.DOColor(Color.white, 0.15f);
        }
    }

    /// <summary>
    /// StopAllCoroutines ends MoveCoroutine and any other preview loop so only one drives the
    /// transform; position and model facing are reset before the swing starts.
    /// </summary>
    public void StartPreviewMove()
    {
        StopAllCoroutines();
        transform.localPosition = Vector3.zero;
        if(modelTrans != null)     // 방향 수정
        {
            modelTrans.up = Vector3.down;
        }
        StartCoroutine("PreviewMoveCorou");
    }

    /// <summary>
    /// Same reset as StartPreviewMove, then the up-and-down preview loop.
    /// </summary>
    public void StartPreviewMoveVertical()
    {
        StopAllCoroutines();
        transform.localPosition = Vector3.zero;
        if (modelTrans != null)     // 방향 수정
        {
            modelTrans.up = Vector3.down;
        }
        StartCoroutine("PreviewMoveCorouVertical");
    }

    /// <summary>
    /// Recentres the enemy and keeps it there: PreviewStopMove pulls it back to the local origin
    /// whenever something else moves it off.
    /// </summary>
    public void StopPreviewMove()
    {
        StopAllCoroutines();
        transform.localPosition = Vector3.zero;
        if (modelTrans != null)     // 방향 수정
        {
            modelTrans.up = Vector3.down;
        }
        StartCoroutine("PreviewStopMove");
    }

    IEnumerator PreviewStopMove()
    {
        WaitForFixedUpdate wait = new WaitForFixedUpdate();
        while (true)
        {
            if (isMovePause == true)
            {
                yield return null;
                continue;
            }

            if (transform.localPosition != Vector3.zero)
            {
                // 이동 및 회전
                float moveDelta = moveSpeed * slowRatio * Time.deltaTime;
                Vector3 moveDir = -transform.localPosition.normalized;

                // Example: moveSpeed 2, slowRatio 1 and a 0.02 s frame give a 0.04 step; an offset
                // of 0.03 is closer than that, so it snaps to zero and faces down instead of
                // overshooting.
                if (transform.localPosition.magnitude < moveDelta)
                {
                    transform.Translate(moveDir * transform.localPosition.magnitude, Space.World);
                    transform.localPosition = Vector3.zero;
                    if (modelTrans != null)
                    {
                        modelTrans.up = Vector3.down;
                    }
                }
                else
                {
                    transform.Translate(moveDir * moveDelta, Space.World);
                    if (modelTrans != null)
                    {
                        modelTrans.up = moveDir;
                    }
                }
            }

            yield return null;
        }
    }

    /// <summary>
    /// Swings between local y 0 and -1.27, starting downward, and faces the model along each leg.
    /// </summary>
    IEnumerator PreviewMoveCorouVertical()
    {
        // 이동 및 회전
        bool moveUp = false;
        Vector3 targetUpPos = new Vector3(0f, 0f, 0f);
        Vector3 targetDownPos = new Vector3(0f, -1.27f, 0f);

        while (true)
        {
            if (isMovePause == true)
            {
                yield return null;
                continue;
            }

            float nowMoveDelta = moveSpeed * slowRatio * Time.deltaTime;

            if (moveUp == true)
            {
                Vector3 targetDirNear = targetUpPos - transform.localPosition;
                targetDirNear.Normalize();

                if (modelTrans != null)     // 방향 수정
                {
                    modelTrans.up = targetDirNear;
                }
                transform.Translate(targetDirNear * nowMoveDelta, Space.World);
                // The direction flips only after the y target is passed (or reached, as a zero
                // direction would stop it), so each leg overshoots by up to one frame's step.
                if (transform.localPosition.y > targetUpPos.y || targetDirNear == Vector3.zero)
                {
                    moveUp = !moveUp;
                }
            }
            else
            {
                Vector3 targetDirFar = targetDownPos - transform.localPosition;
                targetDirFar.Normalize();

                if (modelTrans != null)     // 방향 수정
                {
                    modelTrans.up = targetDirFar;
                }
                transform.Translate(targetDirFar * nowMoveDelta, Space.World);
                if (transform.localPosition.y < targetDownPos.y || targetDirFar == Vector3.zero)
                {
                    moveUp = !moveUp;
                }
            }

            yield return null;
        }
    }

    /// <summary>
    /// The horizontal counterpart of the vertical loop, starting toward the right from the origin.
    /// </summary>
    IEnumerator PreviewMoveCorou()
    {
        // 이동 및 회전
        bool moveRight = true;
        Vector3 targetRightPos = new Vector3(2f, 0f, 0f);
        Vector3 targetLeftPos = new Vector3(-2f, 0f, 0f);

        while (true)
        {
            if (isMovePause == true)
            {
                yield return null;
                continue;
            }

            float nowMoveDelta = moveSpeed * slowRatio * Time.deltaTime;

            if (moveRight)
            {
                Vector3 targetDirNear = targetRightPos - transform.localPosition;
                targetDirNear.Normalize();

                if(modelTrans != null)     // 방향 수정
                {
                    modelTrans.up = targetDirNear;
                }
                transform.Translate(targetDirNear * nowMoveDelta, Space.World);
                // Swings between x = -2 and 2 in local space, turning round once the end point
                // has been passed or reached (a zero direction would stop it there).
                if (transform.localPosition.x > targetRightPos.x || targetDirNear == Vector3.zero)
                {
                    moveRight = !moveRight;
                }
            }
            else
            {
                Vector3 targetDirFar = targetLeftPos - transform.localPosition;
                targetDirFar.Normalize();

                if(modelTrans != null)     // 방향 수정
                {
                    modelTrans.up = targetDirFar;
                }
                transform.Translate(targetDirFar * nowMoveDelta, Space.World);
                if (transform.localPosition.x < targetLeftPos.x || targetDirFar == Vector3.zero)
                {
                    moveRight = !moveRight;
                }
            }

            yield return null;
        }
    }

    /// <summary>
    /// Read by SlowOn and SlowOff to choose the freeze sprite; MoveStop sets it and OnEnable clears
    /// it.
    /// </summary>
    public bool isFreeze = false;
}
