/// <summary>
/// The activities screen.
/// </summary>
public class ActivityPanel : PanelBase
{
    private static ActivityPanel _instance = new ActivityPanel();
    public bool hasInit;
    public int viplv;
    public bool hasGetActivityTime;

    public static ActivityPanel GetInstance()
    {
        return _instance;
    }

    public void Init()
    {
        throw new System.NotImplementedException("issue F");
    }

    public void AfterInit()
    {
        throw new System.NotImplementedException("issue F");
    }

    public void RefVipGift()
    {
        throw new System.NotImplementedException("issue F");
    }

    public void RefreshActCount()
    {
        throw new System.NotImplementedException("issue F");
    }

    public void RefActGiftFromdata()
    {
        throw new System.NotImplementedException("issue F");
    }

    public void RefOnceRewardFromData()
    {
        throw new System.NotImplementedException("issue F");
    }

    public void refreshActivityItems()
    {
        throw new System.NotImplementedException("issue F");
    }

    public void GetLocalActivityInfo()
    {
        throw new System.NotImplementedException("issue F");
    }
}
