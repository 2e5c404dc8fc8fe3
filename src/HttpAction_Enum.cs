using UnityEngine;

/// <summary>
/// 服务器请求回调ID
/// </summary>
public enum HttpAction_Enum
{
	/// <summary>
	/// E_None is the default value.
	/// </summary>
	E_None,
	/// <summary>
	/// PK结束
	/// </summary>
	E_OverPK
}
