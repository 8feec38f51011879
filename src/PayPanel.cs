/// <summary>
/// The shop.
/// </summary>
public class PayPanel : PanelBase
{
    private static PayPanel _instance = new PayPanel();

    public static PayPanel GetInstance()
    {
        return _instance;
    }

    public bool CheckIsFirstCharge(int propid)
    {
        throw new System.NotImplementedException("issue F");
    }

    public void RefYuekeTime()
    {
        throw new System.NotImplementedException("issue F");
    }

    public void RefSuperYueKaTime()
    {
        throw new System.NotImplementedException("issue F");
    }

    public void RefWeekCardTime()
    {
        throw new System.NotImplementedException("issue F");
    }

    public void RefSuperWeekCard()
    {
        throw new System.NotImplementedException("issue F");
    }

    public void RefreshGoldFishLabel()
    {
        throw new System.NotImplementedException("issue F");
    }

    public void RefreshVipInfo()
    {
        throw new System.NotImplementedException("issue F");
    }

    public void RefreshAllItem()
    {
        throw new System.NotImplementedException("issue F");
    }

    public void ChoosePayItem(int propid)
    {
        throw new System.NotImplementedException("issue F");
    }

    public void setPayTestItem(bool b)
    {
        throw new System.NotImplementedException("issue F");
    }
}
