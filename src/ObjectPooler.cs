using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps inactive copies of a prefab under a parent and hands them out.
/// </summary>
public static class ObjectPooler
{
    public static void CreateObjects(GameObject prefab, Transform parent, int count, List<GameObject> list)
    {
        for (int i = 0; i < count; i++)
        {
            list.Add(CreateObject(prefab, parent));
        }
    }

    /// <summary>
    /// Hands out an inactive copy, or makes one more when all are in use.
    /// </summary>
    public static GameObject GetObject(GameObject prefab, Transform parent, List<GameObject> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (!list[i].activeSelf)
                return list[i];
        }

        GameObject obj = CreateObject(prefab, parent);
        list.Add(obj);
        return obj;
    }

    private static GameObject CreateObject(GameObject prefab, Transform parent)
    {
        GameObject obj = Object.Instantiate(prefab, parent);
        obj.SetActive(false);
        return obj;
    }
}
