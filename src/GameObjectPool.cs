/*
 * Keeps reusable scene objects in one queue per Pool_Type_Enum and prebuilds them from the _datas
 * entries when Awake runs. Create dequeues and activates an object. When a type's queue is empty
 * or missing, Create loads a fresh batch from Resources. Destory deactivates the object and puts
 * it back in its type's queue, or destroys it when no queue exists for that type. CreateFont is
 * built on this pool and places a pooled text object at a UI position.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameObjectPool : MonoBehaviour
{
	public Dictionary<string, string> _paths = new Dictionary<string,string>();
	/// <summary>
	/// Each entry gives a type, a Resources path, a prebuild count (read by InitData), a refill
	/// count (read by Create) and the parent for the new instances.
	/// </summary>
	public List<AssetDataPath> _datas = new List<AssetDataPath>();

	/// <summary>
	/// Awake sets this, so ShareInstance stays null until this component has awoken.
	/// </summary>
	static GameObjectPool _instance;
	public static GameObjectPool ShareInstance
	{
		get
		{
			return _instance;
		}
	}

    //初始化的时候创建了一个Pool_Type_Enum 和 Queue<GameObject>的对应关系
    //使用的时候直接根据Tpye 在字典中查询即可
	Dictionary<Pool_Type_Enum,Queue<GameObject>> _pools = new Dictionary<Pool_Type_Enum, Queue<GameObject>>();

	[HideInInspector] public PathologicalGames.SpawnPool effectSpawnPool;

    void Awake()
	{
		_instance = this;
		InitData();
	}

	void InitData()
	{
		int count = _datas.Count;
		_pools.Clear();
		for(int i = 0; i < count;i++)
		{
			AssetDataPath data = _datas[i];
			// Dictionary.Add throws on a repeated key, so each type may appear in only one entry.
			Pool_Type_Enum type = data._type;

			string path = data._path;
			Queue<GameObject> queue = new Queue<GameObject>();
			//Load in memory
			int initCount = data._initCount;
			// Every type prebuilds at least one instance.
			if (initCount < 1)
				initCount = 1;

            //实例化出来
			for(int j = 0; j < initCount;j++)
			{
				Object source = Resources.Load(path);
				// If the load fails, the loop stops but the empty queue is still registered, so a
				// later Create builds a new batch for this type.
				if (source == null)
				{
					DebugEx.Log("");
					break;
				}
				GameObject go = Instantiate(source) as GameObject;
				go.transform.parent = data._parent;
				go.transform.localPosition = Vector3.zero;
				go.transform.localScale = Vector3.one;
				go.SetActive(false);
				queue.Enqueue(go);
			}
            //当第一次创建的时候 add到dictionary里面
            _pools.Add(type,queue);
		}
	}

	/// <summary>
	/// Returns an active instance of the type. It returns null only when no _datas entry has that
	/// type.
	/// </summary>
	public GameObject Create(Pool_Type_Enum type)
	{
        //_pools中有type对应的queue  直接出列就OK了 
		if (_pools.ContainsKey(type) && _pools[type].Count>0 )
		{
			GameObject go = _pools[type].Dequeue();
			go.SetActive(true);
			go.transform.localScale = Vector3.one;
			return go;
		}

		//如果当前没创建了
		AssetDataPath d = null;
		int count = _datas.Count;
		for(int i = 0; i < count;i++)
		{
			// Only the first entry with a matching type is used.
			if(_datas[i]._type == type)
			{
				d = _datas[i];
				break;
			}
		}
		if(d == null)
		{
			return null;
		}
        //就开始添加了  创建出来添加到queue，添加到Dictionary中 
		Queue<GameObject> queue = new Queue<GameObject>();
		// At least one instance is added, so an _addCount of 0 or less becomes 1.
		for(int i = 0; i < Mathf.Max(d._addCount, 1); i++)
		{
			GameObject go = Instantiate(Resources.Load(d._path)) as GameObject;
			go.transform.parent = d._parent;
			go.SetActive(false);
			queue.Enqueue(go);
		}
		// Swaps in the new queue. For example, an _addCount of 3 builds three objects, returns one
		// and leaves two queued.
		_pools[type] = queue;
		GameObject o = _pools[type].Dequeue();
		o.SetActive(true);
		o.transform.localScale = Vector3.one;
		return o;
	}

	/// <summary>
	/// Only types that already have a queue are recycled. Any other object is destroyed.
	/// </summary>
	public void Destory(Pool_Type_Enum type,GameObject obj)
	{
		if(_pools.ContainsKey(type))
		{
			obj.SetActive(false);
			_pools[type].Enqueue(obj);
		}
	    else
	    {
			Destroy(obj);
		}
	}

	public void CreateFont(Vector3 point,Font_Type_Enum fontType,string value)
	{
		// No damage text is shown while the GuManager sequence is running.
		if (GuManager.ShareInstance._state == Gu_State_Enum.E_Run)
			return;
		
		// The converted point is applied below as localPosition, so it is relative to the pooled
		// object's parent.
		Vector3 uiPos = Tools.ConvertWorldPosToUIPos(point);

		GameObject go = ShareInstance.Create(Pool_Type_Enum.E_FontObj);
		
		FontObjCtrl f = go.GetComponent<FontObjCtrl>();

		if(f != null)
		{
			f.Create(value, fontType);
			
			go.transform.localPosition = uiPos;
			
			f.StartSelf();
		}
		else
		{
			DebugEx.Log("111");
		}
	}

}

[System.Serializable]
public class AssetDataPath
{
	public Pool_Type_Enum _type;
	public string _path;
	public int _initCount;
	public int _addCount;
	public Transform _parent;
}
