using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Reuses instances of a prefab: Spawn takes a recycled one if there is one, else instantiates;
/// Recycle disables an instance and hands it back to its prefab's pool.
/// </summary>
public static class ObjectPool {

    static Dictionary<GameObject, List<GameObject>> pooledObjects = new Dictionary<GameObject, List<GameObject>>();
    static Dictionary<GameObject, GameObject> spawnedObjects = new Dictionary<GameObject, GameObject>();

    public static void CreatePool<T>(this T prefab) where T : Component
    {
        if (!pooledObjects.ContainsKey(prefab.gameObject))
        {
            pooledObjects.Add(prefab.gameObject, new List<GameObject>());
        }
    }

    public static T Spawn<T>(this T prefab, Vector3 position, Quaternion rotation) where T : Component
    {
        List<GameObject> list = pooledObjects[prefab.gameObject];
        GameObject obj;
        if (list.Count > 0)
        {
            obj = list[list.Count - 1];
            list.RemoveAt(list.Count - 1);
            // Placed before it is enabled, so its OnEnable sees the spawn position.
            obj.transform.position = position;
            obj.transform.rotation = rotation;
            obj.SetActive(true);
        }
        else
        {
            obj = (GameObject)Object.Instantiate(prefab.gameObject, position, rotation);
        }
        spawnedObjects.Add(obj, prefab.gameObject);
        return obj.GetComponent<T>();
    }

    public static void Recycle(this GameObject obj)
    {
        GameObject prefab;
        if (spawnedObjects.TryGetValue(obj, out prefab))
        {
            spawnedObjects.Remove(obj);
            pooledObjects[prefab].Add(obj);
            obj.SetActive(false);
        }
        else
        {
            Object.Destroy(obj);
        }
    }

    public static void RecycleAll<T>(this T prefab) where T : Component
    {
        foreach (KeyValuePair<GameObject, GameObject> spawned in new List<KeyValuePair<GameObject, GameObject>>(spawnedObjects))
        {
            if (spawned.Value == prefab.gameObject) spawned.Key.Recycle();
        }
    }
}
