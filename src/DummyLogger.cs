/*
 * An ILogger that sends only Info and Error to the Unity console, with failed Asserts going
 * through Error; Log and the three Format methods drop their input.
 */
using UnityEngine;

public class DummyLogger : ILogger
{

    public void Info(string s)
    {
        Debug.Log(s);
    }
    public void Log(string s)
    {
    }

    public void Error(string s)
    {
        Debug.LogError(s);
    }

    public void InfoFormat(string format, params object[] objs)
    {
    }

    public void LogFormat(string format, params object[] objs)
    {
    }

    public void ErrorFormat(string format, params object[] objs)
    {
    }

    public void Assert(bool condition, string s)
    {
        if (!condition)
            Error(s);
    }
}
