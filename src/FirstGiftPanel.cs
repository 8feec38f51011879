/*
 * Shows two gift packs that can be bought and sends their purchases to the payment SDK.
 * GetInstance builds the view from a prefab under UIControl's Common node the first time it is
 * needed, and wires the close button and both gift buttons to OnClick. Show(true) calls Refresh.
 * Refresh fills each gift's reward text from a fixed list, and its price label from the SDK, or
 * with the bought text once the account flag is set. Clicking a gift that has not been bought
 * calls onpay with that gift's prop id. Nothing in this class sets the bought flags itself.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The gift packs: the daily gift (每日礼包, prop 015; 017 on the internal network, 023 on jsdx) and the S cat
/// gift (S猫咪大礼包, prop 016), each with its rewards and whether it was bought.
/// </summary>
public class FirstGiftPanel : PanelBase
{
    /// <summary>
    /// The instance starts with no view; GetInstance runs Init whenever its transform is null.
    /// </summary>
    private static FirstGiftPanel _instance = new FirstGiftPanel();

    public static FirstGiftPanel GetInstance()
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
        GameObject go = GameObject.Instantiate(Resources.Load("Prefabs/UI/FirstGiftPanel/FirstGiftPanel"), perpath) as GameObject;
        transform = go.transform;
        transform.FindChild("CloseBtn").GetComponent<UIEventListener>().onClick += OnClick;
        transform.FindChild("gift01").GetComponent<UIEventListener>().onClick += OnClick;
        transform.FindChild("gift02").GetComponent<UIEventListener>().onClick += OnClick;
    }

    public override void Show(bool b)
    {
        base.Show(b);
        if (b)
        {
            Refresh();
        }
    }

    int Gift01PropID()
    {
        // isJSDX is checked before isOperator, so when both are set the prop is 23; when neither
        // is set it is 15.
        return GSDKpay.isJSDX ? 23 : GSDKpay.isOperator ? 17 : 15;
    }

    void OnClick(GameObject obj)
    {
        // Closing both hides the panel and takes it off UIControl's stack; a click on a gift whose
        // account flag is already true does nothing.
        if (obj.name == "CloseBtn")
        {
            Show(false);
            UIControl.GetInstance().ClosePanelUITV(transform.gameObject);
        }
        else if (obj.name == "gift01" && !DataManager.GetInstance().catsavedata.account.gift01)
        {
            GSDKpay.GetInstance().onpay(Gift01PropID());
        }
        else if (obj.name == "gift02" && !DataManager.GetInstance().catsavedata.account.gift02)
        {
            GSDKpay.GetInstance().onpay(16);
        }
    }

    public void Refresh()
    {
        // The prop id and the reward list are chosen by different flags: on jsdx with isOperator
        // false, the gift uses prop 23 but shows the standard 500-silverfish list.
        RefGift(transform.FindChild("gift01"), Gift01PropID(), GSDKpay.isOperator ? GetGift01AwardForInternal() : GetGift01Award(), DataManager.GetInstance().catsavedata.account.gift01);
        RefGift(transform.FindChild("gift02"), 16, GetGift02Award(), DataManager.GetInstance().catsavedata.account.gift02);
    }

    void RefGift(Transform gift, int propid, List<rewardInfo> rewards, bool bought)
    {
        gift.FindChild("rewards").GetComponent<UILabel>().text = RewardText(rewards);
        // prop is indexed from zero by propid - 1, so gift02 reads prop[15]. Its second column is
        // parsed as an int, and element 2 of GetGsdkPrice's result is shown.
        gift.FindChild("price").GetComponent<UILabel>().text = bought ? "已购买" : GSDKpay.GetInstance().GetGsdkPrice(int.Parse(GSDKpay.GetInstance().prop[propid - 1][1]))[2];
    }

    /// <summary>
    /// A reward list as the panels write it, e.g. "金鱼干x100 罐头x5".
    /// </summary>
    public static string RewardText(List<rewardInfo> rewards)
    {
        string text = string.Empty;
        foreach (rewardInfo reward in rewards)
        {
            // Each reward adds "name x count" and a trailing space, and Trim removes the last
            // space. An empty list gives an empty string.
            text += GameManager.GetRewardTypeName(reward.type, reward.targetid) + "x" + reward.count + " ";
        }
        return text.Trim();
    }

    static rewardInfo Reward(RewardType type, int targetid, int count)
    {
        rewardInfo reward = new rewardInfo();
        reward.type = type;
        reward.targetid = targetid;
        reward.count = count;
        return reward;
    }

    public List<rewardInfo> GetGift01Award()
    {
        return new List<rewardInfo> { Reward(RewardType.SILVERFISH, 0, 500), Reward(RewardType.CAN, 0, 10), Reward(RewardType.EGGTICKET, 0, 1) };
    }

    /// <summary>
    /// Goldfish and the first S cat of the config, with the favor of one level so a cat not owned yet is adopted.
    /// </summary>
    public List<rewardInfo> GetGift02Award()
    {
        List<rewardInfo> list = new List<rewardInfo> { Reward(RewardType.GOLDFISH, 0, 100) };
        // catsinfo is walked in config order and the loop stops at the first S-quality cat. If no
        // cat is S, the gift holds only the 100 goldfish.
        foreach (CatInfo cat in DataManager.GetInstance().catdata.catsinfo)
        {
            if (cat.quality == CatQuality.S)
            {
                list.Add(Reward(RewardType.CAT, cat.id, cat.favor));
                break;
            }
        }
        return list;
    }

    public List<rewardInfo> GetGift01AwardForInternal()
    {
        return new List<rewardInfo> { Reward(RewardType.SILVERFISH, 0, 200), Reward(RewardType.CAN, 0, 5) };
    }
}
