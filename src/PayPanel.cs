using System;
using UnityEngine;

/// <summary>
/// The shop: one item per entry of GSDKpay's shop list; clicking an item pays it through GSDKpay.
/// </summary>
public class PayPanel : PanelBase
{
    private static PayPanel _instance = new PayPanel();

    Transform items;

    /// <summary>
    /// The view is built (hidden) on first use: callers reach its transform before it is shown.
    /// </summary>
    public static PayPanel GetInstance()
    {
        if (_instance.transform == null)
        {
            _instance.Init();
        }
        return _instance;
    }

    void Init()
    {
        Transform perpath = UIControl.GetInstance().transform.FindChild("Common");
        GameObject go = GameObject.Instantiate(Resources.Load("Prefabs/UI/PayPanel/PayPanel"), perpath) as GameObject;
        transform = go.transform;
        items = transform.FindChild("propitems");
        foreach (Transform item in items)
        {
            item.GetComponent<UIEventListener>().onClick += OnClick;
        }
        items.FindChild("testitem/name").GetComponent<UILabel>().text = "支付测试";
        transform.FindChild("CloseBtn").GetComponent<UIEventListener>().onClick += OnClick;
    }

    public override void Show(bool b)
    {
        base.Show(b);
        if (b)
        {
            UIControl.GetInstance().AddPanelUITV(transform.gameObject);
            RefreshGoldFishLabel();
            RefreshVipInfo();
            RefreshAllItem();
        }
    }

    void OnClick(GameObject obj)
    {
        if (obj.name == "CloseBtn")
        {
            Show(false);
            UIControl.GetInstance().ClosePanelUITV(transform.gameObject);
        }
        else if (obj.name == "testitem")
        {
            GSDKpay.GetInstance().onpay(13);
        }
        else
        {
            GSDKpay.GetInstance().onpay(int.Parse(GSDKpay.GetInstance().myShopList[int.Parse(obj.name.Substring(4))][0]));
        }
    }

    /// <summary>
    /// True while the player has not bought this item before: a first charge of a goldfish pack pays double.
    /// </summary>
    public bool CheckIsFirstCharge(int propid)
    {
        return !DataManager.GetInstance().catsavedata.account.firstcharge.Contains(propid);
    }

    public void RefYuekeTime()
    {
        RefCardTime("001", DataManager.GetInstance().GetMouthCardTime());
    }

    public void RefSuperYueKaTime()
    {
        RefCardTime("002", DataManager.GetInstance().GetSuperMonthCatdTime());
    }

    public void RefWeekCardTime()
    {
        RefCardTime("019", DataManager.GetInstance().GetWeekCardTime());
    }

    public void RefSuperWeekCard()
    {
        RefCardTime("020", DataManager.GetInstance().GetSuperWeekCardTime());
    }

    /// <summary>
    /// Writes a card's time left into its item, as VIPRewardPanel counts it; nothing when the card is not sold here.
    /// </summary>
    void RefCardTime(string propid, DateTime end)
    {
        int index = GSDKpay.GetInstance().getInListIndex(propid);
        if (index == 0)
        {
            return;
        }
        UILabel label = items.FindChild("item" + (index - 1) + "/time").GetComponent<UILabel>();
        TimeSpan time = end - GetSeverTime.GetInstance().GetTime();
        if (time.Ticks < 0)
        {
            label.text = "未开通";
        }
        else if (time.Days > 0)
        {
            label.text = "剩余" + time.Days + "天";
        }
        else
        {
            label.text = "剩余" + (int)(time.TotalHours) + "小时";
        }
    }

    public void RefreshGoldFishLabel()
    {
        transform.FindChild("goldfish").GetComponent<UILabel>().text = DataManager.GetInstance().catsavedata.account.goldfish.ToString();
    }

    public void RefreshVipInfo()
    {
        transform.FindChild("vip").GetComponent<UILabel>().text = "VIP" + DataManager.GetInstance().GetVIPLevel();
    }

    /// <summary>
    /// One item per shop entry, price in the SDK's currency; the items past the list are hidden.
    /// </summary>
    public void RefreshAllItem()
    {
        string[][] shop = GSDKpay.GetInstance().myShopList;
        for (int i = 0; i < 8; i++)
        {
            Transform item = items.FindChild("item" + i);
            item.gameObject.SetActive(i < shop.Length);
            if (i >= shop.Length)
            {
                continue;
            }
            int propid = int.Parse(shop[i][0]);
            item.FindChild("name").GetComponent<UILabel>().text = shop[i][2];
            item.FindChild("price").GetComponent<UILabel>().text = GSDKpay.GetInstance().GetGsdkPrice(int.Parse(shop[i][1]))[2];
            item.FindChild("desc").GetComponent<UILabel>().text = shop[i][3];
            item.FindChild("add").GetComponent<UILabel>().text = shop[i][5] == "0" ? "" : "加送" + shop[i][5];
            item.FindChild("first").GetComponent<UILabel>().text = CheckIsFirstCharge(propid) && GSDKpay.GetInstance().IsFirstChargeID(propid) ? "首充双倍" : "";
        }
        RefYuekeTime();
        RefSuperYueKaTime();
        RefWeekCardTime();
        RefSuperWeekCard();
    }

    /// <summary>
    /// Moves the remote's focus onto the item of this prop.
    /// </summary>
    public void ChoosePayItem(int propid)
    {
        items.GetComponent<ControlUITV>().ChangeChooseBtn(GSDKpay.GetInstance().getInListIndex(propid.ToString()));
    }

    /// <summary>
    /// Shows or hides the pay test item (typed codes paytestopen / paytestclose); it pays the cheapest pack like any item.
    /// </summary>
    public void setPayTestItem(bool b)
    {
        items.FindChild("testitem").gameObject.SetActive(b);
    }
}
