using UnityEngine;

/// <summary>
/// Writes debug lines to a log.
/// </summary>
public static class WriteDebugLog
{
    public static void debuglog(string msg)
    {
        Debug.Log(msg);
    }
}
