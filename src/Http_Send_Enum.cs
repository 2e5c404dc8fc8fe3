using UnityEngine;

/// <summary>
/// 数据交互类型
/// </summary>
public enum Http_Send_Enum{
	/// <summary>
	/// E_None is the default value.
	/// </summary>
	E_None,
	/// <summary>
	/// 上传数据
	/// </summary>
	E_Post,
	/// <summary>
	/// 获得数据
	/// </summary>
	E_Get

}
