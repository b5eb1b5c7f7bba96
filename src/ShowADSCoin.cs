/*
 * Item that, on touch, disables its collider and requests a rewarded video. The video's callback
 * marks the shop ad as watched and moves the planet 3 units right. Then, with the sprite hidden,
 * it drops 15 coins 0.1 seconds apart before deactivating.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

public class ShowADSCoin : Item
{
    int coinAmount = 1;
   
    protected override void OnEnable()
    {
        base.OnEnable();
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        ADManager.Instance.ShowRewardedVideo(SpawnCoin);
        this.collider2D.enabled = false;
    }
    
    void SpawnCoin()
    {
        GameManager.Instance.watchShopADS = true;
        GameManager.Instance.planet.transform.Translate(Vector3.right * 3, Space.World);
        StartCoroutine(SpawnCoinCorou());
    }
    IEnumerator SpawnCoinCorou()
    {
        this.spriteRenderer.color = new Color(1, 1, 1, 0);
        WaitForSeconds wait = new WaitForSeconds(0.1f);
        
        for (int i = 0; i < 15; i++)
        {
            GameManager.Instance.ItemDrop(this.transform.position, EItem.COIN);
            yield return wait;
        }
        this.gameObject.SetActive(false);
    }
}
