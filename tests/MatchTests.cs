// Tests of the match (chapters, levels, the fight, sweeping, one-key sweep and reset, the star chests).
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class MatchTests
{
    /// <summary>
    /// These are paths below the UI root; the panels are instantiated, so each name carries Unity's
    /// (Clone) suffix.
    /// </summary>
    const string M = "UI Root/Common/MatchPanel(Clone)/";
    const string Levels = M + "LevelsPanel/";
    const string Ready = M + "MatchReadyPanel(Clone)/";
    const string Notice = "UI Root/Common/NoticePanel(Clone)/";
    const string Reward = "UI Root/Common/NoticeRewardPanel(Clone)/";

    static DataManager Data
    {
        get { return DataManager.GetInstance(); }
    }

    /// <summary>
    /// A new player's save with the given levels of chapter 1 (beauty) saved at lv, and the match open at its
    /// chapter list.
    /// </summary>
    static void Open(int lv, params int[] ids)
    {
        TestGame.FreshSave();
        UIControl.CanResponseKeyControlUITV = true;
        foreach (int id in ids)
        {
            Data.SetFightLevel(id, Personality.BEAUTIFUL, lv);
        }
        TestGame.Run("open MatchPanel");
        // Depending on the save, the ready panel or the level list can open over the chapter list;
        // each is closed when present, so every test starts from the chapters.
        if (GameObject.Find(Ready + "CloseBtn") != null)
        {
            TestGame.Run("click " + Ready + "CloseBtn");
        }
        if (GameObject.Find(Levels + "CloseBtn3") != null)
        {
            TestGame.Run("click " + Levels + "CloseBtn3");
        }
    }

    static void Level(int i)
    {
        // Opens chapter 1 and clicks level i; the name is built as LevelBtn0 plus i, so i runs
        // from 1 to 9.
        TestGame.Run("click " + M + "PersonalPanel/Scroll View/UIGrid/personalBtn01", "click " + Levels + "Scroll View/UIGrid/LevelBtn0" + i);
    }

    /// <summary>
    /// The text of the shown notice, which is then closed (a question with No).
    /// </summary>
    static string Said(string notice = "Notice01")
    {
        string text = TestGame.Host.Label(Notice + notice + "/Label");
        // Notice04 is the yes/no question and is closed with No; the other notices are closed with
        // OK.
        TestGame.Run("click " + Notice + notice + (notice == "Notice04" ? "/NoBtn" : "/OKBtn"));
        return text;
    }

    static string Rewarded()
    {
        // Reads the reward panel's title before OK closes the panel.
        string title = TestGame.Host.Label(Reward + "title");
        TestGame.Run("click " + Reward + "OKBtn");
        return title;
    }

    [Fact]
    public void OpeningTheMatchShowsEachChaptersStars()
    {
        Open(0);
        // 3 + 2 = 5 stars of 40, four per level over ten levels; the panel is opened again so that
        // it reads the changed save.
        Data.SetFightLevel(1, Personality.BEAUTIFUL, 3);
        Data.SetFightLevel(2, Personality.BEAUTIFUL, 2);
        TestGame.Run("open MatchPanel");
        Transform chapters = MatchPanel.GetInstance().transform.FindChild("PersonalPanel/Scroll View/UIGrid");
        Assert.Equal("5/40", chapters.FindChild("personalBtn01/stars/Label").GetComponent<UILabel>().text);
        // The chapter's chest button shows the same count, and chapter 2, with no saved level,
        // shows 0/40.
        Assert.Equal("5/40", chapters.FindChild("levelreward01/stars/Label").GetComponent<UILabel>().text);
        Assert.Equal("0/40", chapters.FindChild("levelreward02/stars/Label").GetComponent<UILabel>().text);
    }

    [Fact]
    public void ChapterOpensItsLevelsAsTheRecordAllows()
    {
        Open(2, 1);
        TestGame.Run("click " + M + "PersonalPanel/Scroll View/UIGrid/personalBtn02");
        // With only level 1 saved, chapter 2 is still closed and answers with a notice.
        Assert.Equal("通过上一个章节后开启", Said());
        TestGame.Run("click " + M + "PersonalPanel/Scroll View/UIGrid/personalBtn01");
        Assert.Equal("热身赛", TestGame.Host.Label(Levels + "levelname"));
        // Level 1, saved at 2 stars, shows star icons up to 2 but no third, and the slider stands
        // at 2 of 40.
        Assert.NotNull(GameObject.Find(Levels + "Scroll View/UIGrid/LevelBtn01/stars/2"));
        Assert.Null(GameObject.Find(Levels + "Scroll View/UIGrid/LevelBtn01/stars/3"));
        Assert.Equal("第1关", TestGame.Host.Label(Levels + "Scroll View/UIGrid/LevelBtn01/levelname"));
        Assert.Equal("cat19", GameObject.Find(Levels + "Scroll View/UIGrid/LevelBtn01/headicon").GetComponent<UISprite>().spriteName);
        Assert.Equal(2 / 40f, GameObject.Find(Levels + "slider").GetComponent<UISlider>().value);
        // Level 2 is open because level 1 has a win; level 3 stays locked because level 2 has
        // none, and clicking it gives a notice.
        Assert.Null(GameObject.Find(Levels + "Scroll View/UIGrid/LevelBtn02/lock"));
        Assert.NotNull(GameObject.Find(Levels + "Scroll View/UIGrid/LevelBtn03/lock"));
        TestGame.Run("click " + Levels + "Scroll View/UIGrid/LevelBtn03");
        Assert.Equal("通过前一关简单难度后开启", Said());
    }

    [Fact]
    public void LevelShowsBothTeamsAndTheFightIsWonOrNeedsATeam()
    {
        Open(4, 2);
        Level(1);
        Assert.Equal("第1关", TestGame.Host.Label(Ready + "levelname"));
        // The own team's power is the value getMoeTotal gives; the level's opponents show 47.
        Assert.Equal(Data.getMoeTotal() + "", TestGame.Host.Label(Ready + "Self/moe/Label"));
        Assert.Equal("47", TestGame.Host.Label(Ready + "Them/moe/Label"));
        Assert.Equal("12", TestGame.Host.Label(Ready + "Self/personalvalue"));
        Assert.Equal("10", TestGame.Host.Label(Ready + "Them/personalvalue"));
        Assert.Equal("银鱼干", TestGame.Host.Label(Ready + "Items/item01/name"));
        int silver = Data.catsavedata.account.silverfish;
        // A win on the unsaved level 1 saves 1 star, pays 20 silverfish, and leaves the level's
        // sweep count at the default 5.
        TestGame.Run("click " + Ready + "StartBtn");
        Assert.Equal("挑战胜利", Rewarded());
        Assert.Equal(1, Data.getFightLevelSave(1).lv);
        Assert.Equal(silver + 20, Data.catsavedata.account.silverfish);
        Assert.Equal(5, Data.getCleanCount(1, 1));

        // A four-star level spends a sweep on each fight, here lost to the level's master difficulty.
        TestGame.Run("click " + Ready + "CloseBtn", "click " + Levels + "CloseBtn3");
        Level(2);
        TestGame.Run("click " + Ready + "StartBtn");
        Assert.Equal("挑战失败,我方萌度12,对手萌度13", Said());
        Assert.Equal(4, Data.getCleanCount(1, 2));
        Assert.Equal("本关扫荡次数4/5", TestGame.Host.Label(Ready + "CleanBtn/cleancount"));

        // With the only cat taken off the team, there is no one to send.
        TestGame.Run("click " + Ready + "ChangeBtn", "click UI Root/Common/CatListPanel(Clone)/Scroll View/UIGrid/Cat18",
            "click UI Root/Common/CatListPanel(Clone)/CloseBtn");
        // Taking cat 18 off empties the team, so its power reads 0 and the start button refuses.
        Assert.Equal("0,0,0,0,0", Data.catsavedata.account.battlemember);
        Assert.Equal("0", TestGame.Host.Label(Ready + "Self/moe/Label"));
        TestGame.Run("click " + Ready + "StartBtn");
        Assert.Equal("请先在队伍上阵喵咪", Said());
    }

    [Fact]
    public void FightIsLostToAStrongerTeamAndAWinNeverLowersTheSave()
    {
        Open(3, 1);
        FightLevelInfo lv4 = Data.getFightLevelInfo(1, 4);
        int silver = Data.catsavedata.account.silverfish;
        // Level 1's difficulty 4 is fought directly with the save at 3 stars: the loss of 12
        // against 13 leaves both the stars and the silverfish as they were.
        Battle.GetInstance().StartFight(Data.getMyCats(), Data.getLevelCat(lv4), Personality.BEAUTIFUL, lv4);
        Assert.Equal("挑战失败,我方萌度12,对手萌度13", Said());
        Assert.Equal(3, Data.getFightLevelSave(1).lv);
        Assert.Equal(silver, Data.catsavedata.account.silverfish);

        FightLevelInfo lv2 = Data.getFightLevelInfo(1, 2);
        // Difficulty 2 is won and pays 30 silverfish (difficulty 1 paid 20 above), and the save
        // keeps its 3 stars instead of dropping to 2.
        Battle.GetInstance().StartFight(Data.getMyCats(), Data.getLevelCat(lv2), Personality.BEAUTIFUL, lv2);
        Assert.Equal("挑战胜利", Rewarded());
        Assert.Equal(3, Data.getFightLevelSave(1).lv);
        Assert.Equal(silver + 30, Data.catsavedata.account.silverfish);
    }

    [Fact]
    public void SweepPaysTheRemainingSweepsOfAFourStarLevel()
    {
        Open(4, 1);
        // With the month card and four stars, the sweep takes all 5 remaining at 50 silverfish
        // each, 250 in all, and leaves none for a second try.
        Data.SetMouthCardEndTime();
        Level(1);
        int silver = Data.catsavedata.account.silverfish;
        TestGame.Run("click " + Ready + "CleanBtn");
        Assert.Equal("扫荡奖励", Rewarded());
        Assert.Equal(silver + 5 * 50, Data.catsavedata.account.silverfish);
        Assert.Equal(0, Data.getCleanCount(1, 1));
        Assert.Equal("本关扫荡次数0/5", TestGame.Host.Label(Ready + "CleanBtn/cleancount"));
        TestGame.Run("click " + Ready + "CleanBtn");
        Assert.Equal("本关今日扫荡次数已用完", Said());
    }

    [Fact]
    public void ResetCleanBtnBuysTheLevelsClearsBackForGoldfish()
    {
        Open(4, 1);
        // The sweeps are zeroed so that the reset has something to refill.
        Data.setCleanCount(1, 1, 0);
        Level(1);
        TestGame.Run("click " + Ready + "ResetCleanBtn");
        GameObject panel = GameObject.Find(Ready + "CleanPanel");
        List<GameObject> stack = UIControl.GetInstance().panelList;
        // The clean panel is pushed on top of UIControl's panel list; the new save allows one
        // reset a day, priced at 20 goldfish.
        Assert.Equal(panel, stack[stack.Count - 1]);
        Assert.Equal("今日已重置次数:0/1", TestGame.Host.Label(Ready + "CleanPanel/resetcleancount"));
        Assert.Equal("X20", TestGame.Host.Label(Ready + "CleanPanel/cost/Label"));

        // Taking 90 leaves 10 goldfish, below the cost of 20, so the reset is refused and neither
        // the counts nor the goldfish change.
        Data.AddGoldFish(-90);
        TestGame.Run("click " + Ready + "CleanPanel/YesBtn");
        Assert.Equal("金鱼干不足", Said());
        Assert.Equal(0, Data.getCleanCount(1, 1));
        Assert.Equal(0, Data.getResetCleanCount(1, 1));
        Assert.Equal(10, Data.catsavedata.account.goldfish);

        // Back at 100, the reset pays 20 (80 left), refills 5 sweeps, counts one reset, updates
        // the button and takes the panel off the list.
        Data.AddGoldFish(90);
        TestGame.Run("click " + Ready + "CleanPanel/YesBtn");
        Assert.Equal("重置挑战次数成功", Said());
        Assert.Equal(5, Data.getCleanCount(1, 1));
        Assert.Equal(1, Data.getResetCleanCount(1, 1));
        Assert.Equal(80, Data.catsavedata.account.goldfish);
        Assert.Equal("本关扫荡次数5/5", TestGame.Host.Label(Ready + "CleanBtn/cleancount"));
        Assert.False(panel.activeSelf);
        Assert.DoesNotContain(panel, stack);
    }

    [Fact]
    public void SweepSaysWhyBelowFourStarsOrWithoutACard()
    {
        Open(4, 1);
        // Level 1, at four stars but with no card, gets the card question; level 2, at three stars
        // and also with no card, gets the master-difficulty notice, so the star rule is checked
        // first.
        Data.SetFightLevel(2, Personality.BEAUTIFUL, 3);
        Level(1);
        TestGame.Run("click " + Ready + "CleanBtn");
        Assert.Equal("购买月卡开启此功能，是否立即前往", Said("Notice04"));
        Assert.Equal(5, Data.getCleanCount(1, 1));
        TestGame.Run("click " + Ready + "CloseBtn", "click " + Levels + "CloseBtn3");
        Level(2);
        TestGame.Run("click " + Ready + "CleanBtn");
        Assert.Equal("通过大师难度后开启", Said());
    }

    [Fact]
    public void OneKeySweepAndResetOverAChapter()
    {
        Open(4);
        Level(1);
        // One-key sweep asks for the card first; with the card but no level at four stars, both
        // one-key buttons name the star rule.
        TestGame.Run("click " + Ready + "CloseBtn", "click " + Levels + "OneKeyCleanBtn");
        Assert.Equal("购买月卡开启此功能，是否立即前往", Said("Notice04"));
        Data.SetMouthCardEndTime();
        TestGame.Run("click " + Levels + "OneKeyCleanBtn");
        Assert.Equal("关卡通关大师难度后开启扫荡功能", Said());
        TestGame.Run("click " + Levels + "OneKeyRefreshBtn");
        Assert.Equal("关卡达成4星后开启扫荡功能", Said());

        Data.SetFightLevel(1, Personality.BEAUTIFUL, 4);
        Data.SetFightLevel(2, Personality.BEAUTIFUL, 4);
        // With every sweep still at 5, there is nothing to reset.
        TestGame.Run("click " + Levels + "OneKeyRefreshBtn");
        Assert.Equal("没有关卡可以重置挑战次数", Said());
        TestGame.Run("click " + Levels + "OneKeyCleanBtn");
        // Two levels of 5 sweeps, ten in all, are taken, and the day's label then reads 20/30.
        Assert.Equal("扫荡奖励", Rewarded());
        Assert.Equal(0, Data.getCleanCount(1, 1));
        Assert.Equal(0, Data.getCleanCount(1, 2));
        Assert.Equal("今日扫荡次数:20/30", TestGame.Host.Label(Levels + "todayclean"));
        // With both levels at 0, the chapter sweep refuses.
        TestGame.Run("click " + Levels + "OneKeyCleanBtn");
        Assert.Equal("本章关卡今日扫荡次数已用完", Said());

        TestGame.Run("click " + Levels + "OneKeyRefreshBtn");
        // Only the two levels at 0 are offered, at 20 goldfish each.
        Assert.Equal("是否花费金鱼干重置2关挑战次数", TestGame.Host.Label(Notice + "Notice04/Label"));
        int gold = Data.catsavedata.account.goldfish;
        TestGame.Run("click " + Notice + "Notice04/YesBtn");
        Assert.Equal("刷新成功", Said("Notice02"));
        Assert.Equal(gold - 2 * 20, Data.catsavedata.account.goldfish);
        Assert.Equal(5, Data.getCleanCount(1, 2));
        Assert.Equal(1, Data.getResetCleanCount(1, 2));
        // Level 1 is zeroed again, but it has already used its one reset today, so the refresh
        // hits the VIP limit.
        Data.setCleanCount(1, 1, 0);
        TestGame.Run("click " + Levels + "OneKeyRefreshBtn");
        Assert.Equal("今日重置次数已达上限,提升VIP等级可增加次数", Said());
    }

    [Fact]
    public void ShopOpenedFromTheMatchTakesTheRemote()
    {
        Open(4);
        Level(1);
        // The card question's Yes opens the shop, and the Enter key then tries to pay, which fails
        // here.
        TestGame.Run("click " + Ready + "CloseBtn", "click " + Levels + "OneKeyCleanBtn", "click " + Notice + "Notice04/YesBtn", "key Enter");
        Assert.Equal("支付失败~", Said());
        Assert.Null(GameObject.Find(Ready + "CloseBtn"));
        TestGame.Run("click UI Root/Common/PayPanel(Clone)/CloseBtn", "click " + Levels + "CloseBtn3");
    }

    [Fact]
    public void StarChestPaysEachTierOnceWhenTheChapterHasItsStars()
    {
        Open(4, 1, 2, 3);
        string chest = M + "xingxingRewardPanel(Clone)/";
        TestGame.Run("click " + M + "PersonalPanel/Scroll View/UIGrid/levelreward01");
        // Three levels at four stars give 12 of 40, enough for tier 1 but not for tier 2, which
        // needs 20.
        Assert.Equal("12/40", TestGame.Host.Label(chest + "starcount"));
        Assert.Equal("领取", TestGame.Host.Label(chest + "Reward01/TakeBtn/Label"));
        Assert.Equal("未达成", TestGame.Host.Label(chest + "Reward02/TakeBtn/Label"));
        int gold = Data.catsavedata.account.goldfish;
        TestGame.Run("click " + chest + "Reward01/TakeBtn");
        Assert.Equal("星级奖励", Rewarded());
        // Tier 1 pays 10 goldfish and is stored as taken in chapter 1's three-tier list.
        Assert.Equal(gold + 10, Data.catsavedata.account.goldfish);
        Assert.Equal(new List<int> { 1, 0, 0 }, Data.GetLevelRewardBigLv(1));
        Assert.Equal("已领取", TestGame.Host.Label(chest + "Reward01/TakeBtn/Label"));
        // A second take and a take of the unreached tier are both refused and pay nothing.
        TestGame.Run("click " + chest + "Reward01/TakeBtn");
        Assert.Equal("已经领取过了", Said());
        TestGame.Run("click " + chest + "Reward02/TakeBtn");
        Assert.Equal("本章星星达到20颗后可领取", Said());
        Assert.Equal(gold + 10, Data.catsavedata.account.goldfish);
        TestGame.Run("click " + chest + "CloseBtn");
    }
}
