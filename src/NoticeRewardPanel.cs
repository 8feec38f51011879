/*
 * Builds the reward notice once under the UI root's Common node, then fills it on each refresh
 * with the title and one copy of a hidden item template per reward, and gives the OK button the
 * remote's focus. Init returns at once when the view already exists, and refresh calls it first,
 * so refresh can be the only entry point. OnClick hides the panel and takes it off UIControl's
 * remote stack, where refresh had put it.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows the rewards just received: a title and one item (name and count) a reward; OK closes.
/// </summary>
public class NoticeRewardPanel : PanelBase
{
    private static NoticeRewardPanel _instance = new NoticeRewardPanel();

    public static NoticeRewardPanel GetInstance()
    {
        return _instance;
    }

    public void Init()
    {
        if (transform != null)
        {
            return;
        }
        Transform parent = UIControl.GetInstance().transform.FindChild("Common");
        // A clone already under Common is destroyed before a new one is built.
        if (parent.FindChild("NoticeRewardPanel(Clone)"))
        {
            GameObject.Destroy(parent.FindChild("NoticeRewardPanel(Clone)").gameObject);
        }
        GameObject go = Instantiate(Resources.Load("Prefabs/UI/Notice/NoticeRewardPanel") as GameObject, parent) as GameObject;
        transform = go.transform;
        transform.FindChild("OKBtn").GetComponent<UIEventListener>().onClick += OnClick;
    }

    /// <summary>
    /// The items are copies of the hidden "item" node, named item1, item2, ...
    /// </summary>
    public void refresh(List<rewardInfo> rewards, string title)
    {
        Init();
        transform.FindChild("title").GetComponent<UILabel>().text = title;
        Transform grid = transform.FindChild("Grid");
        foreach (Transform old in grid)
        {
            // The template itself stays and every earlier copy goes, so three rewards shown after
            // five leave three items.
            if (old.name != "item")
            {
                GameObject.Destroy(old.gameObject);
            }
        }
        for (int i = 0; i < rewards.Count; i++)
        {
            GameObject item = Instantiate(grid.FindChild("item").gameObject, grid) as GameObject;
            item.name = "item" + (i + 1);
            item.SetActive(true);
            item.transform.FindChild("nameLabel").GetComponent<UILabel>().text = GameManager.GetRewardTypeName(rewards[i].type, rewards[i].targetid);
            item.transform.FindChild("countLabel").GetComponent<UILabel>().text = "X" + rewards[i].count;
        }
        Show(true);
        // The OK button takes the remote's focus as the panel goes on top.
        UIControl.GetInstance().AddPanelUITV(transform.gameObject, transform.FindChild("OKBtn").GetComponent<TVBtn>());
    }

    private void OnClick(GameObject obj)
    {
        Show(false);
        UIControl.GetInstance().ClosePanelUITV(transform.gameObject);
    }
}
