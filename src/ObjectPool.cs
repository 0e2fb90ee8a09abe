/*
 * Keeps named pools of inactive prefab copies in a static dictionary. NewObjectPool registers a
 * prefab and creates its first copies. GetObject hands out a queued copy, or makes a new one
 * within the pool's limit. PutObject deactivates a copy and queues it again, or destroys it when
 * no pool matches. Unload destroys the pools and then frees unused assets.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Pool
{
    public Pool(GameObject prefab)
    {
        this.prefab = prefab;
        this.objs = new Queue<GameObject>();
        this.currCount = 0;
    }

    public GameObject prefab { get; set; }
    public Queue<GameObject> objs { get; set; }
    /// <summary>
    /// currCount counts every copy the pool has created, including those handed out; returning a
    /// copy leaves it unchanged.
    /// </summary>
    public int currCount { get; set; }
    /// <summary>
    /// maximum caps currCount in GetObject; 0 means no cap.
    /// </summary>
    public int maximum { get; set; }
}

public class ObjectPool
{
    public static Dictionary<string, Pool> pools = new Dictionary<string, Pool>();

    public static void NewObjectPool(GameObject prefab, int defaultCount = 1, int maximum = 0)
    {
        NewObjectPool(prefab.name, prefab, defaultCount, maximum);
    }
    /// <summary>
    /// Does nothing for an empty name, a name already registered or a null prefab, so the first
    /// registration of a name wins.
    /// </summary>
    public static void NewObjectPool(string fName, GameObject prefab, int defaultCount = 1, int maximum = 0)
    {
        if (string.IsNullOrEmpty(fName))
        {
            return;
        }

        if (pools == null)
        {
            pools = new Dictionary<string, Pool>();
        }

        if (pools.ContainsKey(fName))
        {
            return;
        }

        if (prefab == null)
        {
            return;
        }

        Pool pool = new Pool(prefab);
        pool.maximum = maximum;
        // Deactivates the prefab itself, so every copy made from it starts inactive until
        // GetObject sets its state.
        pool.prefab.SetActive(false);

        for (int i = 0; i < defaultCount; ++i)
        {
            GameObject go = (GameObject)GameObject.Instantiate(prefab);
            // The first copies are parked at x = 1000 and named after the key, so PutObject can
            // find their pool by name when it gets no explicit name.
            go.transform.position = new Vector3(1000, 0, 0);
            go.name = fName;
            go.SetActive(false);
            pool.objs.Enqueue(go);
            ++pool.currCount;
        }
        pools.Add(fName, pool);
    }

    /// <summary>
    /// sw sets whether the returned copy is active. With maximum 3 and three copies already handed
    /// out, a fourth request logs a warning and returns null; an unknown name also gives null.
    /// </summary>
    public static GameObject GetObject(string fName ,bool sw = true)
    {
        if (string.IsNullOrEmpty(fName))
        {
            return null;
        }

        if (pools == null)
        {
            return null;
        }

        if (!pools.ContainsKey(fName))
        {
            return null;
        }

        Pool pool = pools[fName];
        GameObject go = null;
        if (pool.objs.Count > 0)
        {
            go = pool.objs.Dequeue();
		
            go.SetActive(sw);
        }
        else if (pool.maximum == 0 || pool.currCount < pool.maximum)
        {
            go = (GameObject)GameObject.Instantiate(pool.prefab);
            go.name = fName;
            go.SetActive(sw);
            ++pool.currCount;
        }
        else
        {
            SWDApplication.UniWarningDebug("Warning:物件池無法再新增實例！");
        }

        return go;

    }

    /// <summary>
    /// objName defaults to the copy's own name; a copy whose name matches no pool, or any copy
    /// after Unload() has cleared the pools, is destroyed.
    /// </summary>
    public static void PutObject(GameObject go, string objName = "")
    {
        if (go == null)
        {
            return;
        }
        if (string.IsNullOrEmpty(objName))
        {
            objName = go.name;
        }

        if (pools == null)
        {
            GameObject.Destroy(go);
            return;
        }

        if (!pools.ContainsKey(objName))
        {
            GameObject.Destroy(go);
            return;
        }

        Pool pool = pools[objName];

        // Resets local position and rotation before queueing; nothing checks whether the copy is
        // already queued.
        go.SetActive(false);
        go.transform.localPosition = Vector3.zero;
        go.transform.localRotation = Quaternion.identity;
        pool.objs.Enqueue(go);
    }

    /// <summary>
    /// Destroys the prefab object and the queued copies, but not the copies currently handed out,
    /// then forces a garbage collection.
    /// </summary>
    public static void Unload(string fName)
    {
        if (string.IsNullOrEmpty(fName))
        {
            return;
        }

        if (pools == null)
        {
            return;
        }

        if (!pools.ContainsKey(fName))
        {
            return;
        }

        Pool pool = pools[fName];
        GameObject.Destroy(pool.prefab);
        pool.prefab = null;
        while (pool.objs.Count > 0)
        {
            GameObject.Destroy(pool.objs.Dequeue());
        }
        pool.objs = null;
        pool = null;
        pools.Remove(fName);

        Resources.UnloadUnusedAssets();
        GC.Collect();
    }

    /// <summary>
    /// Sets pools to null, so GetObject returns null until NewObjectPool builds a new dictionary.
    /// </summary>
    public static void Unload()
    {
        if (pools == null)
        {
            return;
        }

        List<Pool> list = new List<Pool>(pools.Values);

        for (int i = 0; i < list.Count; i++)
        {
            GameObject.Destroy(list[i].prefab);
            list[i].prefab = null;
            while (list[i].objs.Count > 0)
            {
                GameObject.Destroy(list[i].objs.Dequeue());
            }
            list[i].objs = null;
            list[i] = null;
        }
        pools = null;

        Resources.UnloadUnusedAssets();
        GC.Collect();
    }
}
