/// <summary>
/// Writes debug lines to a log.
/// </summary>
public static class WriteDebugLog
{
    public static void debuglog(string msg)
    {
        throw new System.NotImplementedException("issue C");
    }
}
