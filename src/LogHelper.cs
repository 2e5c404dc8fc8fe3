/// <summary>
/// Holds the shared logger, a DummyLogger until replaced, which DebugEx calls after turning each
/// argument into a string; DeBugUnity is only stored here.
/// </summary>
public class LogHelper : Singleton<LogHelper>
{

    private ILogger _logger = new DummyLogger();

    private bool _debug = false;

    public ILogger Log { get { return _logger; } set { _logger = value; } }

    /// <summary>
    /// Unity调试打印
    /// </summary>
    public bool DeBugUnity { get { return _debug; } set { _debug = value; } }
}

public static class DebugEx
{
    public static void Log(object obj)
    {
        // A null argument throws at ToString before reaching the logger.
        LogHelper.ShareInstance.Log.Log(obj.ToString());
    }
    public static void LogError(object obj)
    {
        LogHelper.ShareInstance.Log.Error(obj.ToString());
    }
    public static void Info(object obj)
    {
        LogHelper.ShareInstance.Log.Info(obj.ToString());
    }
}
