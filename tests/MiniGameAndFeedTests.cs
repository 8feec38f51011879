// Tests of the mini-game menu and the stone game's cat picker, and feeding a cat outside, driven through the host.
using UnityEngine;
using Xunit;

public class MiniGameAndFeedTests
{
    /// <summary>
    /// Each path ends in '/' so child names can be appended; Shown trims that slash off before the
    /// lookup.
    /// </summary>
    const string Menu = "UI Root/Common/GamePanel(Clone)/";
    const string Stone = Menu + "StonePanel(Clone)/";
    const string Notice = "UI Root/Common/NoticePanel(Clone)/";
    const string Yes = "click " + Notice + "Notice04/YesBtn";
    const string Feed = "UI Root/Common/OutSideOperationPanel(Clone)/FeedPanel(Clone)/";
    const string Out = "UI Root/Common/OutSide(Clone)/Cats/";

    static DataManager Data { get { return DataManager.GetInstance(); } }
    static Account Acc { get { return Data.catsavedata.account; } }

    /// <summary>
    /// True only when an active object sits at the path, since GameObject.Find skips inactive
    /// objects, so a hidden panel and a destroyed one both give false.
    /// </summary>
    static bool Shown(string path)
    {
        return GameObject.Find(path.TrimEnd('/')) != null;
    }

    /// <summary>
    /// Returns the current count of the first daily mission save whose mission has the given type,
    /// or -1 when the save holds none of that type.
    /// </summary>
    static int Daily(int type)
    {
        foreach (DailyBagSave daily in Data.catsavedata.dailybagssave)
        {
            if (Data.GetDailyMission(daily.id).type == type)
            {
                return daily.currentcount;
            }
        }
        return -1;
    }

    // A new player's save, and the cats outside it as the start shows them.
    static HostGame Fresh()
    {
        HostGame game = TestGame.FreshSave();
        // OutSide is initialised after the save is replaced, so the cats outside and their needs
        // are built from the new save.
        OutSide.GetInstance().Init();
        return game;
    }

    [Fact]
    public void Picker_ShowsTheChosenCat_AndEnterThenYesStartsTheGameForOneStamina()
    {
        HostGame game = TestGame.FreshSave();
        Data.AddCatFavor(19, 10);
        TestGame.Run("open GamePanel", "click " + Menu + "StoneBtn", "click " + Stone + "Scroll View/UIGrid/Cat019");
        Assert.Equal("雪球", game.Label(Stone + "CatDetail/nameLabel"));
        // A single click selects the cat without asking for stamina.
        Assert.False(Shown(Notice + "Notice04"));
        // The remote's first Enter chooses the first icon, the best cat; the next asks to spend stamina.
        TestGame.Run("key Enter");
        Assert.Equal("橘子", game.Label(Stone + "CatDetail/nameLabel"));
        TestGame.Run("key Enter");
        Assert.Equal("是否消耗体力进入游戏", game.Label(Notice + "Notice04/Label"));
        TestGame.Run(Yes);
        Assert.Equal("橘子", game.Label(Stone + "StoneScissors(Clone)/nameLabel"));
        Assert.False(Shown(Stone + "ChooseCat"));
        // One stamina is spent, so the fresh save's count drops to 4 in the account and in the
        // account panel's label.
        Assert.Equal(4, Acc.hp);
        // The cat played is 18, the one Enter chose, not 19, which was clicked first; its first
        // game total and the detail's total label both read 1.
        Assert.Equal(1, Data.GetCatSave(18).gametotal[0]);
        Assert.Equal("1", game.Label(Stone + "CatDetail/totalLabel"));
        Assert.Equal("4", game.Label("UI Root/Common/AccountPanel(Clone)/hp/Label"));
        TestGame.Run("click " + Stone + "StoneScissors(Clone)/CloseBtn");
        Assert.False(Shown(Stone + "StoneScissors(Clone)"));
        // After the game closes, the picker's own stamina label shows the same 4.
        Assert.Equal("4", game.Label(Stone + "ChooseCat/hp/Label"));
        TestGame.Run("click " + Stone + "CloseBtn", "click " + Menu + "CloseBtn");
        Assert.False(Shown(Menu));
    }

    [Fact]
    public void StoneGame_OneRoundShowsBothHandsAndItsResult_AndOnlyAWinCountsForTheCat()
    {
        HostGame game = TestGame.FreshSave();
        const string Round = Stone + "StoneScissors(Clone)/";
        // The cat's hand at random against stone: scissors lose to it, stone draws, cloth wins.
        string[] rounds = new string[] { "你出石头，橘子出剪刀：你赢了", "你出石头，橘子出石头：平局", "你出石头，橘子出布：你输了" };
        TestGame.Run("open GamePanel", "click " + Menu + "StoneBtn");
        // The cat's hand is random, so rounds repeat, up to 100 of them, and the loop stops early
        // once both a win and a non-win have been seen.
        bool won = false, other = false;
        for (int i = 0; i < 100 && !(won && other); i++)
        {
            // Stamina is reset to 1 on each pass so every round can pay for its entry.
            Data.SetHpCount(1);
            int wins = Data.GetCatSave(18).wintotal[0];
            // The first click on Cat018 selects it, the second asks for stamina, Yes starts the
            // round and the player throws stone.
            TestGame.Run("click " + Stone + "Scroll View/UIGrid/Cat018", "click " + Stone + "Scroll View/UIGrid/Cat018", Yes,
                "click " + Round + "Stone");
            string result = game.Label(Round + "result");
            Assert.Contains(result, rounds);
            // One round a game: the hands take no more clicks.
            TestGame.Run("click " + Round + "Cloth");
            Assert.Equal(result, game.Label(Round + "result"));
            TestGame.Run("click " + Round + "CloseBtn");
            // Only a win adds to the cat's win total; after a draw or a loss the expected total
            // stays at the count read before the round.
            int now = wins + (result == rounds[0] ? 1 : 0);
            // Reloading the save checks that the win total was stored, not just held in memory.
            Data.LoadSaveData();
            Assert.Equal(now, Data.GetCatSave(18).wintotal[0]);
            Assert.Equal(now + "", game.Label(Stone + "CatDetail/winLabel"));
            won |= result == rounds[0];
            other |= result != rounds[0];
        }
        Assert.True(won && other);
        TestGame.Run("click " + Stone + "CloseBtn", "click " + Menu + "CloseBtn");
    }

    [Fact]
    public void NoStamina_OffersFiveForGoldfish_BoughtOnlyWithEnough()
    {
        HostGame game = TestGame.FreshSave();
        Data.SetHpCount(0);
        // This leaves exactly 19 goldfish, one short of the 20 the offer costs, so the first Yes
        // must buy nothing.
        Data.AddGoldFish(19 - Acc.goldfish);
        string cat = "click " + Stone + "Scroll View/UIGrid/Cat018";
        // The first click selects the cat and the second tries to start, which with no stamina
        // brings the purchase offer instead.
        TestGame.Run("open GamePanel", "click " + Menu + "StoneBtn", cat, cat);
        Assert.Equal("是否购买5点体力", game.Label(Notice + "Notice04/Label"));
        Assert.Equal("X20", game.Label(Notice + "Notice04/cost/Label"));
        TestGame.Run(Yes);
        Assert.Equal(0, Acc.hp);
        Assert.Equal(19, Acc.goldfish);
        // At 20 goldfish the same offer buys 5 stamina, leaves 0 goldfish and counts one stamina
        // purchase, and the game itself does not start.
        Data.AddGoldFish(1);
        TestGame.Run(cat, Yes);
        Assert.Equal(5, Acc.hp);
        Assert.Equal(0, Acc.goldfish);
        Assert.Equal(1, Acc.resethpcount);
        Assert.False(Shown(Stone + "StoneScissors(Clone)"));
        TestGame.Run("click " + Stone + "CloseBtn", "click " + Menu + "CloseBtn");
    }

    [Fact]
    public void RulePanel_OpensOverThePicker_AndCloses()
    {
        TestGame.FreshSave();
        TestGame.Run("open GamePanel", "click " + Menu + "StoneBtn", "click " + Stone + "ChooseCat/RuleBtn");
        Assert.True(Shown(Stone + "RulePanel(Clone)"));
        // The rule panel replaces the picker while it is open, and closing it brings the picker
        // back.
        Assert.False(Shown(Stone + "ChooseCat"));
        TestGame.Run("click " + Stone + "RulePanel(Clone)/CloseBtn2");
        Assert.False(Shown(Stone + "RulePanel(Clone)"));
        Assert.True(Shown(Stone + "ChooseCat"));
        TestGame.Run("click " + Stone + "CloseBtn", "click " + Menu + "CloseBtn");
    }

    [Fact]
    public void Feeding_AFreeOption_RaisesFavor_CountsTheDay_ClosesItself_AndTheNeedComesAgain()
    {
        HostGame game = Fresh();
        CatNeedType need = GameObject.Find(Out + "Cat018").GetComponent<CatOutside>().need;
        // Maps the cat's need to the daily mission type it counts: FOOD to 6, SHIT to 8, and any
        // other need to 7.
        int type = need == CatNeedType.FOOD ? 6 : need == CatNeedType.SHIT ? 8 : 7;
        int mission = Daily(type);
        // The count of daily mission type 17 is kept as the day's interactions.
        int interactions = Daily(17);
        TestGame.Run("click " + Out + "Cat018/need");
        for (int i = 1; i <= 4; i++)
        {
            Assert.True(Shown(Feed + "Option0" + i));
        }
        Assert.Equal("免费", game.Label(Feed + "Option01/costLabel"));
        Assert.Equal("0/15", game.Label(Feed + "Favor/Label"));
        GameObject panel = GameObject.Find(Feed.TrimEnd('/'));
        // The feed panel is the last entry of UIControl's panel list while it is open, and it is
        // removed from that list once it closes itself.
        Assert.Same(panel, UIControl.GetInstance().panelList[UIControl.GetInstance().panelList.Count - 1]);
        // The click hides the options and the cat's need at once, and it counts the interaction
        // and both daily missions at once too; the favor comes later.
        TestGame.Run("click " + Feed + "Option01");
        Assert.False(Shown(Feed + "Option01"));
        Assert.False(Shown(Out + "Cat018/need"));
        Assert.Equal(1, Acc.playcatcount);
        Assert.Equal(mission + 1, Daily(type));
        Assert.Equal(interactions + 1, Daily(17));
        // Favor shows 3 after three seconds, three more seconds close the panel, and 55 more (61
        // in all) bring the cat's need back.
        TestGame.Run("wait 3");
        Assert.Equal(3, Data.GetCatSave(18).favor);
        Assert.Equal("3/15", game.Label(Feed + "Favor/Label"));
        TestGame.Run("wait 3");
        Assert.False(Shown(Feed));
        Assert.DoesNotContain(panel, UIControl.GetInstance().panelList);
        TestGame.Run("wait 55");
        Assert.True(Shown(Out + "Cat018/need"));
    }

    [Fact]
    public void Feeding_APaidOption_SpendsItsCost_AndWithoutEnoughChangesNothing()
    {
        Fresh();
        // Goldfish is set to exactly 1, which is too few for Option02, so the options, the need,
        // the goldfish and the interaction count all stay as they were.
        Data.AddGoldFish(1 - Acc.goldfish);
        TestGame.Run("click " + Out + "Cat018/need", "click " + Feed + "Option02");
        Assert.True(Shown(Feed + "Option02"));
        Assert.True(Shown(Out + "Cat018/need"));
        Assert.Equal(1, Acc.goldfish);
        Assert.Equal(0, Acc.playcatcount);
        // With 2 goldfish the option is bought, spending both, and six seconds later the favor is
        // 5 and the panel has closed.
        Data.AddGoldFish(1);
        TestGame.Run("click " + Feed + "Option02", "wait 6");
        Assert.Equal(0, Acc.goldfish);
        Assert.Equal(5, Data.GetCatSave(18).favor);
        Assert.False(Shown(Feed));
    }

    [Fact]
    public void EnoughFavor_AdoptsACatNotYetAdopted_OrRaisesTheLevel_WithTheirNotices()
    {
        HostGame game = Fresh();
        // Cat 19 is not yet adopted and gets 8 favor, while cat 18 gets 14; for 18, one free
        // feeding adds 3 to make 17, and the favor of 2 asserted at level 2 is what is left past
        // the 15 that the favor label showed.
        Data.AddCatFavor(19, 8);
        Data.AddCatFavor(18, 14);
        // The day's last interaction: afterwards no cat shows a need.
        Data.SetplaycatCount(Data.getMaxPlayCatCount() - 1);
        TestGame.Run("click " + Out + "Cat019/need");
        Assert.Equal("未领养", game.Label(Feed + "lvLabel"));
        TestGame.Run("click " + Feed + "Option01");
        Assert.False(Shown(Out + "Cat018/need"));
        TestGame.Run("wait 5");
        // Five seconds after feeding, cat 19 is at level 1 and the adoption notice names it.
        Assert.Equal(1, Data.GetCatSave(19).lv);
        Assert.Equal("恭喜你领养了新猫咪：雪球", game.Label(Notice + "Notice03/Label"));
        Assert.False(Shown(Feed));
        TestGame.Run("click " + Notice + "Notice03/OKBtn");

        // The interaction count is reset and the cats' states refreshed so that cat 18 shows its
        // need again.
        Data.SetplaycatCount(0);
        OutSide.GetInstance().RefreshCatState();
        TestGame.Run("click " + Out + "Cat018/need", "click " + Feed + "Option01", "wait 5");
        Assert.Equal(2, Data.GetCatSave(18).lv);
        Assert.Equal(2, Data.GetCatSave(18).favor);
        Assert.Equal("橘子升级了！等级 1 → 2", game.Label(Notice + "Notice07/Label"));
        Assert.False(Shown(Feed));
        TestGame.Run("click " + Notice + "Notice07/OKBtn");
    }
}
