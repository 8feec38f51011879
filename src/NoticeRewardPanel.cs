using System.Collections.Generic;

/// <summary>
/// Shows the rewards just received.
/// </summary>
public class NoticeRewardPanel : PanelBase
{
    private static NoticeRewardPanel _instance = new NoticeRewardPanel();

    public static NoticeRewardPanel GetInstance()
    {
        return _instance;
    }

    public void refresh(List<rewardInfo> rewards, string title)
    {
        throw new System.NotImplementedException("issue C");
    }
}
