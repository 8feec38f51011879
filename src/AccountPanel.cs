/*
 * Builds the account bar once under the UI root's "Common" node and keeps it current. Init loads
 * the prefab, sets transform, and hooks Update to the frame loop so every label in hp shows the
 * saved stamina each frame. The Ref methods read DataManager and write one child each; they need
 * transform, so they only work after Init. hp is public, so labels on other screens can be added
 * to it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's account bar: stamina, VIP level, the cards bought and the head icon.
/// </summary>
public class AccountPanel : PanelBase
{
    private bool isInit;
    private static AccountPanel _instance = new AccountPanel();
    // Every stamina label of the game; each frame they show the account's stamina.
    public List<UILabel> hp = new List<UILabel>();

    public static AccountPanel GetInstance()
    {
        return _instance;
    }

    public void Init()
    {
        if (isInit)
        {
            return;
        }
        isInit = true;
        // UIControl must already exist with a "Common" child, as HostGame.Boot builds it, or this
        // lookup and the prefab's parent fail.
        Transform perpath = UIControl.GetInstance().transform.FindChild("Common");
        GameObject go = GameObject.Instantiate(Resources.Load("Prefabs/UI/AccountPanel/AccountPanel"), perpath) as GameObject;
        go.transform.localScale = new Vector3(1, 1, 1);
        // Set before any FindChild below, which all resolve against this transform.
        transform = go.transform;
        // The added MonoComponent calls Update every frame, so stamina labels follow the save
        // without explicit refreshes.
        go.AddComponent<MonoComponent>().OnUpdate = Update;
        hp.Add(transform.FindChild("hp/Label").GetComponent<UILabel>());
        // Fills the labels at once instead of waiting for the first frame.
        Update(0);
        RefVipLevel();
        RefYueKa();
        RefHeadIcon();
    }

    private void Update(float deltatime)
    {
        foreach (UILabel label in hp)
        {
            label.text = DataManager.GetInstance().catsavedata.account.hp + string.Empty;
        }
    }

    public void RefVipLevel()
    {
        transform.FindChild("vip/Label").GetComponent<UILabel>().text = "VIP" + DataManager.GetInstance().GetVIPLevel();
    }

    /// <summary>
    /// Names the best card running now, the month cards before the week cards.
    /// </summary>
    public void RefYueKa()
    {
        DateTime now = GetSeverTime.GetInstance().GetTime();
        string card = "未开通";
        // The first card whose end time is at or after now wins; e.g. an expired super month card
        // and a running month card show the month card, even if a week card also runs.
        if (DataManager.GetInstance().GetSuperMonthCatdTime() >= now)
        {
            card = "超级月卡";
        }
        else if (DataManager.GetInstance().GetMouthCardTime() >= now)
        {
            card = "月卡";
        }
        else if (DataManager.GetInstance().GetSuperWeekCardTime() >= now)
        {
            card = "超级周卡";
        }
        else if (DataManager.GetInstance().GetWeekCardTime() >= now)
        {
            card = "周卡";
        }
        transform.FindChild("yueka/Label").GetComponent<UILabel>().text = card;
    }

    public void RefHeadIcon()
    {
        transform.FindChild("headicon").GetComponent<UISprite>().spriteName = DataManager.GetInstance().catsavedata.account.headicon;
    }
}
