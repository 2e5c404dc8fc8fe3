/*
 * Wraps a single Resources path and caches the object loaded from it in Obj, so later loads hand
 * back the cached object instead of loading again. It offers a direct load, a coroutine that loads
 * one frame later, and a coroutine that uses Resources.LoadAsync and reports progress.
 */
using UnityEngine;
using System.Collections;
using System;

public class ResourceData
{
    public ResourceData(string path)
    {
        Path = path;
        RefCount = 0;
        Obj = null;
    }

    public string Path{ get; private set; }

    public UnityEngine.Object Obj{ get; private set; }

    /// <summary>
    /// Set from outside; ResourceManager raises it on each lookup of this path.
    /// </summary>
    public int RefCount{ get; set; }

    public bool IsOk
    {
        get
        {
            return Obj != null;
        }
    }

    void ResourceLoad()
    {
        if (!IsOk)
        {
            // A failed load leaves Obj null, so IsOk stays false and the next call tries the load
            // again.
            Obj = Resources.Load(Path);
            if (Obj == null)
            {
                Debug.LogError("path:" + Path + " isNull!");
            }
        }
    }

    public UnityEngine.Object LoadSync()
    {
        if (IsOk)
        {
            return Obj;
        }

        ResourceLoad();
        return Obj;
    }

    public IEnumerator LoadSync(Action<UnityEngine.Object> action)
    {
        // Without a callback nothing is loaded.
        if (action == null)
        {
            yield break;
        }

        if (IsOk)
        {
            action(Obj);
            yield break;
        }

        yield return null;

        ResourceLoad();
        action(Obj);

        yield return 0;
    }

    public IEnumerator LoadAsync(Action<UnityEngine.Object> action, Action<float> progress)
    {
        if (action == null)
        {
            yield break;
        }

        // Starts a fresh request even when Obj is already cached, and overwrites Obj with the
        // result.
        ResourceRequest req = Resources.LoadAsync(Path);

        while (req.progress < 0.9f)
        {
            if (progress != null)
            {
                progress(req.progress);
            }

            yield return null;
        }

        while (!req.isDone)
        {
            if (progress != null)
            {
                progress(req.progress);
            }

            yield return null;
        }

        Obj = req.asset;
        action(Obj);

        yield return null;
    }

    public IEnumerator LoadAsync(Action<UnityEngine.Object> action)
    {
        return LoadAsync(action, null);
    }
}
