using System.Collections.Generic;

/// <summary>
/// The first-charge gifts.
/// </summary>
public class FirstGiftPanel : PanelBase
{
    private static FirstGiftPanel _instance = new FirstGiftPanel();

    public static FirstGiftPanel GetInstance()
    {
        return _instance;
    }

    public void Refresh()
    {
        throw new System.NotImplementedException("issue F");
    }

    public List<rewardInfo> GetGift01Award()
    {
        throw new System.NotImplementedException("issue F");
    }

    public List<rewardInfo> GetGift02Award()
    {
        throw new System.NotImplementedException("issue F");
    }

    public List<rewardInfo> GetGift01AwardForInternal()
    {
        throw new System.NotImplementedException("issue F");
    }
}
