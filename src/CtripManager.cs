using UnityEngine;

/// <summary>
///  General Management Center
///
///  Coroutines
/// </summary>
public class CtripManager : MonoSingleton<CtripManager> {

}
