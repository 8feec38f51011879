using System.Collections.Generic;

/// <summary>
/// The player's account bar.
/// </summary>
public class AccountPanel : PanelBase
{
    private static AccountPanel _instance = new AccountPanel();
    public List<UILabel> hp = new List<UILabel>();

    public static AccountPanel GetInstance()
    {
        return _instance;
    }

    public void RefVipLevel()
    {
        throw new System.NotImplementedException("issue D");
    }

    public void RefYueKa()
    {
        throw new System.NotImplementedException("issue D");
    }

    public void RefHeadIcon()
    {
        throw new System.NotImplementedException("issue D");
    }
}
