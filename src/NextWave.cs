/*
 * Wave portal that the game manager switches between closed, open and exit states by swapping the
 * sprite, playing an animation and toggling the trigger collider. Each enable resets it to closed.
 * When something enters the trigger, it asks for the next wave and closes, unless a shop is
 * incoming.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class NextWave : MonoBehaviour {

    public Collider2D col;
    SpriteRenderer spriteRenderer;
    [SerializeField]
    Sprite open;
    [SerializeField]
    Sprite close;
    [SerializeField]
    Sprite exit;
    Animator anim;

    void Awake()
    {
        if (col != null)
        {
            col.enabled = false;
        }
        this.spriteRenderer = GetComponentInChildren<SpriteRenderer>();
        this.anim = GetComponent<Animator>();
    }

    private void OnEnable()
    {
        col.enabled = false;
        this.transform.localScale = Vector3.one;
        this.spriteRenderer.color = Color.white;
        this.spriteRenderer.sprite = close;
    }

    IEnumerator EnableCorou()
    {
        yield return new WaitForSeconds(0.7f);
    }

    public void WavePortalOff()
    {
        col.enabled = false;
        this.spriteRenderer.sprite = close;
        anim.Play("CloseLoop");
    }
    public void WavePortalOn()
    {
        col.enabled = true;
        this.spriteRenderer.sprite = open;
        anim.Play("Open");
    }
    public void ExitPortalOn()
    {
        anim.Play("ExitLoop");
        col.enabled = true;
        this.spriteRenderer.sprite = exit;
    }


    void OnTriggerEnter2D(Collider2D col)
    {
        if (GameManager.Instance.isIncomingShop)
        {
            return;
        }
        GameManager.Instance.NextWave();
        // this.col is the portal's own collider, not the parameter of the same name. Turning it
        // off stops repeated triggers until the portal is reopened.
        this.col.enabled = false;
        anim.Play("Close");
    }
}
