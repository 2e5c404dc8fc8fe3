/*
 * Keeps one ResourceData per Resources path in a dictionary and routes every load through it, so
 * repeated requests for a path share the cached object. Synchronous loads return the object
 * directly, while the callback loads run as coroutines on a shared manager. The Instantiate
 * variants wrap those loads, clone the cached asset at a position and hand the clone to the
 * caller.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class ResourceManager : Singleton<ResourceManager>
{
    /// <summary>
    /// Keyed by the exact path string; this class only ever adds entries.
    /// </summary>
    Dictionary<string, ResourceData> _datas;

    protected override void Initialize()
    {
        base.Initialize();

        _datas = new Dictionary<string, ResourceData>();
    }

    /// <summary>
    /// Creates and stores a ResourceData the first time a path is seen, and bumps RefCount on every
    /// lookup, so the first request leaves it at 1 and the third at 3. It never returns null.
    /// </summary>
    ResourceData GetResourceDataByPath(string path)
    {
        ResourceData ret = null;

        if (_datas.ContainsKey(path))
        {
            ret = _datas[path];
        }
        else
        {
            ret = new ResourceData(path);
            _datas.Add(path, ret);
        }

        ret.RefCount++;

        return ret;
    }

    public UnityEngine.Object LoadSync(string path)
    {
        // A path rejected by GeneralMethods.StringIsNull returns null before any cache entry is
        // created.
        if (GeneralMethods.StringIsNull(path))
        {
            return null;
        }

        ResourceData rd = GetResourceDataByPath(path);

        if (rd != null)
        {
            return rd.LoadSync();
        }

        return null;
    }

    public void LoadSync(string path, Action<UnityEngine.Object> action)
    {
        if (GeneralMethods.StringIsNull(path))
        {
            return;
        }

        ResourceData rd = GetResourceDataByPath(path);

        if (rd != null)
        {
            // If the object is already cached, the callback runs during StartCoroutine; otherwise
            // it runs a frame later.
            CtripManager.ShareInstance.StartCoroutine(rd.LoadSync(action));
        }
    }



    public void LoadAsync(string path, Action<UnityEngine.Object> action, Action<float> progress)
    {
        if (GeneralMethods.StringIsNull(path))
        {
            return;
        }

        ResourceData rd = GetResourceDataByPath(path);
        if (rd != null)
        {
            CtripManager.ShareInstance.StartCoroutine(rd.LoadAsync(action, progress));
        }
    }

    public void LoadAsync(string path, Action<UnityEngine.Object> action)
    {
        if (GeneralMethods.StringIsNull(path))
        {
            return;
        }

        ResourceData rd = GetResourceDataByPath(path);
        if (rd != null)
        {
            CtripManager.ShareInstance.StartCoroutine(rd.LoadAsync(action));
        }
    }

    //同步或者异步load出来的资源其实是ResourceManager 缓存的资源
    //请勿对这些进行销毁操作
    //如果想要销毁请直接使用 Object.Instantiate方法

    UnityEngine.Object InstantiateSelf(UnityEngine.Object obj, Vector3 position)
    {
        // Clones with identity rotation; the default position argument is the zero vector.
        // Destroying the clone leaves the cached asset intact.
        if (obj == null)
        {
            return null;
        }

        UnityEngine.Object go = GameObject.Instantiate(obj, position, Quaternion.identity);

        return go;
    }

    public UnityEngine.Object LoadSyncInstantiate(string path, Vector3 position = new Vector3())
    {
        return InstantiateSelf(LoadSync(path), position);
    }

    public void LoadSyncInstantiate(string path, Action<UnityEngine.Object> action, Vector3 position = new Vector3())
    {
        // The clone is made inside the load callback, so with a null action the asset still loads
        // but nothing is instantiated.
        LoadSync(path, (_obj) =>
        {
            if (action != null)
            {
                action(InstantiateSelf(_obj, position));
            }
        });
    }

    public void LoadAsyncInstantiate(string path, Action<UnityEngine.Object> action, Vector3 position = new Vector3())
    {
        LoadAsync(path, (_obj) =>
        {
            if (action != null)
            {
                action(InstantiateSelf(_obj, position));
            }
        });
    }

    public void LoadAsyncInstantiate(string path, Action<UnityEngine.Object> action, Action<float> progress, Vector3 position = new Vector3())
    {
        LoadAsync(path, (_obj) =>
        {
            if (action != null)
            {
                action(InstantiateSelf(_obj, position));
            }
        }, progress);
    }
}
