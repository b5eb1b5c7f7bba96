using System.Collections;
using UnityEngine;

public abstract class EnemyBase : MonoBehaviour
{
    //enemybase variables are defined
    public EnemyHealth enemyHealth;
    public float speed, reward;
    public string itemName;
    [HideInInspector]
    public int currentNodeIndexPath;
    [HideInInspector]
    public Transform planet;
    protected EnemySpawner spawner;

    private Coroutine pushCoroutine;

    protected virtual void Awake()
    {
        planet = GameObject.FindGameObjectWithTag("Planet").transform;
        spawner = transform.parent.GetComponent<EnemySpawner>();
    }

    protected virtual void OnEnable()
    {
        // Pooled enemies are reused, so the path index restarts at the first node each time the
        // object is activated.
        currentNodeIndexPath = 0;
        // Every enable is matched by a decrement in OnDisable, so the counter tracks enemies
        // currently active.
        ObjectPoolManager.Instance.currentEnemies++;
    }

    protected virtual void Update()
    {
    }

    protected virtual void OnDisable()
    {
        // The pool manager may already be destroyed during scene teardown, so the decrement is
        // skipped then.
        if(ObjectPoolManager.Instance != null)
            ObjectPoolManager.Instance.currentEnemies--;
    }

    public abstract void Move();

    public void Push(float force, float duration)
    {
        // A new push replaces any running one, so two pushes never pull the enemy at once.
        if (pushCoroutine != null)
            StopCoroutine(pushCoroutine);
        
        pushCoroutine = StartCoroutine(PushCoroutine(force, duration));
    }

    IEnumerator PushCoroutine(float force, float duration)
    {
        float totalTime = 0.0f;
        while (totalTime < duration)
        {
            totalTime += Time.deltaTime;
            // Lerps toward the world origin by a share of the remaining distance each frame; with
            // force 1.5 at 60 fps it moves about 2.5% closer per frame.
            transform.position = Vector3.Lerp(transform.position, Vector3.zero, Time.deltaTime * force);
            yield return null;
        }
    }
}
