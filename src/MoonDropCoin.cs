/*
 * Moon buff that subscribes to enemy kill events. Each kill has a percentage chance, 2% by
 * default, to take a pooled coin at the moon and fling it in a random direction. If the pool has
 * no coin, or the coin has no Item component, the drop is skipped.
 */
using UnityEngine;

public class MoonDropCoin : MoonBase {

    [Range(0.01f, 1.00f)]
    [SerializeField] float percentage = 0.02f;

    protected override void BuffAction()
    {
        EnemySpawnManager.Instance.EnemyKillAction += DropCoin;
    }

    void DropCoin()
    {
        if (Random.value <= percentage)
        {
            GameObject go = null;
            ObjectPoolManager.TryGetNextObject("Coin", transform.position, Quaternion.identity, out go);

            if(go)
            {
                Item item = go.GetComponent<Item>();
                if (item != null)
                {
                    Vector3 dir = new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f));
                    item.ShootItem(dir);
                }

            }

        }

    }
}
