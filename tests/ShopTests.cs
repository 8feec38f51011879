// Tests of the shop, the month and week cards, the VIP card reward and the weekly recharge promotions, driven
// through GSDKpay and the panels as the game joins them. Only these tests make the payment stand-in answer paid.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using GSDKUnityLib;
using GSDKUnityLib.Pay;
using UnityEngine;
using Xunit;

public class ShopTests
{
    const string Shop = "UI Root/Common/PayPanel(Clone)/";
    const string Notice = "UI Root/Common/NoticePanel(Clone)/";
    const string Vip = "UI Root/Common/VIPRewardPanel(Clone)/";

    static DataManager Data
    {
        get { return DataManager.GetInstance(); }
    }

    static Account Account
    {
        get { return Data.catsavedata.account; }
    }

    static string Label(string path)
    {
        return TestGame.Host.Label(path);
    }

    /// <summary>
    /// The game started on another channel: GSDKpay.Init as GameManager's start runs it.
    /// </summary>
    static void Channel(string name, bool internalNetwork)
    {
        // The channel name and the internal-network flag are set first, so the Init that follows
        // starts from this channel.
        GSDK.Instance.GSDKChannelName = name;
        GameManager.IsInternalNetworkPlatform = internalNetwork;
        GSDKpay.GetInstance().Init();
    }

    /// <summary>
    /// Back to the plain channel, with the two week cards that jsdx rewrites.
    /// </summary>
    static void RestoreChannel(string[] week, string[] superWeek)
    {
        // The two week card entries saved before the test are put back, and both flags are
        // cleared, before the plain channel's Init runs.
        GSDKpay.GetInstance().prop[18] = week;
        GSDKpay.GetInstance().prop[19] = superWeek;
        GSDKpay.isOperator = false;
        GSDKpay.isJSDX = false;
        Channel("TV", false);
    }

    static void Pay(int propid)
    {
        // Queues a successful answer for the next payment and buys the item directly, without
        // going through the shop panel.
        GSDK.Instance.AnswerNextPay(EPayResultStatus.Success);
        GSDKpay.GetInstance().onpay(propid);
    }

    [Fact]
    public void ShopListFollowsTheChannelWithPricesInTheSdkCurrency()
    {
        TestGame.FreshSave();
        // The two week card entries are saved first so the finally block can put back what the
        // jsdx channel rewrites.
        string[] week = GSDKpay.GetInstance().prop[18], superWeek = GSDKpay.GetInstance().prop[19];
        try
        {
            // With the exchange name Coins and a rate of 10, the first item is the month card
            // priced 250Coins, and the goldfish pack at item2 is marked for a double first charge.
            GSDK.Instance.ExchangeName = "Coins";
            GSDK.Instance.ExchangeRate = 10;
            TestGame.Run("open PayPanel");
            Assert.Equal("月卡", Label(Shop + "propitems/item0/name"));
            Assert.Equal("250Coins", Label(Shop + "propitems/item0/price"));
            Assert.Equal("首充双倍", Label(Shop + "propitems/item2/first"));
            Assert.Equal("金鱼干x3280", Label(Shop + "propitems/item7/name"));

            GSDK.Instance.ExchangeName = "Currency";
            // On an internal network the list starts with the week card, is priced in 元RMB at rate
            // 1, and ends at item5.
            Channel("TV", true);
            TestGame.Run("open PayPanel");
            Assert.Equal("周卡", Label(Shop + "propitems/item0/name"));
            Assert.Equal("8元RMB", Label(Shop + "propitems/item0/price"));
            Assert.Equal("金鱼干x200", Label(Shop + "propitems/item5/name"));
            Assert.Null(GameObject.Find(Shop + "propitems/item6"));

            // The jsdxTV channel turns the internal-network flag on by itself and lists one item
            // fewer, ending at item4.
            Channel("jsdxTV", false);
            TestGame.Run("open PayPanel");
            Assert.True(GameManager.IsInternalNetworkPlatform);
            Assert.Equal("5元RMB", Label(Shop + "propitems/item0/price"));
            Assert.Equal("金鱼干x100", Label(Shop + "propitems/item4/name"));
            Assert.Null(GameObject.Find(Shop + "propitems/item5"));
            TestGame.Run("click " + Shop + "CloseBtn");
        }
        finally
        {
            GSDK.Instance.ExchangeName = "Currency";
            GSDK.Instance.ExchangeRate = 1;
            RestoreChannel(week, superWeek);
        }
    }

    [Fact]
    public void ProgramOnTheJsdxChannelSettingListsWeekCardsAndAPurchaseAttemptBuildsThePromotions()
    {
        TestGame.Host.ToString();
        // The child program's save lives under persistent, so deleting it first means the rows
        // counted below come from this run only.
        string persistent = Path.Combine(AppContext.BaseDirectory, "persistent");
        if (Directory.Exists(persistent))
        {
            Directory.Delete(persistent, true);
        }
        // Host.dll runs as its own process with GSDK_CHANNEL set, so the channel applies from its
        // start rather than through Channel.
        ProcessStartInfo start = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "Host.dll") + "\"");
        start.Environment["GSDK_CHANNEL"] = "jsdxTV";
        start.RedirectStandardInput = true;
        start.RedirectStandardOutput = true;
        using (Process program = Process.Start(start))
        {
            // Commands go in on standard input, ending with screen, which prints the labels;
            // closing the input marks its end.
            program.StandardInput.Write("open PayPanel\nclick " + Shop + "propitems/item2\nopen ActivityPanel\nscreen\n");
            program.StandardInput.Close();
            // All output is read before WaitForExit so a full output pipe cannot block the child.
            string shown = program.StandardOutput.ReadToEnd();
            program.WaitForExit();
            Assert.Contains(Shop + "propitems/item0/name: 周卡\n", shown);
            Assert.Contains(Shop + "propitems/item1/name: 尊贵周卡\n", shown);
            Assert.Contains(Notice + "Notice01/Label: 支付失败~", shown);
            Assert.Contains("ActivityPanel(Clone)/single/item0/condition: 单笔充值10元", shown);
            Assert.Contains("ActivityPanel(Clone)/total/item3/condition: 累计充值200元", shown);
        }
        // The child's save database is opened after the child has exited, and the LocalActivity
        // rows are counted.
        SQLiteDB save = new SQLiteDB();
        save.Open(Path.Combine(persistent, "catSaveData.db"));
        SQLiteQuery rows = new SQLiteQuery(save, "SELECT * FROM LocalActivity");
        int count = 0;
        while (rows.Step())
        {
            count++;
        }
        rows.Release();
        save.Close();
        // One row a tier: the single promotion's one and the cumulative one's four.
        Assert.Equal(5, count);
    }

    [Fact]
    public void PurchaseInTheProgramIsUnpaidAndACancelShowsItsNotice()
    {
        TestGame.FreshSave();
        // Without a queued answer the payment fails: goldfish stay at the fresh save's 100,
        // nothing counts as spent and no first charge is recorded.
        TestGame.Run("open PayPanel", "click " + Shop + "propitems/item2");
        Assert.Equal("支付失败~", Label(Notice + "Notice01/Label"));
        Assert.Equal(100, Account.goldfish);
        Assert.Equal(0, Account.totalmoney);
        Assert.Empty(Account.firstcharge);
        GSDK.Instance.AnswerNextPay(EPayResultStatus.Cancel);
        TestGame.Run("click " + Shop + "propitems/item2");
        Assert.Equal("支付取消~", Label(Notice + "Notice01/Label"));
        Assert.Equal(100, Account.goldfish);
        TestGame.Run("click " + Shop + "CloseBtn");
    }

    [Fact]
    public void PaidGoldfishPackIsDoubledOnItsFirstChargeAndRaisesTheVipLevel()
    {
        TestGame.FreshSave();
        TestGame.Run("open PayPanel");
        GSDK.Instance.AnswerNextPay(EPayResultStatus.Success);
        TestGame.Run("click " + Shop + "propitems/item2");
        // The pack's first charge pays double, 120 now against 60 the second time, so goldfish go
        // to 220 and then 280; the 6 spent is enough for VIP 1, and the first-charge tag goes
        // blank.
        Assert.Equal(100 + 120, Account.goldfish);
        Assert.Equal(6, Account.totalmoney);
        Assert.Equal(1, Data.GetVIPLevel());
        Assert.Equal("购买成功", Label(Notice + "Notice02/Label"));
        Assert.Equal("220", Label(Shop + "goldfish"));
        Assert.Equal("VIP1", Label(Shop + "vip"));
        Assert.Equal("", Label(Shop + "propitems/item2/first"));
        Assert.True(JiangliPanel.GetInstance().transform.FindChild("activity/redpoint").gameObject.activeSelf);
        // The second time it is not a first charge.
        GSDK.Instance.AnswerNextPay(EPayResultStatus.Success);
        TestGame.Run("click " + Shop + "propitems/item2");
        Assert.Equal(220 + 60, Account.goldfish);
        TestGame.Run("click " + Shop + "CloseBtn");
    }

    [Fact]
    public void PaidCardsSetTheirEndTimesAndDailyClaims()
    {
        TestGame.FreshSave();
        DateTime now = DateTime.Now;
        // The two week cards set 7 claims each, and the month cards bought after them set the
        // counts to 30, replacing the 7 rather than adding to it.
        Pay(19);
        Pay(20);
        Assert.Equal(7, Account.monthcount);
        Assert.Equal(7, Account.supermonthcount);
        Pay(1);
        Pay(2);
        // Goldfish are the fresh save's 100 plus the grants of the four cards.
        Assert.Equal(100 + 50 + 100 + 150 + 300, Account.goldfish);
        Assert.Equal(30, Account.monthcount);
        Assert.Equal(30, Account.supermonthcount);
        // Each end time lies 7 or 30 days ahead, within 0.01 of a day of the time read before
        // paying.
        Assert.InRange((Data.GetWeekCardTime() - now).TotalDays, 7, 7.01);
        Assert.InRange((Data.GetSuperWeekCardTime() - now).TotalDays, 7, 7.01);
        Assert.InRange((Data.GetMouthCardTime() - now).TotalDays, 30, 30.01);
        Assert.InRange((Data.GetSuperMonthCatdTime() - now).TotalDays, 30, 30.01);
        TestGame.Run("open PayPanel");
        Assert.Equal("剩余29天", Label(Shop + "propitems/item0/time"));
        TestGame.Run("click " + Shop + "CloseBtn");
    }

    [Fact]
    public void PaidGiftPacksPayTheirGiftLists()
    {
        TestGame.FreshSave();
        const string Gift = "UI Root/Common/FirstGiftPanel(Clone)/";
        TestGame.Run("open FirstGiftPanel");
        Assert.Equal("5元RMB", Label(Gift + "gift01/price"));
        GSDK.Instance.AnswerNextPay(EPayResultStatus.Success);
        // The first gift pays 1000 silverfish and 10 cans, marks gift01 as bought along with its
        // price label, and shows the daily gift reward.
        TestGame.Run("click " + Gift + "gift01");
        Assert.Equal(1000, Account.silverfish);
        Assert.Equal(10, Account.can);
        Assert.True(Account.gift01);
        Assert.Equal("已购买", Label(Gift + "gift01/price"));
        Assert.Equal("每日礼包", Label("UI Root/Common/NoticeRewardPanel(Clone)/title"));
        // A bought gift is not sold again: the paid answer is left for the next purchase, the S cat gift.
        GSDK.Instance.AnswerNextPay(EPayResultStatus.Success);
        TestGame.Run("click " + Gift + "gift01");
        Assert.Equal(1000, Account.silverfish);
        // The gift02 purchase uses the answer left over, bringing goldfish to 200 and adopting cat
        // 28 at level 1.
        TestGame.Run("click " + Gift + "gift02");
        Assert.Equal(200, Account.goldfish);
        Assert.Equal(1, Data.GetCatSave(28).lv);
        Assert.True(Account.gift02);
        TestGame.Run("click " + Gift + "CloseBtn");
        // The adoption notice the gift queued is not left to the next test.
        NoticePanel.GetInstance().noticeList.Clear();
    }

    [Fact]
    public void CheckOrderFromTheSdkIsRecordedForLater()
    {
        TestGame.FreshSave();
        // An unpaid purchase of prop 3 is followed by the SDK's check order, which the reload
        // shows stored in the save with the prop id padded to three digits.
        GSDKpay.GetInstance().onpay(3);
        GSDK.Instance.ReturnCheckOrder("order-1");
        Data.LoadSaveData();
        Assert.Contains(Data.catsavedata.paystrList, p => p.orderid == "order-1" && p.propid == "003");
    }

    /// <summary>
    /// The next start of the game: on the day's first start GameManager's start opens the card reward on a new view.
    /// </summary>
    static void StartAgain()
    {
        // The old reward view is destroyed and hasInit cleared so the panel builds a new view when
        // GameManager's start opens it.
        if (VIPRewardPanel.GetInstance().transform != null)
        {
            GameObject.Destroy(VIPRewardPanel.GetInstance().transform.gameObject);
        }
        VIPRewardPanel.GetInstance().hasInit = false;
        TestGame.Run("add GameManager");
    }

    [Fact]
    public void VipCardRewardPaysARunningCardOnTheDaysFirstStartOnlyAndNothingWithoutClaims()
    {
        TestGame.FreshSave();
        // Prop 1 starts the month card with 30 claims, so the first start shows 29 days left and
        // the super card as not opened.
        Pay(1);
        StartAgain();
        Assert.Equal("剩余29天", Label(Vip + "normal/lasttime"));
        Assert.Equal("未开通", Label(Vip + "super/lasttime"));
        // Claiming pays 50 goldfish on top of 100 + 150, uses one claim (30 to 29), and closes the
        // panel.
        TestGame.Run("click " + Vip + "OkBtn");
        Assert.Equal(100 + 150 + 50, Account.goldfish);
        Assert.Equal(29, Account.monthcount);
        Assert.Equal("月卡特权", Label("UI Root/Common/NoticeRewardPanel(Clone)/title"));
        Assert.Null(GameObject.Find(Vip + "OkBtn"));
        // Its claims used up, the card shows as not opened and pays nothing.
        Data.SetmonthCount(0);
        VIPRewardPanel.GetInstance().Show(true);
        Assert.Equal("未开通", Label(Vip + "normal/lasttime"));
        TestGame.Run("click " + Vip + "OkBtn");
        Assert.Equal(300, Account.goldfish);
        // A second start on the same day does not open it.
        StartAgain();
        Assert.Null(GameObject.Find(Vip + "OkBtn"));
    }

    [Fact]
    public void WeeklyPromotionsAreMadeSavedLoadedAndRenewed()
    {
        TestGame.FreshSave();
        // hasGetData is private and static, so it is reached through reflection; clearing it
        // together with the list makes the next purchase attempt build the promotions again.
        FieldInfo hasGetData = typeof(LocalActivityData).GetField("hasGetData", BindingFlags.NonPublic | BindingFlags.Static);
        LocalActivityData promotions = LocalActivityData.GetInstance();
        const string Act = "UI Root/Common/ActivityPanel(Clone)/";
        try
        {
            Channel("TV", true);
            promotions.ActivityLists.Clear();
            hasGetData.SetValue(null, false);
            // An unpaid purchase attempt on this channel is enough to build and save the two
            // promotions, with the single one asking for 6元.
            TestGame.Run("open PayPanel", "click " + Shop + "propitems/item2", "click " + Shop + "CloseBtn");
            Dictionary<int, ActivityList> saved = new Dictionary<int, ActivityList>();
            Assert.True(Data.TryLoadLocalActivityTable(saved));
            Assert.Equal(2, saved.Count);
            TestGame.Run("open ActivityPanel");
            Assert.Equal("单笔充值6元", Label(Act + "single/item0/condition"));
            Assert.Equal("累计充值200元", Label(Act + "total/item3/condition"));

            // The next start: the single promotion saved last week has ended; claims of both were made.
            ActivityList single = saved[0].type == 2 ? saved[0] : saved[1];
            single.start_time = DateTime.Now.Date.AddDays(-14).ToString();
            single.end_time = DateTime.Now.Date.AddDays(-7).ToString();
            Data.DeleteLocalActivityTable(2);
            Data.InsertLocalActivityTable(single);
            // Claims are recorded on both promotions: tier 1 of the single one and 200 of the
            // cumulative one.
            Data.BuyCanTakeSingleGoldFish(1);
            Data.SetTotalGoldFishAct(200);
            promotions.ActivityLists.Clear();
            hasGetData.SetValue(null, false);
            // The next purchase attempt renews only the ended single promotion, clearing its claim
            // and leaving its tiers unmet, while the cumulative one keeps 200 and can be claimed.
            GSDKpay.GetInstance().onpay(3);
            Assert.Equal(200, Account.totalgoldfishact);
            Assert.DoesNotContain(1, Account.cantakesinglegoldfish);
            TestGame.Run("open ActivityPanel");
            Assert.Equal("未达成", Label(Act + "single/item0/state"));
            Assert.Equal("可领取", Label(Act + "total/item0/state"));
            // The renewed single promotion's time starts on this week's Monday, and the table
            // still holds two rows because the old one was replaced.
            Assert.StartsWith(promotions.GetWeekFirstDayMon(DateTime.Now).ToString("yyyy-MM-dd"), Label(Act + "single/time"));
            Data.TryLoadLocalActivityTable(saved);
            Assert.Equal(2, saved.Count);
            TestGame.Run("click " + Act + "CloseBtn");
        }
        finally
        {
            // Static channel state is put back and the promotions cleared so that later tests
            // start on the plain channel.
            GameManager.IsInternalNetworkPlatform = false;
            GSDKpay.isOperator = false;
            Channel("TV", false);
            promotions.ActivityLists.Clear();
            hasGetData.SetValue(null, false);
        }
    }
}
