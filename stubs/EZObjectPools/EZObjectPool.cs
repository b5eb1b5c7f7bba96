// Stand-in for the EZ Object Pools plug-in (EZObjectPools.EZObjectPool): headless, written from the project's calls.
using System.Collections.Generic;
using UnityEngine;

namespace EZObjectPools
{
    // A fixed number of inactive clones of Template, kept as children of the pool. They are made on Awake (or on the
    // first request if Template was set later) without running their scripts; a clone's Awake/OnEnable run when it
    // is handed out.
    public class EZObjectPool : MonoBehaviour
    {
        public GameObject Template;
        public string PoolName;
        public int PoolSize;

        readonly List<GameObject> objects = new List<GameObject>();
        bool filled;

        void Awake()
        {
            if (Template != null) Fill();
        }

        void Fill()
        {
            filled = true;
            GameObject holder = new GameObject(PoolName + " (making)");
            holder.SetActive(false);
            for (int i = 0; i < PoolSize; i++)
            {
                GameObject clone = Instantiate(Template, holder.transform);
                clone.SetActive(false);
                clone.transform.SetParent(transform, false);
                objects.Add(clone);
            }
            Destroy(holder);
        }

        // Activates a free (inactive) clone at pos/rot; false with obj null when every clone is in use.
        public bool TryGetNextObject(Vector3 pos, Quaternion rot, out GameObject obj)
        {
            if (!filled && Template != null) Fill();
            foreach (GameObject o in objects)
            {
                if (o == null || o.activeSelf) continue;
                o.transform.position = pos;
                o.transform.rotation = rot;
                o.SetActive(true);
                obj = o;
                return true;
            }
            obj = null;
            return false;
        }

        public void AllInActive()
        {
            foreach (GameObject o in objects)
            {
                if (o != null) o.SetActive(false);
            }
        }
    }
}
