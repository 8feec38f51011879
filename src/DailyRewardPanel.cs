/// <summary>
/// The daily login rewards.
/// </summary>
public class DailyRewardPanel : PanelBase
{
    private static DailyRewardPanel _instance = new DailyRewardPanel();

    public static DailyRewardPanel GetInstance()
    {
        return _instance;
    }

    public void Refresh7dayIcon()
    {
        throw new System.NotImplementedException("issue F");
    }
}
