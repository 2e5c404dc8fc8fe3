/*
 * Logging contract with plain and format variants of info, log and error, plus a conditional
 * assert.
 */
using UnityEngine;

public interface ILogger
{
	void Info(string s);
	void Log(string s);
	void Error(string s);
	void Assert(bool condition, string s);
	void InfoFormat(string format, params object[] objs);
	void LogFormat(string format, params object[] objs);
	void ErrorFormat(string format, params object[] objs);
}
