// Small working replacement for the object-pool extension methods the scripts call, which no
// registry serves here: Spawn takes an inactive pooled copy of a prefab, or makes a new one, and
// Recycle puts a copy back.
using System.Collections.Generic;
using PathologicalGames;
using UnityEngine;

namespace PathologicalGames
{
    internal static class Pools
    {
        /// <summary>The inactive copies of each prefab, ready to spawn.</summary>
        internal static readonly Dictionary<GameObject, List<GameObject>> free =
            new Dictionary<GameObject, List<GameObject>>(ReferenceEqualityComparer.Instance);

        /// <summary>Each copy a pool made, with its prefab.</summary>
        internal static readonly Dictionary<GameObject, GameObject> made =
            new Dictionary<GameObject, GameObject>(ReferenceEqualityComparer.Instance);

        internal static void Clear()
        {
            free.Clear();
            made.Clear();
        }
    }
}

public static class ObjectPoolExtensions
{
    public static GameObject Spawn(this GameObject prefab) =>
        Spawn(prefab, prefab.transform.position, prefab.transform.rotation);

    /// <summary>Places and activates a pooled copy of the prefab; destroyed copies are skipped.</summary>
    public static GameObject Spawn(this GameObject prefab, Vector3 position, Quaternion rotation)
    {
        GameObject obj = null;
        if (Pools.free.TryGetValue(prefab, out List<GameObject> list))
        {
            while (obj == null && list.Count > 0)
            {
                obj = list[list.Count - 1];
                list.RemoveAt(list.Count - 1);
            }
        }
        if (obj == null)
        {
            obj = Object.Instantiate(prefab);
            Pools.made[obj] = prefab;
        }
        obj.transform.position = position;
        obj.transform.rotation = rotation;
        obj.SetActive(true);
        return obj;
    }

    /// <summary>Deactivates a pooled copy back into its prefab's pool; anything else is destroyed.</summary>
    public static void Recycle(this GameObject obj)
    {
        if (obj == null) return;
        if (!Pools.made.TryGetValue(obj, out GameObject prefab))
        {
            Object.Destroy(obj);
            return;
        }
        obj.SetActive(false);
        if (!Pools.free.TryGetValue(prefab, out List<GameObject> list)) Pools.free[prefab] = list = new List<GameObject>();
        if (!list.Contains(obj)) list.Add(obj);
    }

    public static void Recycle<T>(this T obj) where T : Component
    {
        if (obj != null) Recycle(obj.gameObject);
    }
}
