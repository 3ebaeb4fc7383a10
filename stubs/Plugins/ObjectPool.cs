// Stand-in for the object pool extensions: Spawn takes an idle copy of a prefab (or clones a new
// one) under a parent, Recycle takes a spawned object out of its parent and puts it back idle; an object that no pool spawned is
// destroyed instead.
using System.Collections.Generic;
using UnityEngine;

public static class ObjectPoolExtensions
{
    private static readonly Dictionary<GameObject, List<GameObject>> idle = new Dictionary<GameObject, List<GameObject>>();
    private static readonly Dictionary<GameObject, GameObject> prefabOf = new Dictionary<GameObject, GameObject>();

    public static GameObject Spawn(this GameObject prefab, Transform parent) => Spawn(prefab, parent, Vector3.zero);

    public static GameObject Spawn(this GameObject prefab, Transform parent, Vector3 localPosition)
    {
        if (!idle.TryGetValue(prefab, out var list)) idle[prefab] = list = new List<GameObject>();
        list.RemoveAll(o => o == null);
        GameObject obj;
        if (list.Count > 0)
        {
            obj = list[0];
            list.RemoveAt(0);
        }
        else
        {
            obj = Object.Instantiate(prefab);
            prefabOf[obj] = prefab;
        }
        obj.transform.SetParent(parent, false);
        obj.transform.localPosition = localPosition;
        obj.SetActive(true);
        return obj;
    }

    public static void Recycle(this GameObject obj)
    {
        if (obj == null) return;
        if (!prefabOf.TryGetValue(obj, out var prefab))
        {
            Object.Destroy(obj);
            return;
        }
        obj.SetActive(false);
        obj.transform.SetParent(null, false);
        if (!idle[prefab].Contains(obj)) idle[prefab].Add(obj);
    }
}
