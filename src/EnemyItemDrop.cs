/*
 * Pulls a pickup of the requested kind from the object pool at this object's position. If the
 * pickup has an Item component, it is shot out in a random direction.
 */
using UnityEngine;

public class EnemyItemDrop : MonoBehaviour {

    public void DropItem(EItem item)
    {
        GameObject obj = null;
        // Each supported type maps to a pool name; any other type leaves obj null, and nothing
        // happens.
        switch (item)
        {
            case EItem.COIN:
                ObjectPoolManager.TryGetNextObject("Coin", transform.position, Quaternion.identity, out obj);
                break;
            case EItem.GEM:
                ObjectPoolManager.TryGetNextObject("Gem", transform.position, Quaternion.identity, out obj);
                break;
            case EItem.KEY:
                ObjectPoolManager.TryGetNextObject("Key", transform.position, Quaternion.identity, out obj);
                break;
            case EItem.HEART:
                ObjectPoolManager.TryGetNextObject("Heart", transform.position, Quaternion.identity, out obj);
                break;
        }

        if (obj)
        {
            Item item_obj = obj.GetComponent<Item>();

            if (item_obj != null)
            {
                // Each axis is drawn from -1 to 1 without normalizing, so launch vectors vary in
                // length as well as direction.
                Vector3 randomVector = new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f));
                item_obj.ShootItem(randomVector);
            }

        }
    }
}
