// Tests of the start, the two databases and the data rules the other screens rest on.
using System;
using System.Collections.Generic;
using Xunit;

public class DataTests
{
    static DataManager Data
    {
        get { return DataManager.GetInstance(); }
    }

    // Reads the save again from its file, as the next start would.
    static Account Reload()
    {
        // The asserts after a Reload therefore check what the setters wrote out, not only the
        // objects held in memory.
        Data.LoadSaveData();
        return Data.catsavedata.account;
    }

    /// <summary>
    /// Finds the daily bag whose mission has type 16; when none matches it returns null, and a
    /// caller's .currentcount then throws instead of failing an assert.
    /// </summary>
    static DailyBagSave LoginBag()
    {
        foreach (DailyBagSave bag in Data.catsavedata.dailybagssave)
        {
            if (Data.GetDailyMission(bag.id).type == 16)
            {
                return bag;
            }
        }
        return null;
    }

    [Fact]
    public void StartLoadsDataAndLogsInOncePerDay()
    {
        TestGame.FreshSave();
        TestGame.Run("add GameManager");
        Assert.True(Data.initlocal && Data.initsave);
        Assert.Equal(240, Data.catdata.fightlevelsinfo.Count);
        // A cat drawn by quality A must itself have quality A in the config.
        Assert.Equal(CatQuality.A, Data.GetCat(Data.randomCatByQuality(CatQuality.A, false, true)).quality);
        Assert.Equal(1, Data.GetCatSave(18).lv);
        // A new save owns cat 18 at level 1 and puts it alone in the first of five team slots,
        // with 0 marking an empty slot.
        Assert.Equal("18,0,0,0,0", Data.catsavedata.account.battlemember);
        // Only the date is compared, so the assert holds at any time of day.
        Assert.Equal(DateTime.Now.Date, DateTime.Parse(Reload().logintime).Date);
        Assert.Equal(1, LoginBag().currentcount);
        // A start on the saved game of the same day does not log in again.
        TestGame.Run("add GameManager");
        Assert.Equal(1, LoginBag().currentcount);
    }

    [Fact]
    public void CleanCountsOfAbsoluteAndChapterIdsAreOneEntry()
    {
        TestGame.FreshSave();
        // Level 13 is the third level of chapter 2 at ten levels a chapter, so zeroing it by its
        // absolute id shows as 0 under its chapter id 3.
        Data.setCleanCount(2, 13, 0);
        Assert.Equal(0, Data.getCleanCount(2, 3));
        // Zeroing one level's count leaves the day's 25 usable sweeps unchanged.
        Assert.Equal(25, Data.getCleanCanUseCountToday());
        // ResetCleanCount passes the 1..10 form: level 13 at four stars is refilled and its reset counted.
        Data.SetFightLevel(13, Personality.CLEVER, 4);
        Data.ResetCleanCount(2);
        Reload();
        Assert.Equal(5, Data.getCleanCount(2, 13));
        Assert.Equal(1, Data.getResetCleanCount(2, 13));
        // Level 12 was never touched and keeps the default of 5.
        Assert.Equal(5, Data.getCleanCount(2, 12));
        Assert.Equal(25, Data.getCleanCanUseCountToday());
    }

    [Fact]
    public void IsMoneyEnoughSpendsOnlyWhatThereIs()
    {
        TestGame.FreshSave();
        // The new save holds 100 goldfish (taking 90 leaves 10 in MatchTests), so 30 is paid and
        // 70 remain; 71 is then refused and nothing is taken, as the reload shows.
        Assert.True(GameManager.IsMoneyEnough(CostType.GOLDFISH, 30));
        Assert.False(GameManager.IsMoneyEnough(CostType.GOLDFISH, 71, true));
        Assert.True(GameManager.IsMoneyEnough(CostType.NONE, 500));
        // The new save's 5 HP are paid in full, leaving 0, so a further 1 fails.
        Assert.True(GameManager.IsMoneyEnough(CostType.HP, 5));
        Assert.False(GameManager.IsMoneyEnough(CostType.HP, 1));
        Account account = Reload();
        Assert.Equal(70, account.goldfish);
        Assert.Equal(0, account.hp);
    }

    [Fact]
    public void FavorRaisesLevelsAndAdopts()
    {
        TestGame.FreshSave();
        // Cat 19 is not adopted with 4 favor but is with 4 + 7 = 11, and after the reload it
        // stands at level 1 with 1 favor left over.
        Assert.False(Data.AddCatFavor(19, 4));
        Assert.True(Data.AddCatFavor(19, 7));
        // 1000 favor takes cat 18 to catmaxlevel and leaves no favor over.
        Assert.True(Data.AddCatFavor(18, 1000));
        Reload();
        Assert.Equal(1, Data.GetCatSave(19).lv);
        Assert.Equal(1, Data.GetCatSave(19).favor);
        Assert.Equal(GameManager.catmaxlevel, Data.GetCatSave(18).lv);
        Assert.Equal(0, Data.GetCatSave(18).favor);
        Assert.Equal(0, Data.GetCatSave(0).id);
    }

    [Fact]
    public void CardsStartFromNowOrExtend()
    {
        TestGame.FreshSave();
        Assert.False(VIPData.GetInstance().isMonthCardOrSuperCard());
        // A week card alone counts for isMonthCardOrSuperCard, and it ends seven days from now
        // (6.99 to 7 days).
        Data.SetWeekCardEndTime();
        Assert.True(VIPData.GetInstance().isMonthCardOrSuperCard());
        Assert.InRange((Data.GetWeekCardTime() - DateTime.Now).TotalDays, 6.99, 7);
        // A second week card extends from the current end rather than from now: 7 + 7 = 14 days,
        // the figure stored in monthcount, just as the super month card's 30 is stored in
        // supermonthcount.
        Data.SetWeekCardEndTime();
        Data.SetSuperMonthCardEndTime();
        Account account = Reload();
        Assert.InRange((Data.GetWeekCardTime() - DateTime.Now).TotalDays, 13.99, 14);
        Assert.InRange((Data.GetSuperMonthCatdTime() - DateTime.Now).TotalDays, 29.99, 30);
        Assert.Equal(14, account.monthcount);
        Assert.Equal(30, account.supermonthcount);
    }

    [Fact]
    public void VipLevelFollowsMoneyPaid()
    {
        TestGame.FreshSave();
        // The paid totals set here give VIP level 2 at 30 and level 3 at 40, and level 3 survives
        // a reload with 4 resets and 60 battles.
        Data.SetTotalMoneyCount(30);
        Data.SetVIPLevel();
        Assert.Equal(2, Data.GetVIPLevel());
        Data.SetTotalMoneyCount(40);
        Data.SetVIPLevel();
        Reload();
        Assert.Equal(3, Data.GetVIPLevel());
        Assert.Equal(4, VIPData.GetInstance().GetResetCleanCurrent());
        Assert.Equal(60, Data.GetVipBattleCount());
    }

    [Fact]
    public void CatSkillsOfTheConfigRaiseThePowerAndEachToyHasItsCat()
    {
        TestGame.FreshSave();
        Data.SetCatSkillLevel(18, 1, 3);
        CatInfo cat = Data.GetCat(18);
        int power = Data.getMoeTotal();
        // Power is measured with and without the cat's skill list, and then the list is put back,
        // so the config cat that getMoeTotal reads is left as it was.
        List<int> skills = cat.skillList;
        cat.skillList = new List<int>();
        int without = Data.getMoeTotal();
        cat.skillList = skills;
        // Skill 2 adds to beauty (12 at level 1) 20%, and 2% for each skill level above 1: 24% of 12, 2.
        Assert.Equal(without + 2, power);
        // 24% of 12 is 2.88, and the expected gain of 2 means the fraction is dropped.
        Assert.Equal("美丽提升24%", Data.getCatskillNote(18, 2, 3));
        // Toys 4 and 5 belong to cats 25 and 28.
        Assert.Equal(25, Data.GetCatByToy(4).id);
        Assert.Equal(28, Data.GetCatByToy(5).id);
    }

    [Fact]
    public void SaveMethodsWriteTheColumnsTheLoaderReads()
    {
        TestGame.FreshSave();
        Account before = Data.catsavedata.account;
        int goldfish = before.goldfish, silverfish = before.silverfish, eggticket = before.eggticket;
        Data.AddGoldFish(7);
        Data.AddSilverFish(-5);
        Data.AddEggTicket(2);
        Data.AddCan(3);
        // Rope is raised on the in-memory account with no setter, so the expected 2 after the
        // reload holds only if a later save call writes this field along with the rest.
        before.rope += 2;
        Data.AddToys();
        Data.SetToyLevel(4, 1);
        Data.SetFurnitureLevel(1, 1);
        Data.DownBattleMember(18);
        Data.BuyTheFirstCharge(3);
        Data.BuyCanTakeSingleGoldFish(2);
        Data.SetGift02(true);
        Data.SetLevelRewardBigLv(2, 1);
        Data.AddCatTotalGame(18, 1);
        paystrInfo order = new paystrInfo();
        order.orderid = "A1";
        order.propid = "003";
        Data.InsertPayStr(order);
        Data.DeletePayStr("A1");
        SendInfo send = new SendInfo();
        send.id = 1;
        Data.InsertSend(send);
        Data.UseSkillSend(1, 1);
        Data.StartSend(new List<int> { 19 }, 1);
        Data.AddCatAdd(18, Personality.CLEVER, 4);
        Account a = Reload();
        // The new save starts with no cans and no rope, so 3 and 2 are absolute values, while the
        // fish and ticket counts are checked as changes.
        Assert.Equal(new int[] { goldfish + 7, silverfish - 5, eggticket + 2, 3, 2 }, new int[] { a.goldfish, a.silverfish, a.eggticket, a.can, a.rope });
        Assert.True(Data.hasToy(4));
        Assert.Equal(1, Data.GetFurnitureSave(1).lv);
        Assert.Equal("0,0,0,0,0", a.battlemember);
        Assert.False(Data.isOnBattle(18));
        Assert.Contains(3, a.firstcharge);
        // Purchase 2 is stored at index 1 of the list.
        Assert.Equal(1, a.cantakesinglegoldfish[1]);
        Assert.True(a.gift02);
        // Tier 2 of chapter 2's three chest tiers is marked as taken.
        Assert.Equal(new List<int> { 0, 1, 0 }, Data.GetLevelRewardBigLv(2));
        Assert.Equal(1, Data.GetCatSave(18).gametotal[0]);
        Assert.Empty(Data.catsavedata.paystrList);
        Assert.Equal("0", Data.catsavedata.sendList[Data.catsavedata.sendList.Count - 1].skill1);
        // The CLEVER bonus of 4 lands at index 1 of cat 18's add list.
        Assert.Equal(4, Data.GetCatSave(18).add[1]);
    }
}
