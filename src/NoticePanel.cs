using System;
using System.Collections.Generic;

/// <summary>
/// The message boxes.
/// </summary>
public class NoticePanel : PanelBase
{
    private static NoticePanel _instance = new NoticePanel();
    public List<noticecatlist> noticeList = new List<noticecatlist>();

    public static NoticePanel GetInstance()
    {
        return _instance;
    }

    public void Notice01(string msg)
    {
        throw new System.NotImplementedException("issue C");
    }

    public void Notice02(string msg)
    {
        throw new System.NotImplementedException("issue C");
    }

    public void Notice03(CatInfo cat, bool b = false)
    {
        throw new System.NotImplementedException("issue C");
    }

    public void Notice04(Action yes, Action no, string msg, CostType type, int cost = 0)
    {
        throw new System.NotImplementedException("issue C");
    }

    public void Notice04(Action<int> yes, int arg, Action no, string msg, CostType type, int cost)
    {
        throw new System.NotImplementedException("issue C");
    }

    public void Notice07(CatInfo cat, bool b, int oldlv, int newlv)
    {
        throw new System.NotImplementedException("issue C");
    }
}
