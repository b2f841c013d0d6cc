using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps inactive clones of the prefabs set in the scene, each named as its prefab, and hands them
/// out by name.
/// </summary>
public class ObjectPool : SingletonBehaviour<ObjectPool>
{
    public GameObject[] objectPrefabs;
    /// <summary>
    /// Clones made at start for the prefab at the same index.
    /// </summary>
    public int[] amountToBuffer;

    List<GameObject>[] pooledObjects;

    void Start()
    {
        pooledObjects = new List<GameObject>[objectPrefabs.Length];
        for (int i = 0; i < objectPrefabs.Length; i++)
        {
            pooledObjects[i] = new List<GameObject>();
            for (int n = 0; n < amountToBuffer[i]; n++)
            {
                GameObject obj = Instantiate(objectPrefabs[i]);
                obj.name = objectPrefabs[i].name;
                PoolObject(obj);
            }
        }
    }

    /// <summary>
    /// Hands out a free object of that name, activated. When none is free a new clone is made,
    /// unless onlyPooled is set: then it gives null.
    /// </summary>
    public GameObject GetObjectForType(string objectType, bool onlyPooled)
    {
        for (int i = 0; i < objectPrefabs.Length; i++)
        {
            if (objectPrefabs[i].name == objectType)
            {
                if (pooledObjects[i].Count > 0)
                {
                    GameObject pooledObject = pooledObjects[i][0];
                    pooledObjects[i].RemoveAt(0);
                    pooledObject.SetActive(true);
                    return pooledObject;
                }
                if (!onlyPooled)
                {
                    GameObject obj = Instantiate(objectPrefabs[i]);
                    obj.name = objectPrefabs[i].name;
                    return obj;
                }
                break;
            }
        }
        return null;
    }

    /// <summary>
    /// Deactivates the object and takes it back under the pool, if a prefab has its name.
    /// </summary>
    public void PoolObject(GameObject obj)
    {
        for (int i = 0; i < objectPrefabs.Length; i++)
        {
            if (objectPrefabs[i].name == obj.name)
            {
                obj.SetActive(false);
                obj.transform.parent = transform;
                pooledObjects[i].Add(obj);
                return;
            }
        }
    }
}
