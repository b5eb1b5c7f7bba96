/*
 * Shop entrance. Without a key, anything entering pushes the planet 3 units away and plays NOKEY,
 * with a hint on wave 1 or earlier. With a key, one key is spent, any held touch is released
 * before touch is blocked, the shop opens, and an effect spawns 2 units above.
 */
using UnityEngine;
using DG.Tweening;

public class ShopObj : MonoBehaviour {

    Collider2D shopCol;
    private Animator anim;
    public GameObject useKeyEffectSrc;

    void Awake()
    {
        anim = GetComponent<Animator>();
        shopCol = GetComponentInChildren<Collider2D>();
    }

    private void Update()
    {
        // This only sets the flag to true; nothing here clears it again.
        if (GameManager.Instance.GAMEKEY > 0)
        {
            anim.SetBool("IdleAnimation", true);
        }

    }
    void OnTriggerEnter2D(Collider2D other)
    {
        //other 키 체크하고 없으면 플래닛 밀어내기만, 있으면 그대로 진행
        if(GameManager.Instance.GAMEKEY <= 0)
        {
            Vector3 vecTemp = transform.position - GameManager.Instance.planet.transform.position;
            GameManager.Instance.planet.transform.DOMove(-(vecTemp.normalized)*3f, 0.3f).SetRelative();
            AudioManager.Instance.PlaySFX("ui_turret_unselect");
            anim.SetTrigger("NOKEY");
            if(GameManager.Instance.WaveNum<=1)
                UIManager.Instance.FirstKillBossMessage("Need Key!",0.6f);
            return;
        }

        anim.SetTrigger("USEKEY");
        GameManager.Instance.AddKey(-1);
        AudioManager.Instance.PlaySFX("planetz_use_key");
        if (UIManager.Instance.touchScreen.eventDataTemp != null)
            UIManager.Instance.touchScreen.OnPointerUp(UIManager.Instance.touchScreen.eventDataTemp);
        UIManager.Instance.TouchBlockOn();
        GameManager.Instance.ShopEnter();
        Instantiate(useKeyEffectSrc, transform.position+(new Vector3(0, 2, 0)), Quaternion.identity);
    }

   
}
