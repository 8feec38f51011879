/// <summary>
/// What the VIP level and the bought cards grant.
/// </summary>
public class VIPData
{
    private static VIPData _instance = new VIPData();

    public static VIPData GetInstance()
    {
        return _instance;
    }

    public int GetResetCleanCurrent()
    {
        throw new System.NotImplementedException("issue B");
    }

    public bool isMonthCardOrSuperCard()
    {
        throw new System.NotImplementedException("issue B");
    }
}
