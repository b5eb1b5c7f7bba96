/*
 * Gathers every EZObjectPool under this object into a table keyed by PoolName on Awake; static
 * methods then look pools up by name, returning false and a null object when no manager or
 * matching pool exists.
 */
using EZObjectPools;
using System.Collections.Generic;
using UnityEngine;

public class ObjectPoolManager :MonoBehaviour
{
    private static ObjectPoolManager sInstance = null;

    public static ObjectPoolManager Instance
    {
        get
        {
            return sInstance;
        }

        private set { }
    }

    public Dictionary<string, EZObjectPool> objectPoolTable;

    /// <summary>
    /// Returns false instead of throwing before any manager's Awake has run.
    /// </summary>
    public static bool ContainsKeyTable(string name)
    {
        if (Instance != null)
        {
            return Instance.objectPoolTable.ContainsKey(name);
        }
        else
        {
            return false;
        }
    }

    public static bool TryGetNextObject(string name, Vector3 pos, Quaternion rot, out GameObject obj)
    {
        if (ContainsKeyTable(name))
        {
            return Instance.objectPoolTable[name]
                .TryGetNextObject(pos, rot, out obj);
        }
        else
        {
            obj = null;
            return false;
        }
    }

    void Awake()
    {
        // Each Awake overwrites the static reference, so the last manager to wake is the one the
        // static methods use.
        sInstance = this;
        objectPoolTable = new Dictionary<string, EZObjectPool>();

        EZObjectPool[] pools = GetComponentsInChildren<EZObjectPool>();

        for (int i=0; i< pools.Length; i++)
        {
            // Dictionary.Add throws if two child pools share a PoolName.
            objectPoolTable.Add(pools[i].PoolName, pools[i]);
        }
    }

    public void AllDisable()
    {
        foreach(KeyValuePair<string, EZObjectPool> s in objectPoolTable)
        {
            s.Value.AllInActive();
        }
    }
    
}
