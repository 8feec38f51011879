// Tests of the settings panel (sound, music, head icon, codes), the calls to the game server stand-in, the server
// time and the proxy routine, driven through the host's commands.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

public class SettingsAndServerTests
{
    const string Panel = "UI Root/Common/SettingPanel(Clone)/";
    const string Grid = Panel + "ChooseCat(Clone)/Scroll View/UIGrid/";

    static DataManager Data
    {
        get { return DataManager.GetInstance(); }
    }

    /// <summary>
    /// True when any line the host prints for the screen ends with ': ' and this text, so a notice
    /// is found by its text wherever it appears.
    /// </summary>
    static bool Shown(string text)
    {
        return TestGame.Host.Screen().Exists(line => line.EndsWith(": " + text));
    }

    /// <summary>
    /// Runs frames until the server's answer has been applied (answers come in real time).
    /// </summary>
    static void Until(Func<bool> done)
    {
        // The deadline is ten seconds of real time; each pass sleeps 20 ms so the answer can
        // arrive, then advances the game by 0.05 s so its callbacks run, and the final assert
        // fails the test if the condition never held.
        DateTime end = DateTime.Now.AddSeconds(10);
        while (!done() && DateTime.Now < end)
        {
            Thread.Sleep(20);
            TestGame.Run("wait 0.05");
        }
        Assert.True(done());
    }

    static void Redeem(string code)
    {
        // Types the code into the Jihuoma input, then clicks the button next to it.
        TestGame.Run("type " + Panel + "move/Jihuoma " + code, "click " + Panel + "move/Btn");
    }

    [Fact]
    public void SoundAndMusicSwitchOffAndOnSavedAndShown()
    {
        TestGame.FreshSave();
        TestGame.Run("open SettingPanel");
        foreach (string btn in new string[] { "SoundBtn", "MusicBtn" })
        {
            // The cast gives the conditional a delegate type; the delegate reads the saved switch,
            // which is 0 for off and 1 for on.
            Func<int> on = btn == "SoundBtn" ? (Func<int>)Data.GetSoundOn : Data.GetMusicOn;
            TestGame.Run("click " + Panel + "move/" + btn);
            Assert.Equal("已关闭", TestGame.Host.Label(Panel + "move/" + btn + "/Label"));
            // The music switch stops the background music, the sound switch the game's sounds.
            Assert.Equal(btn == "SoundBtn", SoundManager.GetInstance().isPlayingBackgroundMusic);
            Assert.Equal(btn == "MusicBtn", SoundManager.openGameSound);
            // Reloading before each read checks the stored value, not the one held in memory.
            Data.LoadSaveData();
            Assert.Equal(0, on());
            TestGame.Run("click " + Panel + "move/" + btn);
            Assert.Equal("已开启", TestGame.Host.Label(Panel + "move/" + btn + "/Label"));
            Data.LoadSaveData();
            Assert.Equal(1, on());
        }
    }

    [Fact]
    public void HeadIconListMarksAdoptedGreysSeenAndSavesTheChoice()
    {
        TestGame.FreshSave();
        TestGame.Run("open SettingPanel", "click " + Panel + "move/ChangeBtn");
        // The save's cats in order 18, 19, 25, 28, 32: 18 adopted and the head icon, 19 seen, 25 never seen.
        UISprite adopted = TestGame.Host.Node(Grid + "Cat01").GetComponent<UISprite>();
        Assert.Equal(Data.GetCat(18).image, adopted.spriteName);
        Assert.Equal(Color.white, adopted.color);
        Assert.NotNull(GameObject.Find(Grid + "Cat01/duihao"));
        UISprite seen = TestGame.Host.Node(Grid + "Cat02").GetComponent<UISprite>();
        Assert.Equal(Data.GetCat(19).image, seen.spriteName);
        Assert.Equal(Color.grey, seen.color);
        Assert.Equal("jingqingqidai", TestGame.Host.Node(Grid + "Cat03").GetComponent<UISprite>().spriteName);

        // A cat that was seen but not adopted is refused with a notice, and the head icon stays
        // cat 18's.
        TestGame.Run("click " + Grid + "Cat02");
        Assert.True(Shown("尚未领养"));
        Assert.Equal(Data.GetCat(18).image, Data.catsavedata.account.headicon);

        // NEWCAT of stubs/GameServer/codes.txt brings cat 25.
        TestGame.Run("click " + Panel + "ChooseCat(Clone)/CloseBtn2");
        Redeem("NEWCAT");
        // The code's reward comes from the server, so the test waits until cat 25 is adopted
        // before it opens the list again, where cat 25 is the third icon.
        Until(() => Data.GetCatSave(25).lv > 0);
        TestGame.Run("click " + Panel + "move/ChangeBtn", "click " + Grid + "Cat03");
        // Choosing cat 25 moves the tick from the first icon to the third, changes the panel's
        // head icon, and is saved.
        Assert.Null(GameObject.Find(Grid + "Cat01/duihao"));
        Assert.NotNull(GameObject.Find(Grid + "Cat03/duihao"));
        Assert.Equal(Data.GetCat(25).image, TestGame.Host.Node(Panel + "move/headicon").GetComponent<UISprite>().spriteName);
        Data.LoadSaveData();
        Assert.Equal(Data.GetCat(25).image, Data.catsavedata.account.headicon);
    }

    [Fact]
    public void CodesEmptyPayTestAndServerCodesPayOnce()
    {
        TestGame.FreshSave();
        TestGame.Run("open SettingPanel");
        // An empty code is answered at once with a prompt to enter one.
        Redeem("");
        Assert.True(Shown("请输入激活码"));

        GameObject testitem = PayPanel.GetInstance().transform.FindChild("propitems/testitem").gameObject;
        // The pay test codes show and hide the shop's test item directly, without waiting for the
        // server.
        Redeem("paytestopen");
        Assert.True(testitem.activeSelf);
        Redeem("paytestclose");
        Assert.False(testitem.activeSelf);

        // NUTGIFT of stubs/GameServer/codes.txt: 5 of nut 1 and 2 refresh tickets, once per user.
        int nuts = Data.GetCountNut(1);
        int tickets = Data.catsavedata.account.refreshticket;
        Redeem("NUTGIFT");
        // The reward is applied when the server answers, and the tickets arrive together with the
        // nuts.
        Until(() => Data.GetCountNut(1) == nuts + 5);
        Assert.Equal(tickets + 2, Data.catsavedata.account.refreshticket);
        Assert.True(Shown("激活码奖励"));
        // An unknown code and a second use of the same code are both refused, and the nuts stay at
        // the amount from the one gift.
        Redeem("NOSUCHCODE");
        Until(() => Shown("激活码无效"));
        Redeem("NUTGIFT");
        Until(() => Shown("该激活码已使用"));
        Assert.Equal(nuts + 5, Data.GetCountNut(1));
    }

    [Fact]
    public void GetPhpDataFetchesWhatSaveSelfRankSent()
    {
        TestGame.FreshSave();
        // The rank is uploaded under user id 77 with the current power total; the one-second sleep
        // gives that request time to reach the server before the save is replaced.
        Data.SetUserId(77);
        int power = Data.getMoeTotal();
        requestFunction.GetInstance().saveSelfRank();
        Thread.Sleep(1000);
        // Because the test starts from a fresh save again, the id 77 and the power shown
        // afterwards can only come from the fetch.
        TestGame.FreshSave();
        TestGame.Run("open SettingPanel");
        Redeem("getphpdata#77");
        Until(() => Data.catsavedata.account.userid == 77);
        Assert.Equal("帐号ID:77", TestGame.Host.Label(Panel + "move/userID"));
        Assert.True(Shown("帐号ID:77 战力:" + power));

        // An id the server has nothing for reports failure and leaves the account's id unchanged.
        Redeem("getphpdata#78");
        Until(() => Shown("获取数据失败"));
        Assert.Equal(77, Data.catsavedata.account.userid);
    }

    [Fact]
    public void ServerTimeFromTheServerElseLocalTime()
    {
        TestGame.FreshSave();
        Until(() => GetSeverTime.hasGetTureTime);
        // The fetched time is within five seconds of UTC now, and delideta is within five seconds
        // of the gap between the fetched time and the local clock.
        Assert.InRange(GetSeverTime.serverTime - DateTimeOffset.UtcNow.ToUnixTimeSeconds(), -5, 5);
        Assert.InRange(GetSeverTime.delideta - (GetSeverTime.serverTime - GetSeverTime.ConvertDateTimeInt(DateTime.Now)), -5, 5);

        // Binding to port 0 gets a free port, and stopping at once leaves nothing listening there,
        // so the time request fails.
        TcpListener closed = new TcpListener(IPAddress.Loopback, 0);
        closed.Start();
        int port = ((IPEndPoint)closed.LocalEndpoint).Port;
        closed.Stop();
        string url = GetSeverTime.base_url;
        GetSeverTime.base_url = "http://127.0.0.1:" + port + "/";
        try
        {
            // A failed request falls back: the flag clears, the offset is 0 and the server time
            // follows the local clock.
            GetSeverTime.GetInstance().GetServerTimeForPHP();
            Until(() => !GetSeverTime.hasGetTureTime);
            Assert.Equal(0, GetSeverTime.delideta);
            Assert.InRange(GetSeverTime.serverTime - GetSeverTime.ConvertDateTimeInt(DateTime.Now), -5, 5);
        }
        finally
        {
            // The address is restored so that later tests use the usual server address.
            GetSeverTime.base_url = url;
        }
    }

    [Fact]
    public void ProxyRoutineLogsThePageFetchedThroughTheProxy()
    {
        TestGame.FreshSave();
        int port = TestGame.FreePort();
        Proxy proxy = new Proxy(port);
        proxy.Start();
        // Console output is captured around the routine, and it is restored, with the proxy
        // stopped, even when the run throws.
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try
        {
            TestGame.Run("add HttpProxy proxyHost=127.0.0.1 proxyPort=" + port + " url=http://127.0.0.1:" + TestGame.ServerPort + "/api/gettimestamp");
        }
        finally
        {
            Console.SetOut(console);
            proxy.Stop();
        }
        // The log is split on '\n', each line is trimmed and empty ones are dropped, leaving a
        // list of whole lines.
        string[] lines = log.ToString().Split('\n', StringSplitOptions.TrimEntries | StringSplitOptions.RemoveEmptyEntries);
        // The proxy logs each request as 'proxy: GET' followed by the URL; the line after it is
        // the fetched page, a Unix time within five seconds of now.
        int at = Array.IndexOf(lines, "proxy: GET http://127.0.0.1:" + TestGame.ServerPort + "/api/gettimestamp");
        Assert.True(at >= 0);
        Assert.InRange(long.Parse(lines[at + 1]) - DateTimeOffset.UtcNow.ToUnixTimeSeconds(), -5, 5);
    }
}
