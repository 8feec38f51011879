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

    /// <summary>
    /// The money paid (rmb) at which each VIP level 1..15 begins.
    /// </summary>
    public int[] vipmoney = new int[] { 6, 30, 68, 128, 198, 328, 648, 1000, 2000, 3000, 5000, 8000, 10000, 15000, 20000 };

    /// <summary>
    /// Resets of a level's sweeps a day: one, and one more for each VIP level.
    /// </summary>
    public int GetResetCleanCurrent()
    {
        return 1 + DataManager.GetInstance().GetVIPLevel();
    }

    /// <summary>
    /// A month, super month, week or super week card is running.
    /// </summary>
    public bool isMonthCardOrSuperCard()
    {
        System.DateTime now = GetSeverTime.GetInstance().GetTime();
        DataManager data = DataManager.GetInstance();
        return data.GetMouthCardTime() >= now || data.GetSuperMonthCatdTime() >= now
            || data.GetWeekCardTime() >= now || data.GetSuperWeekCardTime() >= now;
    }
}
