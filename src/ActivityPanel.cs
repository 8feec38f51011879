/*
 * Shows the VIP gift and the two recharge promotions, building the panel on first use. Show always
 * calls Init, then on true runs AfterInit, which caches the VIP level and refreshes every section.
 * Each refresh returns early until Init has run. GetActivity takes the first LocalActivityData
 * entry of a type, or a new ActivityList when none matches; the refreshes read null conditions as
 * no promotion.
 */
using System;
using UnityEngine;

/// <summary>
/// The activities screen: the VIP gift and the weekly single (type 2) and cumulative (type 3) recharge
/// promotions of LocalActivityData, each tier with its rewards and state. Refreshes before Init do nothing;
/// AfterInit fills it all.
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
        if (hasInit)
        {
            return;
        }
        hasInit = true;
        Transform perpath = UIControl.GetInstance().transform.FindChild("Common");
        GameObject go = GameObject.Instantiate(Resources.Load("Prefabs/UI/ActivityPanel/ActivityPanel"), perpath) as GameObject;
        transform = go.transform;
        // Only the close button is wired here; the state labels are display only.
        transform.FindChild("CloseBtn").GetComponent<UIEventListener>().onClick += OnClick;
    }

    public void AfterInit()
    {
        // Cached so RefVipGift shows the level read at the last AfterInit, not the current one.
        viplv = DataManager.GetInstance().GetVIPLevel();
        RefVipGift();
        RefreshActCount();
        GetLocalActivityInfo();
        refreshActivityItems();
        RefOnceRewardFromData();
        RefActGiftFromdata();
    }

    public override void Show(bool b)
    {
        Init();
        base.Show(b);
        if (b)
        {
            AfterInit();
        }
    }

    void OnClick(GameObject obj)
    {
        Show(false);
        // Hides the panel and also takes it off the remote's stack, so the keys return to the
        // panel below.
        UIControl.GetInstance().ClosePanelUITV(transform.gameObject);
    }

    public void RefVipGift()
    {
        if (!hasInit)
        {
            return;
        }
        transform.FindChild("vipgift").GetComponent<UILabel>().text = "VIP" + viplv + "礼包";
    }

    public void RefreshActCount()
    {
        if (!hasInit)
        {
            return;
        }
        // Integer division by 10: 125 shows as 12.
        transform.FindChild("count").GetComponent<UILabel>().text = "已累计充值" + DataManager.GetInstance().catsavedata.account.totalgoldfishact / 10 + "元";
    }

    /// <summary>
    /// The cumulative tiers: claimed, reached by the money recharged this week, or not yet.
    /// </summary>
    public void RefActGiftFromdata()
    {
        if (!hasInit)
        {
            return;
        }
        ActivityList act = GetActivity(3);
        for (int i = 0; act.conditions != null && i < act.conditions.Count; i++)
        {
            // The tier's amount in yuan is scaled by 10 to match totalgoldfishact, the same scale
            // RefreshActCount divides by; a tier of 30 needs 300. actgiftbuy is indexed by tier.
            bool reached = DataManager.GetInstance().catsavedata.account.totalgoldfishact >= act.conditions[i] * 10;
            SetState(3, i, DataManager.GetInstance().catsavedata.account.actgiftbuy[i] == 1, reached);
        }
    }

    /// <summary>
    /// The single tiers: a tier is reached once the shop item of its price was bought this week.
    /// </summary>
    public void RefOnceRewardFromData()
    {
        if (!hasInit)
        {
            return;
        }
        ActivityList act = GetActivity(2);
        for (int i = 0; act.conditions != null && i < act.conditions.Count; i++)
        {
            // The shop id is 1-based, hence id - 1 into myShopList.
            int id = GSDKpay.GetInstance().GetIdInMyShopList(act.conditions[i]);
            // The row's first column minus 2, then minus 1 below, picks the slot of the take
            // arrays: a column of "5" gives index 3 and slot 2.
            int index = int.Parse(GSDKpay.GetInstance().myShopList[id - 1][0]) - 2;
            SetState(2, i, DataManager.GetInstance().catsavedata.account.takesinglegoldfish[index - 1] == 1, DataManager.GetInstance().catsavedata.account.cantakesinglegoldfish[index - 1] == 1);
        }
    }

    void SetState(int type, int i, bool taken, bool reached)
    {
        // Claimed outranks reached, so a claimed tier never shows as claimable again.
        string state = taken ? "已领取" : reached ? "可领取" : "未达成";
        Section(type).FindChild("item" + i + "/state").GetComponent<UILabel>().text = state;
    }

    /// <summary>
    /// One item per tier of each promotion, with its threshold and rewards; no promotion, no items.
    /// </summary>
    public void refreshActivityItems()
    {
        if (!hasInit)
        {
            return;
        }
        for (int type = 2; type <= 3; type++)
        {
            ActivityList act = GetActivity(type);
            // Each section holds four item slots; slots past the tier count are hidden and tiers
            // beyond four are not shown.
            for (int i = 0; i < 4; i++)
            {
                Transform item = Section(type).FindChild("item" + i);
                item.gameObject.SetActive(act.conditions != null && i < act.conditions.Count);
                if (!item.gameObject.activeSelf)
                {
                    continue;
                }
                // The text after the guard reads conditions and rewardList by the same tier index,
                // so both lists need an entry per tier.
                item.FindChild("condition").GetComponent<UILabel>().text = act.name + act.conditions[i] + "元";
                item.FindChild("rewards").GetComponent<UILabel>().text = FirstGiftPanel.RewardText(act.rewardList[i]);
            }
        }
    }

    /// <summary>
    /// The weeks (or month) the promotions run.
    /// </summary>
    public void GetLocalActivityInfo()
    {
        if (!hasInit)
        {
            return;
        }
        for (int type = 2; type <= 3; type++)
        {
            ActivityList act = GetActivity(type);
            string time = string.Empty;
            // Without a promotion the label is set empty, clearing any earlier dates.
            if (act.conditions != null)
            {
                time = DateTime.Parse(act.start_time).ToString("yyyy-MM-dd") + "~" + DateTime.Parse(act.end_time).ToString("yyyy-MM-dd");
            }
            Section(type).FindChild("time").GetComponent<UILabel>().text = time;
        }
    }

    Transform Section(int type)
    {
        // Type 2 maps to "single"; any other type maps to "total".
        return transform.FindChild(type == 2 ? "single" : "total");
    }

    ActivityList GetActivity(int type)
    {
        // Only the first promotion of a type, in the dictionary's enumeration order, is used.
        foreach (ActivityList act in LocalActivityData.GetInstance().ActivityLists.Values)
        {
            if (act.type == type)
            {
                return act;
            }
        }
        return new ActivityList();
    }
}
