/*
 * Shows one chapter's three star chests inside MatchPanel and lets the player claim them.
 * Show(true) builds the view from its prefab on first use, and that Init must have run before
 * Refresh, which fills the labels and item slots from DataManager's star count, claimed flags and
 * per-threshold rewards. Refresh stores the chapter in biglv. A take-button click reaches Take
 * through OnClick, which matches the button's parent by name. Take claims for biglv, then redraws
 * this panel and MatchPanel's chapter buttons.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The rewards for the stars of a chapter: three chests, at 10, 20 and 30 of its 40 stars.
/// </summary>
public class xingxingRewardPanel : PanelBase
{
    private static xingxingRewardPanel _instance = new xingxingRewardPanel();
    /// <summary>
    /// Entry i is chest i's threshold and the key GetLevelReward is asked with; its three entries
    /// match nodes Reward01 to Reward03 and the three-slot arrays below.
    /// </summary>
    public static int[] needNum = new int[] { 10, 20, 30 };
    /// <summary>
    /// Chapter last passed to Refresh; Take claims for it, so a click applies to the chapter on
    /// screen.
    /// </summary>
    int biglv = 1;
    UILabel starcountLabel;
    List<itemRewardPanel>[] itemLists = new List<itemRewardPanel>[3];
    UILabel[] takeLabels = new UILabel[3];

    public static xingxingRewardPanel GetInstance()
    {
        return _instance;
    }

    public void Init()
    {
        Transform parent = MatchPanel.GetInstance().transform;
        GameObject panelobj = Instantiate(Resources.Load("Prefabs/UI/MatchPanel/xingxingRewardPanel") as GameObject, parent) as GameObject;
        panelobj.transform.localPosition = new Vector3(0, 0, -1500);
        // Assigning transform here lets Show detect, by transform == null, that Init has not run
        // yet.
        transform = panelobj.transform;
        // One handler serves the close button and all three take buttons; OnClick tells them apart
        // by name.
        transform.FindChild("CloseBtn").GetComponent<UIEventListener>().onClick += OnClick;
        starcountLabel = transform.FindChild("starcount").GetComponent<UILabel>();
        for (int i = 0; i < 3; i++)
        {
            Transform reward = transform.FindChild("Reward0" + (i + 1));
            reward.FindChild("need").GetComponent<UILabel>().text = needNum[i] + "星";
            reward.FindChild("TakeBtn").GetComponent<UIEventListener>().onClick += OnClick;
            takeLabels[i] = reward.FindChild("TakeBtn/Label").GetComponent<UILabel>();
            itemLists[i] = new List<itemRewardPanel>();
            for (int j = 1; j <= 3; j++)
            {
                itemRewardPanel item = new itemRewardPanel();
                item.Init(reward.FindChild("Items/item0" + j));
                itemLists[i].Add(item);
            }
        }
    }

    public override void Show(bool b)
    {
        if (b && transform == null)
        {
            Init();
        }
        base.Show(b);
    }

    /// <summary>
    /// Shows chapter biglv's stars and, for each chest, its rewards and whether it is claimed,
    /// can be claimed or still wants stars.
    /// </summary>
    public void Refresh(int biglv)
    {
        this.biglv = biglv;
        int stars = DataManager.GetInstance().GetLevelStars(biglv);
        // Entry i nonzero means chest i is claimed; the list needs at least three entries or the
        // check below throws.
        List<int> taken = DataManager.GetInstance().GetLevelRewardBigLv(biglv);
        starcountLabel.text = stars + "/40";
        for (int i = 0; i < 3; i++)
        {
            List<rewardInfo> rewards = DataManager.GetInstance().GetLevelReward(biglv, needNum[i]);
            for (int j = 0; j < itemLists[i].Count; j++)
            {
                // A chest with two rewards fills slots 0 and 1 and hides slot 2; rewards past the
                // third slot are not shown.
                if (j < rewards.Count)
                {
                    itemLists[i][j].Refresh(GameManager.GetRewardTypeSprite(rewards[j].type, rewards[j].targetid), GameManager.GetRewardTypeName(rewards[j].type, rewards[j].targetid), rewards[j].count, rewards[j].type == RewardType.CAT);
                }
                else
                {
                    itemLists[i][j].Show(false);
                }
            }
            // Claimed is tested first, so it outranks a met threshold; with 25 stars and nothing
            // claimed, the 10 and 20 chests read claimable and the 30 chest unreached.
            if (taken[i] != 0)
            {
                takeLabels[i].text = "已领取";
            }
            else if (stars >= needNum[i])
            {
                takeLabels[i].text = "领取";
            }
            else
            {
                takeLabels[i].text = "未达成";
            }
        }
    }

    void Take(int index)
    {
        // Both checks read fresh data, not the label, so a repeated click after a claim is
        // refused.
        if (DataManager.GetInstance().GetLevelRewardBigLv(biglv)[index] != 0)
        {
            NoticePanel.GetInstance().Notice01("已经领取过了");
            return;
        }
        if (DataManager.GetInstance().GetLevelStars(biglv) < needNum[index])
        {
            NoticePanel.GetInstance().Notice01("本章星星达到" + needNum[index] + "颗后可领取");
            return;
        }
        List<rewardInfo> rewards = DataManager.GetInstance().GetLevelReward(biglv, needNum[index]);
        DataManager.GetInstance().SetLevelRewardBigLv(biglv, index);
        foreach (rewardInfo info in rewards)
        {
            DataManager.GetInstance().GetReward(info.type, info.targetid, info.count);
        }
        NoticeRewardPanel.GetInstance().refresh(rewards, "星级奖励");
        Refresh(biglv);
        MatchPanel.GetInstance().refreshBigLvBtn();
    }

    void OnClick(GameObject obj)
    {
        if (obj.name == "CloseBtn")
        {
            Show(false);
            UIControl.GetInstance().ClosePanelUITV(transform.gameObject);
            return;
        }
        for (int i = 0; i < 3; i++)
        {
            // A take button's parent is its chest node, so Reward02 gives Take(1); other clicks
            // match no index.
            if (obj.transform.parent.name == "Reward0" + (i + 1))
            {
                Take(i);
            }
        }
    }
}
