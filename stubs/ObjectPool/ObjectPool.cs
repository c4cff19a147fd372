// Stand-in for the object pooling script the game uses (no registry serves it): a small working
// replacement. CreatePool makes inactive copies; Spawn places and activates a pooled copy (or a
// new one); Recycle deactivates a copy back into its pool and destroys an object of no pool.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class ObjectPool
{
    static Dictionary<GameObject, List<GameObject>> pools = new Dictionary<GameObject, List<GameObject>>();
    static Dictionary<GameObject, GameObject> prefabs = new Dictionary<GameObject, GameObject>();
    static HashSet<GameObject> spawned = new HashSet<GameObject>();

    public static bool IsSpawned(GameObject obj)
    {
        return spawned.Contains(obj);
    }

    static GameObject Copy(GameObject prefab)
    {
        var active = prefab.activeSelf;
        prefab.SetActive(false);
        var copy = (GameObject)Object.Instantiate(prefab);
        prefab.SetActive(active);
        if (pools.ContainsKey(prefab)) prefabs[copy] = prefab;
        return copy;
    }

    internal static void CreatePool(GameObject prefab, int initialSize)
    {
        if (pools.ContainsKey(prefab)) return;
        pools[prefab] = new List<GameObject>();
        for (var i = 0; i < initialSize; i++) pools[prefab].Add(Copy(prefab));
    }

    internal static GameObject Spawn(GameObject prefab, Vector3 position, Quaternion rotation)
    {
        List<GameObject> pool;
        GameObject copy = null;
        if (pools.TryGetValue(prefab, out pool))
        {
            pool.RemoveAll(o => !o);
            copy = pool.LastOrDefault();
            pool.Remove(copy);
        }
        if (copy == null) copy = Copy(prefab);
        copy.transform.position = position;
        copy.transform.rotation = rotation;
        if (pool != null) spawned.Add(copy);
        copy.SetActive(true);
        return copy;
    }

    internal static void Recycle(GameObject obj)
    {
        GameObject prefab;
        if (!prefabs.TryGetValue(obj, out prefab))
        {
            Object.Destroy(obj);
            return;
        }
        if (!spawned.Remove(obj)) return;
        obj.SetActive(false);
        pools[prefab].Add(obj);
    }

    internal static void RecycleAll(GameObject prefab)
    {
        foreach (var obj in spawned.Where(o => prefabs[o] == prefab).ToList()) Recycle(obj);
    }
}

public static class ObjectPoolExtensions
{
    public static void CreatePool(this GameObject prefab, int initialSize)
    {
        ObjectPool.CreatePool(prefab, initialSize);
    }

    public static void CreatePool<T>(this T prefab, int initialSize) where T : Component
    {
        ObjectPool.CreatePool(prefab.gameObject, initialSize);
    }

    public static GameObject Spawn(this GameObject prefab, Vector3 position, Quaternion rotation)
    {
        return ObjectPool.Spawn(prefab, position, rotation);
    }

    public static GameObject Spawn(this GameObject prefab, Vector3 position)
    {
        return ObjectPool.Spawn(prefab, position, Quaternion.identity);
    }

    public static T Spawn<T>(this T prefab, Vector3 position) where T : Component
    {
        return ObjectPool.Spawn(prefab.gameObject, position, Quaternion.identity).GetComponent<T>();
    }

    public static void Recycle(this GameObject obj)
    {
        ObjectPool.Recycle(obj);
    }

    public static void Recycle<T>(this T obj) where T : Component
    {
        ObjectPool.Recycle(obj.gameObject);
    }

    public static void RecycleAll(this GameObject prefab)
    {
        ObjectPool.RecycleAll(prefab);
    }
}
