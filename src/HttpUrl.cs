using UnityEngine;

/// <summary>
/// host is read once, when HttpUrl is first used. Later changes to GAME_SERVER are not seen.
/// </summary>
public class HttpUrl
{
    // GAME_SERVER (scheme, host and port) is the game server's address; unset, the stand-in on this machine.
    public static string host = System.Environment.GetEnvironmentVariable("GAME_SERVER") ?? "http://127.0.0.1:5080";
}
