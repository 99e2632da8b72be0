// Replacement for the EZObjectPools library: a pool of clones of a template that hands out an
// inactive one, placed and activated; an object that is deactivated is free again.
using System.Collections.Generic;
using UnityEngine;

namespace EZObjectPools
{
    public class EZObjectPool : MonoBehaviour
    {
        readonly List<GameObject> pooled = new List<GameObject>();
        GameObject template;
        int size;
        bool autoResize;

        public static EZObjectPool CreateObjectPool(GameObject template, string name, int size, bool autoResize, bool instantiateImmediate, bool shared)
        {
            var pool = new GameObject(name).AddComponent<EZObjectPool>();
            pool.template = template;
            pool.size = size;
            pool.autoResize = autoResize;
            for (int i = 0; instantiateImmediate && i < size; i++) pool.Add();
            return pool;
        }

        GameObject Add()
        {
            var obj = Instantiate(template);
            obj.SetActive(false);
            pooled.Add(obj);
            return obj;
        }

        // Makes clones up to the pool's size, or beyond when it resizes; when none is free it gives null.
        public bool TryGetNextObject(Vector3 pos, Quaternion rot, out GameObject obj)
        {
            pooled.RemoveAll(o => o == null);
            obj = pooled.Find(o => !o.activeSelf);
            if (obj is null && (pooled.Count < size || autoResize)) obj = Add();
            if (obj is null) return false;
            obj.transform.position = pos;
            obj.transform.rotation = rot;
            obj.SetActive(true);
            return true;
        }
    }
}
