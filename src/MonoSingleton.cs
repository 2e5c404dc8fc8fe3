/*
 * Lazy per-type component singleton: on first access it adds T to a shared GameObject named
 * MonoSingleton, creating that object if it is absent.
 */
using UnityEngine;

public class MonoSingleton<T> : MonoBehaviour where T : MonoBehaviour {
	private static T _instance;

	public static T ShareInstance{
		get{
			if(_instance==null){//查找业务层的类型
				GameObject go=GameObject.Find("MonoSingleton");
				if(go==null){
					go=new GameObject("MonoSingleton");
				}
				_instance=go.AddComponent<T>();//添加脚本
			}

			return _instance;
		}
	}
}
