/*
 * Defines the IEnemySnake chain contract and the tail segment that implements it. Each segment
 * follows its parent's previous position and keeps at least two radii from it. Each segment also
 * carries child turrets, which the head starts firing and which are destroyed with the segment
 * when Die is invoked.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public interface IEnemySnake {
    Transform transform { get; set; }

    void RePosition();
    void Move();

    float radius { get; set; }
    Vector3 prevPos { get; set; }
}

public class EnemyEyeTailBoss : MonoBehaviour, IEnemySnake {
    public IEnemySnake myParent; // 꼬리 머리
    [HideInInspector] public SpriteRenderer spriteRenderer;

    TurretBase[] turrets;
    Transform myParentModelTrans;
    void Awake()
    {
        transform = GetComponent<Transform>();
        spriteRenderer = GetComponentInChildren<SpriteRenderer>();
        turrets = GetComponentsInChildren<TurretBase>();
    }

    void OnEnable()
    {
        radius = 1f;
        StartCoroutine(OnEnableNextFrame());
    }

    IEnumerator OnEnableNextFrame()
    {
        yield return null;
        // Waits a frame because the head assigns myParent only after Instantiate has already run
        // OnEnable.
        if(myParent != null) myParentModelTrans = myParent.transform.FindChild("Model");
        else Debug.Log("myParent is NULL");

        foreach(TurretBase turret in turrets)
        {
            turret.SpaceGarbageModeOff();
        }
    }

    public void FireStart()
    {
        foreach(TurretBase turret in turrets)
        {
            turret.FireStart();
        }
    }

    public void FireStop()
    {
        foreach(TurretBase turret in turrets)
        {
            turret.FireStop();
        }
    }

    public void Die()
    {
        GameManager.Instance.EquipPaticle(transform.position);
        Destroy(gameObject);
    }

    public Transform transform { get; set; }
    public float radius { get; set; }
    public Vector3 prevPos {get; set;}
    public void Move()
    {
        // Saves the pre-move position first so the next segment follows where this one was. It
        // then moves halfway to the parent's saved position and turns to face the parent.
        prevPos = transform.position;
        Vector3 pos = Vector3.Lerp(transform.position, myParent.prevPos, 0.5f);
        transform.position = pos;

        Vector3 dir = myParent.transform.position - transform.position;
        transform.up = dir;
    }

    public void RePosition()
    {
        // 같은 위치에 있으면 한쪽으로 밀림
        if(myParent != null)
        {
            Vector3 dir = myParent.transform.position - transform.position;
            float diffDistance = dir.magnitude;
            // With radius 1, a segment 1.5 units from its parent is pushed 0.5 further away, back
            // to exactly 2.
            if(diffDistance < radius*2f)
            {
                transform.position += -dir.normalized * ((radius*2f) - diffDistance);
            }
        }
    }

}
