using UnityEngine;

public class HttpUrl
{
    // GAME_SERVER (scheme, host and port) replaces the built-in address of the game's server.
    public static string host = System.Environment.GetEnvironmentVariable("GAME_SERVER") ?? "http://203.0.113.10:8080";
}
