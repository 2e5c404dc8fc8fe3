using UnityEngine;

/// <summary>
/// 泛型单例基类
/// </summary>
public class Singleton<T> where T:class, new(){
	/// <summary>
	/// Made lazily on first ShareInstance access and never reset.
	/// </summary>
	private static T _instance;

	/// <summary>
	/// 构造函数
	/// </summary>
	public Singleton()
	{
		// Initialize runs from the constructor, so overrides run before subclass field setup in
		// the constructor body.
		Initialize();
	}

	/// <summary>
	/// 获取单例实例
	/// </summary>
	public static T ShareInstance
	{
		get
		{
			if (_instance == null)
			{
				// Not thread safe; it is meant for Unity's main thread.
				_instance = new T();
			}

			return _instance;
		}
	}

	/// <summary>
	/// 初始化
	/// </summary>
	protected virtual void Initialize()
	{

	}
}
