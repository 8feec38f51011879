// Tests of the TV UI frame (UIControl's stack and the remote, ControlUITV, notices, effects, setVersion).
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class TvUiTests
{
    /// <summary>
    /// GameObject.Find paths to the notice windows under the UI root's Common node; Find only
    /// returns active objects, so the Assert.Null checks below pass whether a notice was hidden or
    /// destroyed.
    /// </summary>
    const string Notice = "UI Root/Common/NoticePanel(Clone)/";

    // The booted game with the remote on, no cat notice queued and no notice left open by another test.
    static HostGame Host()
    {
        // The first access boots the shared game, with its save in a new temp folder and a local
        // game server; later tests reuse the same host, so the lines below reset the state one
        // test can leave for the next.
        HostGame host = TestGame.Host;
        // One test switches the remote off for a step, so each test switches it back on first.
        UIControl.CanResponseKeyControlUITV = true;
        NoticePanel.GetInstance().noticeList.Clear();
        NoticePanel.GetInstance().Init();
        // Each notice child is hidden and taken off UIControl's panel stack, so a new notice is
        // the top entry that the asserts and remote keys expect.
        foreach (Transform notice in NoticePanel.GetInstance().transform)
        {
            notice.gameObject.SetActive(false);
            UIControl.GetInstance().ClosePanelUITV(notice.gameObject);
        }
        return host;
    }

    [Fact]
    public void NoticeShowsItsTextAndTheRemoteClosesIt()
    {
        HostGame host = Host();
        NoticePanel.GetInstance().Notice01("支付失败~");
        GameObject notice = GameObject.Find(Notice + "Notice01");
        Assert.Equal("支付失败~", host.Label(Notice + "Notice01/Label"));
        // The last entry of panelList is the panel the remote drives; the new notice has to be
        // there for Enter to reach it.
        Assert.Same(notice, UIControl.GetInstance().panelList[UIControl.GetInstance().panelList.Count - 1]);
        // Enter on the notice both hides it and removes it from the stack.
        TestGame.Run("key Enter");
        Assert.False(notice.activeSelf);
        Assert.DoesNotContain(notice, UIControl.GetInstance().panelList);
    }

    [Fact]
    public void Notice04YesRunsItsActionWithItsArgumentAndNoDoesNot()
    {
        HostGame host = Host();
        List<int> got = new List<int>();
        // The yes action gets 25; the no action is null; the cost of 1 is shown as "X1".
        NoticePanel.GetInstance().Notice04(delegate(int id) { got.Add(id); }, 25, null, "是否消耗体力进入游戏", CostType.HP, 1);
        Assert.Equal("是否消耗体力进入游戏", host.Label(Notice + "Notice04/Label"));
        Assert.Equal("X1", host.Label(Notice + "Notice04/cost/Label"));
        // Clicking Yes calls the action once with 25 and closes the notice.
        TestGame.Run("click " + Notice + "Notice04/YesBtn");
        Assert.Equal(new List<int> { 25 }, got);
        Assert.Null(GameObject.Find(Notice + "Notice04"));

        bool no = false;
        NoticePanel.GetInstance().Notice04(delegate(int id) { got.Add(id); }, 19, delegate { no = true; }, "是否购买", CostType.FREE, 0);
        // A FREE cost shows no cost node.
        Assert.Null(GameObject.Find(Notice + "Notice04/cost"));
        // Right moves the focus from Yes to No, and Enter answers No: the yes action is not run
        // again, so got still holds only 25.
        TestGame.Run("key Right", "key Enter");
        Assert.Equal(new List<int> { 25 }, got);
        Assert.True(no);
        Assert.Null(GameObject.Find(Notice + "Notice04"));
    }

    [Fact]
    public void AnswerThatOpensANoticeKeepsIt()
    {
        HostGame host = Host();
        // The yes action opens Notice02 while Notice04 is still being answered; Notice02 must stay
        // open after Notice04 closes.
        NoticePanel.GetInstance().Notice04(delegate { NoticePanel.GetInstance().Notice02("刷新成功"); }, null, "是否重置", CostType.FREE);
        TestGame.Run("key Enter");
        Assert.Equal("刷新成功", host.Label(Notice + "Notice02/Label"));
        TestGame.Run("click " + Notice + "Notice02/OKBtn");
        Assert.Null(GameObject.Find(Notice + "Notice02"));
    }

    [Fact]
    public void QueuedCatNoticesShowOneAfterAnother()
    {
        HostGame host = Host();
        CatInfo cat = new CatInfo { catname = "小白", soundname = "cat01" };
        // Two queued entries: a plain cat notice (Notice03) and then a level-up notice (Notice07)
        // that shows oldlv and newlv.
        NoticePanel.GetInstance().noticeList.Add(new noticecatlist { c = cat });
        NoticePanel.GetInstance().noticeList.Add(new noticecatlist { c = cat, levelup = true, oldlv = 1, newlv = 2 });
        // Adding to noticeList shows nothing by itself; game time has to pass before the first
        // entry is shown.
        TestGame.Run("wait 0.1");
        Assert.Contains("小白", host.Label(Notice + "Notice03/Label"));
        // Only one queued notice is shown at a time.
        Assert.Null(GameObject.Find(Notice + "Notice07"));
        // Showing the cat notice plays the cat's soundname, which becomes the last entry in
        // SoundManager.sounds.
        Assert.Equal("cat01", SoundManager.GetInstance().sounds[SoundManager.GetInstance().sounds.Count - 1]);
        // Closing Notice03 and letting time pass brings up the next entry, where oldlv 1 and newlv
        // 2 read as "1 → 2".
        TestGame.Run("key Enter", "wait 0.1");
        Assert.Null(GameObject.Find(Notice + "Notice03"));
        Assert.Contains("1 → 2", host.Label(Notice + "Notice07/Label"));
        TestGame.Run("key Enter");
        Assert.Null(GameObject.Find(Notice + "Notice07"));
        Assert.Empty(NoticePanel.GetInstance().noticeList);
    }

    [Fact]
    public void RewardPanelListsNamesAndCountsAndOkCloses()
    {
        HostGame host = Host();
        const string Panel = "UI Root/Common/NoticeRewardPanel(Clone)/";
        List<rewardInfo> rewards = new List<rewardInfo>();
        rewards.Add(new rewardInfo { type = RewardType.GOLDFISH, count = 100 });
        rewards.Add(new rewardInfo { type = RewardType.SILVERFISH, count = 500 });
        // refresh is called twice on the same list. The second call, with only SILVERFISH 500
        // left, must replace the title and the items, so item2 from the first call is gone.
        NoticeRewardPanel.GetInstance().refresh(rewards, "扫荡奖励");
        rewards.RemoveAt(0);
        NoticeRewardPanel.GetInstance().refresh(rewards, "每日礼包");
        Assert.Equal("每日礼包", host.Label(Panel + "title"));
        Assert.Equal("银鱼干", host.Label(Panel + "Grid/item1/nameLabel"));
        Assert.Equal("X500", host.Label(Panel + "Grid/item1/countLabel"));
        Assert.Null(GameObject.Find(Panel + "Grid/item2"));
        TestGame.Run("key Enter");
        Assert.Null(GameObject.Find("UI Root/Common/NoticeRewardPanel(Clone)"));
    }

    // A panel of six buttons in two rows of three, the last hidden; each records what it got.
    static TVBtn[] Table(GameObject panel, List<string> got)
    {
        // Btn1 to Btn6 are made in order. Focusing a button logs "choose", and a click through
        // UIEventListener logs "click".
        TVBtn[] btns = new TVBtn[6];
        for (int i = 0; i < 6; i++)
        {
            GameObject go = new GameObject("Btn" + (i + 1));
            go.transform.parent = panel.transform;
            btns[i] = go.AddComponent<TVBtn>();
            btns[i].tvonchoose = delegate(object b) { got.Add("choose " + ((TVBtn)b).name); };
            go.AddComponent<UIEventListener>().onClick = delegate(GameObject g) { got.Add("click " + g.name); };
        }
        // Btn1 also has tvonclick, so Enter on it logs "tvclick" and not "click".
        btns[0].tvonclick = delegate(object b) { got.Add("tvclick " + ((TVBtn)b).name); };
        btns[5].gameObject.SetActive(false);
        return btns;
    }

    [Fact]
    public void RemoteMovesTheFocusAcrossATableAndEnterClicks()
    {
        Host();
        List<string> got = new List<string>();
        GameObject panel = new GameObject("TablePanel");
        ControlUITV control = panel.AddComponent<ControlUITV>();
        TVBtn[] btns = Table(panel, got);
        // Six buttons with three per row: Btn1 to Btn3 on top, Btn4 to Btn6 below. Down from Btn2
        // (index 1) goes to index 4, which is Btn5.
        control.refreshButtonsTable(btns, 6, 3);
        // Passing btns[0] focuses Btn1 when the panel is added; that is the first "choose Btn1" in
        // the expected list.
        UIControl.GetInstance().AddPanelUITV(panel, btns[0]);
        TestGame.Run("key Right", "key Down", "key Enter", "key Up", "key Left", "key Enter");
        Assert.Equal(new List<string> { "choose Btn1", "choose Btn2", "choose Btn5", "click Btn5", "choose Btn2", "choose Btn1", "tvclick Btn1" }, got);
        // The panel leaves the stack before it is destroyed, so no later test has a destroyed
        // panel on top.
        UIControl.GetInstance().ClosePanelUITV(panel);
        Object.Destroy(panel);
    }

    [Fact]
    public void FocusWrapsSkipsHiddenButtonsAndWaitsWhenBlocked()
    {
        Host();
        List<string> got = new List<string>();
        GameObject panel = new GameObject("ListPanel");
        GameObject list = new GameObject("List");
        list.transform.parent = panel.transform;
        TVBtn[] btns = Table(list, got);
        // ControlUITV sits on a child of the panel, and no table is set for it.
        list.AddComponent<ControlUITV>();
        // With Btn5's canEndToEnd off, the focus cannot wrap from Btn5 down to Btn1, so the second
        // Down logs nothing.
        btns[4].canEndToEnd = false;
        UIControl.GetInstance().AddPanelUITV(panel);
        // No table: the buttons under it in view order, one column; the first key only focuses the first one.
        TestGame.Run("key Down", "key Up", "key Down");
        // While this flag is off, Up is ignored; the next Up moves from Btn5 to Btn4.
        UIControl.CanResponseKeyControlUITV = false;
        TestGame.Run("key Up");
        UIControl.CanResponseKeyControlUITV = true;
        TestGame.Run("key Up");
        Assert.Equal(new List<string> { "choose Btn1", "choose Btn5", "choose Btn4" }, got);
        UIControl.GetInstance().ClosePanelUITV(panel);
        Object.Destroy(panel);
    }

    [Fact]
    public void EffectsShowAndDespawnAfterTheirTime()
    {
        Host();
        GameObject parent = new GameObject("FeedPanelStandIn");
        UIControl.GetInstance().InitAddFavor(parent.transform, new Vector3(10, 20), "好感度+3");
        UIControl.GetInstance().InitHerat(parent.transform, Vector3.zero, new Vector3(100, 50));
        Assert.Equal("好感度+3", TestGame.Host.Label("FeedPanelStandIn/AddFavor(Clone)/Label"));
        // By 0.5 s the heart has moved from zero toward (100, 50), past x = 30.
        TestGame.Run("wait 0.5");
        Assert.True(GameObject.Find("FeedPanelStandIn/Heart(Clone)").transform.position.x > 30);
        // At 1.1 s the heart is gone but the favor text is still shown; by 2.1 s the text is gone
        // too.
        TestGame.Run("wait 0.6");
        Assert.Null(GameObject.Find("FeedPanelStandIn/Heart(Clone)"));
        Assert.NotNull(GameObject.Find("FeedPanelStandIn/AddFavor(Clone)"));
        TestGame.Run("wait 1");
        Assert.Null(GameObject.Find("FeedPanelStandIn/AddFavor(Clone)"));
        Object.Destroy(parent);
    }

    [Fact]
    public void WaitDespawnFromTheHostDespawnsAfterItsTime()
    {
        Host();
        // The host command adds a WaitDespawn object with time set to 1; it is still there at 0.5
        // s and gone at 1 s.
        TestGame.Run("add WaitDespawn time=1", "wait 0.5");
        Assert.NotNull(GameObject.Find("WaitDespawn"));
        TestGame.Run("wait 0.5");
        Assert.Null(GameObject.Find("WaitDespawn"));
    }

    [Fact]
    public void SetVersionShowsChannelAndPackageVersion()
    {
        HostGame host = Host();
        TestGame.Run("add UILabel setVersion");
        // The label is the channel text followed by the package version 1.0.0.
        Assert.Equal("TV版本1.0.0", host.Label("UILabel"));
    }
}
