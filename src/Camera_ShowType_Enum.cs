using UnityEngine;

 /// <summary>
/// 相机展示类型
/// </summary>
 public enum Camera_ShowType_Enum{

	/// <summary>
	/// 普通
	/// </summary>
	E_Normal,
	/// <summary>
	/// 展示
	/// </summary>
	E_ShowAnime
}
