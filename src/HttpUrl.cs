using UnityEngine;

public class HttpUrl
{
    public static string host = string.Empty;
}
