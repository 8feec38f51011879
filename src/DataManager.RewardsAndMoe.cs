/*
 * Keeps the player's account record in two places at once: each setter changes a field of
 * catsavedata.account in memory, then writes the same value to the Account table of the SQLite
 * save through db, opening and closing the connection around every statement. The reward
 * dispatchers turn a reward type, target id and count into calls on currency, cat favor,
 * furniture, toy and nut handlers and on notice and toy panels. The moe helpers build a cat's
 * score from its CatInfo base and growth values, its save's level and add bonuses, a friendship
 * percentage, skill bonuses and the GameManager multipliers. The fight-level helpers scan
 * catsavedata.fightlevelssave, grouping ids ten to a big level.
 */
using UnityEngine;
using Globals;
using LitJson;
using System.Collections.Generic;
using System;


public partial class DataManager
{
    /// <summary>
    /// Refills the clean count of each of the ten levels in big level biglv that qualifies: the
    /// level save must have lv of at least 4 and a nonzero id, its reset count must be below the
    /// VIP limit from GetResetCleanCurrent, and its clean count must be exactly 0. A qualifying
    /// level gets a clean count of 5 and one more reset. GameManager.testmode lifts the lv and
    /// reset-limit checks but not the id or clean-count checks.
    /// </summary>
    public void ResetCleanCount(int biglv)
    {
        for (int j = 0; j < 10; j++)
        {
            // Level ids run ten to a big level: biglv 2 with j 0 looks up id 11, and with j 9 id
            // 20.
            FightLevelSave levelsave = GetInstance().getFightLevelSave(j + 1 + ((biglv - 1) * 10));
            if(levelsave.lv < 4 && !GameManager.testmode)
                continue;
            // Saves with id 0 are skipped; the lv check above runs first, so outside test mode a
            // low-level save is skipped before this test is reached.
            if (levelsave.id == 0)
                continue;
            // The big level for these lookups is recomputed from the id, integer division mapping
            // ids 21 to 30 to 3; the writes below use biglv and the position j + 1 instead.
            int cleanCount = GetInstance().getCleanCount((levelsave.id - 1) / 10 + 1, levelsave.id);
            int resetCount = GetInstance().getResetCleanCount((levelsave.id - 1) / 10 + 1, levelsave.id);
            if (resetCount >= VIPData.GetInstance().GetResetCleanCurrent() && !GameManager.testmode)
                continue;
            if (cleanCount == 0)
            {
                // The refill happens only when the count has run down to exactly 0, and each
                // refill raises the reset counter by one, which is the value the VIP limit check
                // above compares against.
                setCleanCount(biglv, j + 1, 5);
                setResetCleanCount(biglv, j + 1, resetCount + 1);
            }
        }
    }
    /// <summary>
    /// Puts every big level back to 5 cleans and 0 resets, in memory and in the save file. Six big
    /// levels of ten entries each are built, keyed 1 to 6, and the same values are encoded as text:
    /// entries within a big level are joined by commas and big levels by @, giving
    /// "5,5,5,5,5,5,5,5,5,5@5,..." with no trailing separator.
    /// </summary>
    public void resetClean()
    {
        // The keyed Add calls below insert keys 1 to 6 afresh, so both collections are emptied
        // first.
        catsavedata.account.cleancountList.Clear();
        catsavedata.account.resetcleancountList.Clear();
        string cleancountstr = string.Empty;
        string resetcleancountstr = string.Empty;
        for (int i = 0; i < 6; i++)
        {
            List<int> cleancountlist = new List<int>();
            List<int> resetcleancountlist = new List<int>();
            for (int j = 0; j < 10; j++)
            {
                cleancountlist.Add(5);
                resetcleancountlist.Add(0);
                cleancountstr += "5";
                resetcleancountstr += "0";
                // No separator follows the last entry of a group or the last group, so each string
                // ends up with 54 commas and 5 @ signs.
                if (j != 9)
                {
                    cleancountstr += ",";
                    resetcleancountstr += ",";
                }
            }
            if (i != 5)
            {
                cleancountstr += "@";
                resetcleancountstr += "@";
            }
            catsavedata.account.resetcleancountList.Add(i + 1, resetcleancountlist);
            catsavedata.account.cleancountList.Add(i + 1, cleancountlist);
        }
        db.Open(saveData);
        // The statement has no WHERE clause, so every row of Account receives the two strings; the
        // binds fill the ? marks in order, clean counts first.
        SQLiteQuery query = new SQLiteQuery(db, "UPDATE Account SET CleanCount=(?),ResetCleanCount=(?)");
        query.Bind(cleancountstr);
        query.Bind(resetcleancountstr);
        query.Step();
        query.Release();
        db.Close();
    }
    /// <summary>
    /// Fills the given Account with the same defaults as resetClean, six big levels keyed 1 to 6 of
    /// ten entries with 5 cleans and 0 resets, but only in memory: nothing is written to the save
    /// file here.
    /// </summary>
    public void resetDefaultClean(Account acc)
    {
        acc.cleancountList.Clear();
        acc.resetcleancountList.Clear();
        for (int i = 0; i < 6; i++)
        {
            List<int> cleancountlist = new List<int>();
            List<int> resetcleancountlist = new List<int>();
            for (int j = 0; j < 10; j++)
            {
                cleancountlist.Add(5);
                resetcleancountlist.Add(0);
            }
            acc.resetcleancountList.Add(i + 1, resetcleancountlist);
            acc.cleancountList.Add(i + 1, cleancountlist);
        }
    }
    /// <summary>
    /// The setters that follow in this file take the same shape: store the value in
    /// catsavedata.account first, then open db, bind it to the single ? of an UPDATE on Account,
    /// step once, release the query and close db. With no WHERE clause the UPDATE writes to every
    /// row of the table.
    /// </summary>
    public void SetplaycatCount(int count)
    {
        catsavedata.account.playcatcount = count;
        db.Open(saveData);
        SQLiteQuery query = new SQLiteQuery(db, "UPDATE Account SET PlayCatCount=(?)");
        query.Bind(catsavedata.account.playcatcount);
        query.Step();
        // The query is released before db.Close so the statement is finished before its connection
        // is shut.
        query.Release();
        db.Close();
    }
    public void SetHpCount(int count)
    {
        catsavedata.account.hp = count;
        db.Open(saveData);
        SQLiteQuery query = new SQLiteQuery(db, "UPDATE Account SET Hp=(?)");
        // The argument is bound directly rather than read back from the account; both hold the
        // same value at this point.
        query.Bind(count);
        query.Step();
        query.Release();
        db.Close();
    }
    public void SetResetHpCount(int count)
    {
        catsavedata.account.resethpcount = count;
        db.Open(saveData);
        SQLiteQuery query = new SQLiteQuery(db, "UPDATE Account SET ResetHpCount=(?)");
        query.Bind(count);
        query.Step();
        query.Release();
        db.Close();
    }
    public void SetUID(string ustr)
    {
        // The UID is kept as text both in memory and in the UID column.
        catsavedata.account.uid = ustr;
        db.Open(saveData);
        SQLiteQuery query = new SQLiteQuery(db, "UPDATE Account SET UID=(?)");
        query.Bind(ustr);
        query.Step();
        query.Release();
        db.Close();
    }
    public void SetTopOrder(int Order)
    {
        catsavedata.account.TopOrder = Order;
        db.Open(saveData);
        SQLiteQuery query = new SQLiteQuery(db, "UPDATE Account SET TopOrder=(?)");
        query.Bind(catsavedata.account.TopOrder);
        query.Step();
        query.Release();
        db.Close();
    }
    public void SetFightTotalCount(int Count)
    {
        // FightTotalCount, FightPeopleCount and FightPeopleWinCount are each replaced by the given
        // total, not incremented, so callers pass the new value.
        catsavedata.account.FightTotalCount = Count;
        db.Open(saveData);
        SQLiteQuery query = new SQLiteQuery(db, "UPDATE Account SET FightTotalCount=(?)");
        query.Bind(catsavedata.account.FightTotalCount);
        query.Step();
        query.Release();
        db.Close();
    }
    public void SetFightPeopleCount(int Count)
    {
        catsavedata.account.FightPeopleCount = Count;
        db.Open(saveData);
        SQLiteQuery query = new SQLiteQuery(db, "UPDATE Account SET FightPeopleCount=(?)");
        query.Bind(catsavedata.account.FightPeopleCount);
        query.Step();
        query.Release();
        db.Close();
    }
    public void SetFightPeopleWinCount(int Count)
    {
        catsavedata.account.FightPeopleWinCount = Count;
        db.Open(saveData);
        SQLiteQuery query = new SQLiteQuery(db, "UPDATE Account SET FightPeopleWinCount=(?)");
        query.Bind(catsavedata.account.FightPeopleWinCount);
        query.Step();
        query.Release();
        db.Close();
    }
    public void SetFightTakeReward01(int stat)
    {
        // The three FightTakeReward setters copy an int state per reward slot through to memory
        // and the database without checking its value.
        catsavedata.account.FightTakeReward01 = stat;
        db.Open(saveData);
        SQLiteQuery query = new SQLiteQuery(db, "UPDATE Account SET FightTakeReward01=(?)");
        query.Bind(catsavedata.account.FightTakeReward01);
        query.Step();
        query.Release();
        db.Close();
    }
    public void SetFightTakeReward02(int stat)
    {
        catsavedata.account.FightTakeReward02 = stat;
        db.Open(saveData);
        SQLiteQuery query = new SQLiteQuery(db, "UPDATE Account SET FightTakeReward02=(?)");
        query.Bind(catsavedata.account.FightTakeReward02);
        query.Step();
        query.Release();
        db.Close();
    }
    public void SetFightTakeReward03(int stat)
    {
        catsavedata.account.FightTakeReward03 = stat;
        db.Open(saveData);
        SQLiteQuery query = new SQLiteQuery(db, "UPDATE Account SET FightTakeReward03=(?)");
        query.Bind(catsavedata.account.FightTakeReward03);
        query.Step();
        query.Release();
        db.Close();
    }
    public void SetFightWeekTime(string Time)
    {
        // FightWeekTime and Fight8pmTime are stored as the text the caller supplies, with no
        // parsing or checking here.
        catsavedata.account.FightWeekTime = Time;
        db.Open(saveData);
        SQLiteQuery query = new SQLiteQuery(db, "UPDATE Account SET FightWeekTime=(?)");
        query.Bind(catsavedata.account.FightWeekTime);
        query.Step();
        query.Release();
        db.Close();
    }
    public void SetFight8pmTime(string Time)
    {
        catsavedata.account.Fight8pmTime = Time;
        db.Open(saveData);
        SQLiteQuery query = new SQLiteQuery(db, "UPDATE Account SET Fight8pmTime=(?)");
        query.Bind(catsavedata.account.Fight8pmTime);
        query.Step();
        query.Release();
        db.Close();
    }
    /// <summary>
    /// 获得奖励时使用该函数
    /// </summary>
    /// <param name="type"></param>
    /// <param name="targetid"></param>
    /// <param name="count"></param>
    public bool GetReward(RewardType type, int targetid, int count)
    {
        switch (type)
        {
            case RewardType.SILVERFISH:
                AddSilverFish(count);
                break;
            case RewardType.EGGTICKET:
                AddEggTicket(count);
                break;
            case RewardType.GOLDFISH:
                AddGoldFish(count);
                break;
            case RewardType.CAN:
                AddCan(count);
                break;
            case RewardType.CAT:
                // The level is read before AddCatFavor changes it, so the notice can tell a new
                // cat (old level 0) from a level-up and show the old and new levels.
                int oldlv = GetCatSave(targetid).lv;
                if (AddCatFavor(targetid, count))
                {
                    if (oldlv == 0)
                    {
                        // A new cat shows Notice03 and returns at once, skipping the shared return
                        // false at the end.
                        NoticePanel.GetInstance().Notice03(GetCat(targetid), true);
                        return true;
                    }
                    else
                    {
                        NoticePanel.GetInstance().Notice07(GetCat(targetid), true, oldlv, GetCatSave(targetid).lv);
                    }
                }
                break;
            case RewardType.FURNITURE:
                // A furniture reward sets level 1 only when GetFurnitureSave finds a save with a
                // nonzero id; otherwise nothing happens. The count plays no part for this type.
                if (GetFurnitureSave(targetid).id != 0)
                {
                    SetFurnitureLevel(targetid, 1);
                }
                break;
            case RewardType.TOY:
                // A toy already owned is left as is; for a new one the buy panel is reset before
                // the level is set, and the toy panel and outside scene are refreshed after it.
                if (!hasToy(targetid))
                {
                    BuyToyPanel.GetInstance().ResetToy(true);
                    SetToyLevel(targetid, 1);
                    ToyPanel.GetInstance().ResetToys();
                    OutSide.GetInstance().RefreshToy();
                }
                break;
            case RewardType.ACCOUNTTOY01:
                // The account toy counters and rope are raised in memory by count and then AddToys
                // is called; this method writes nothing to the database for them itself.
                catsavedata.account.toy01count += count;
                AddToys();
                break;
            case RewardType.ACCOUNTTOY02:
                catsavedata.account.toy02count += count;
                AddToys();
                break;
            case RewardType.ACCOUNTTOY03:
                catsavedata.account.toy03count += count;
                AddToys();
                break;
            case RewardType.NUT:
                // The nut info is read before AddNut so that its quality can decide the return
                // value.
                Nut nut = getNutInfo(targetid);
                AddNut(targetid, count);
                if (nut.quality >= Quality.PURPLE)
                {
                    return true;
                }
                break;
            case RewardType.REFRESHTICKET:
                AddRefreshTicket(count);
                break;
            case RewardType.ROPE:
                catsavedata.account.rope += count;
                AddToys();
                break;
            case RewardType.ACOUNTTOYGROUP:
                // The group type raises all three toy counters by the same count before a single
                // AddToys call.
                catsavedata.account.toy01count += count;
                catsavedata.account.toy02count += count;
                catsavedata.account.toy03count += count;
                AddToys();
                break;
            case RewardType.RANDOMCATA:
                List<int> catlist = new List<int>();
                catlist.Add(25);
                catlist.Add(28);
                catlist.Add(18);
                catlist.Add(19);
                // Random.Range with int bounds excludes the maximum, so the index is 0 to 3 and
                // each of the four cat ids has an equal chance. The chosen cat gets 30 favor
                // through the CAT case, whose result is discarded, so this type returns false.
                GetReward(RewardType.CAT, catlist[UnityEngine.Random.Range(0, catlist.Count)], 30);
                break;
        }
        return false;
    }
    /// <summary>
    /// Same dispatch as the three-argument GetReward except for cats. With tishi true it adds no
    /// favor and only shows the notice, taking lv as the level before the reward: lv 0 shows
    /// Notice03 and returns true, any other lv shows Notice07 from lv to the cat's current level.
    /// With tishi false it calls AddCatFavor silently and returns false whatever AddCatFavor
    /// reports.
    /// </summary>
    public bool GetReward(RewardType type, int targetid, int count,bool tishi,int lv)
    {
        switch (type)
        {
            case RewardType.SILVERFISH:
                AddSilverFish(count);
                break;
            case RewardType.EGGTICKET:
                AddEggTicket(count);
                break;
            case RewardType.GOLDFISH:
                AddGoldFish(count);
                break;
            case RewardType.CAN:
                AddCan(count);
                break;
            case RewardType.CAT:
                if (tishi)
                {
                    if (lv == 0)
                    {
                        NoticePanel.GetInstance().Notice03(GetCat(targetid), true);
                        return true;
                    }
                    else
                    {
                        NoticePanel.GetInstance().Notice07(GetCat(targetid), true, lv, GetCatSave(targetid).lv);
                    }
                }
                else
                {
                    AddCatFavor(targetid, count);
                }
                break;
            case RewardType.FURNITURE:
                if (GetFurnitureSave(targetid).id != 0)
                {
                    SetFurnitureLevel(targetid, 1);
                }
                break;
            case RewardType.TOY:
                if (!hasToy(targetid))
                {
                    BuyToyPanel.GetInstance().ResetToy(true);
                    SetToyLevel(targetid, 1);
                    ToyPanel.GetInstance().ResetToys();
                    OutSide.GetInstance().RefreshToy();
                }
                break;
            case RewardType.ACCOUNTTOY01:
                catsavedata.account.toy01count += count;
                AddToys();
                break;
            case RewardType.ACCOUNTTOY02:
                catsavedata.account.toy02count += count;
                AddToys();
                break;
            case RewardType.ACCOUNTTOY03:
                catsavedata.account.toy03count += count;
                AddToys();
                break;
            case RewardType.NUT:
                Nut nut = getNutInfo(targetid);
                AddNut(targetid, count);
                if (nut.quality >= Quality.PURPLE)
                {
                    return true;
                }
                break;
            case RewardType.REFRESHTICKET:
                AddRefreshTicket(count);
                break;
            case RewardType.ROPE:
                catsavedata.account.rope += count;
                AddToys();
                break;
            case RewardType.ACOUNTTOYGROUP:
                catsavedata.account.toy01count += count;
                catsavedata.account.toy02count += count;
                catsavedata.account.toy03count += count;
                AddToys();
                break;
            case RewardType.RANDOMCATA:
                List<int> catlist = new List<int>();
                catlist.Add(25);
                catlist.Add(28);
                catlist.Add(18);
                catlist.Add(19);
                // The random cat still goes through the three-argument overload, so its favor and
                // notice are handled there rather than by tishi and lv.
                GetReward(RewardType.CAT, catlist[UnityEngine.Random.Range(0, catlist.Count)], 30);
                break;
        }
        return false;
    }
    /// <summary>
    /// 获得礼物奖励时使用该函数
    /// </summary>
    /// <param name="type"></param>
    /// <param name="targetid"></param>
    /// <param name="count"></param>
    public bool GetRewardGift(RewardType type, int targetid, int count)
    {
        switch (type)
        {
            case RewardType.SILVERFISH:
                AddSilverFish(count);
                break;
            case RewardType.EGGTICKET:
                AddEggTicket(count);
                break;
            case RewardType.GOLDFISH:
                AddGoldFish(count);
                break;
            case RewardType.CAN:
                AddCan(count);
                break;
            case RewardType.CAT:
                noticecatlist list = new noticecatlist();
                // Read before AddCatFavor so the queued entry can carry both the old and the new
                // level.
                int oldlv = GetCatSave(targetid).lv;
                if (AddCatFavor(targetid, count))
                {
                    if (oldlv == 0)
                    {
                        list = new noticecatlist();
                        // levelup false marks a newly obtained cat and leaves the levels unset;
                        // the level-up entry below sets levelup true plus oldlv and newlv.
                        list.levelup = false;
                        list.c = GetCat(targetid);
                        NoticePanel.GetInstance().noticeList.Add(list);
                        return true;
                    }
                    else
                    {
                        list = new noticecatlist();
                        list.levelup = true;
                        list.c = GetCat(targetid);
                        list.oldlv = oldlv;
                        list.newlv = GetCatSave(targetid).lv;
                        NoticePanel.GetInstance().noticeList.Add(list);
                    }
                }
                break;
            case RewardType.FEVERUP:
                // FEVERUP is handled exactly as a CAT gift, but the recursive result is dropped,
                // so a new cat found this way still makes this call return false.
                GetRewardGift(RewardType.CAT, targetid, count);
                break;
            case RewardType.BEAUTIFULUP:
                // Each personality-up type passes count to AddNutToCat with its own Personality
                // value.
                AddNutToCat(targetid, Personality.BEAUTIFUL, count);
                break;
            case RewardType.CLEVERUP:
                AddNutToCat(targetid, Personality.CLEVER, count);
                break;
            case RewardType.CUTEUP:
                AddNutToCat(targetid, Personality.CUTE, count);
                break;
            case RewardType.HANDSOMEUP:
                AddNutToCat(targetid, Personality.HANDSOME, count);
                break;
            case RewardType.MEEKUP:
                AddNutToCat(targetid, Personality.MEEK, count);
                break;
            case RewardType.FURNITURE:
                if (GetFurnitureSave(targetid).id != 0)
                {
                    SetFurnitureLevel(targetid, 1);
                }
                break;
            case RewardType.TOY:
                if (!hasToy(targetid))
                {
                    BuyToyPanel.GetInstance().ResetToy(true);
                    SetToyLevel(targetid, 1);
                    ToyPanel.GetInstance().ResetToys();
                    OutSide.GetInstance().RefreshToy();
                }
                break;
            case RewardType.ACCOUNTTOY01:
                catsavedata.account.toy01count += count;
                AddToys();
                break;
            case RewardType.ACCOUNTTOY02:
                catsavedata.account.toy02count += count;
                AddToys();
                break;
            case RewardType.ACCOUNTTOY03:
                catsavedata.account.toy03count += count;
                AddToys();
                break;
            case RewardType.NUT:
                Nut nut = getNutInfo(targetid);
                AddNut(targetid, count);
                if (nut.quality >= Quality.PURPLE)
                {
                    return true;
                }
                break;
            case RewardType.REFRESHTICKET:
                AddRefreshTicket(count);
                break;
            case RewardType.ROPE:
                catsavedata.account.rope += count;
                AddToys();
                break;
            case RewardType.ACOUNTTOYGROUP:
                catsavedata.account.toy01count += count;
                catsavedata.account.toy02count += count;
                catsavedata.account.toy03count += count;
                AddToys();
                break;
            case RewardType.RANDOMCATA:
                List<int> catlist = new List<int>();
                catlist.Add(25);
                catlist.Add(28);
                catlist.Add(18);
                catlist.Add(19);
                // The random cat goes through GetReward, not GetRewardGift, so its notice is shown
                // immediately rather than queued.
                GetReward(RewardType.CAT, catlist[UnityEngine.Random.Range(0, catlist.Count)], 30);
                break;
        }
        return false;
    }
    public void SetDailyRewardDay(int day)
    {
        catsavedata.account.dailyrewardday = day;
        db.Open(saveData);
        SQLiteQuery query = new SQLiteQuery(db, "UPDATE Account SET DailyRewardDay=(?)");
        query.Bind(catsavedata.account.dailyrewardday);
        query.Step();
        query.Release();
        db.Close();
    }
    public void SetTakeDailyReward(bool b)
    {
        catsavedata.account.takedailyreward = b;
        db.Open(saveData);
        SQLiteQuery query = new SQLiteQuery(db, "UPDATE Account SET TakeDailyReward=(?)");
        // The flag is stored as 1 or 0 in the TakeDailyReward column.
        query.Bind(catsavedata.account.takedailyreward ? 1 : 0);
        query.Step();
        query.Release();
        db.Close();
    }
    public void SetHeadName(string name)
    {
        catsavedata.account.headicon = name;
        db.Open(saveData);
        SQLiteQuery query = new SQLiteQuery(db, "UPDATE Account SET HeadIcon=(?)");
        query.Bind(catsavedata.account.headicon);
        query.Step();
        query.Release();
        db.Close();
    }
    public string GetHeadName()
    {
        // Reads only the in-memory account; no database access happens here.
        return catsavedata.account.headicon;
    }
    /// <summary>
    /// Advances the daily reward day, stamps the login time from GetSeverTime, and saves these with
    /// the 7-day cat and a zero online time. It then counts one daily mission of type 16 if one of
    /// the daily bags holds it.
    /// </summary>
    public void Login()
    {
        catsavedata.account.dailyrewardday++;
        // The day wraps after six: day 6 becomes 7 and is reset to 0, so stored days stay in 0 to
        // 6, and the 7-day icon is refreshed on the wrap.
        if (catsavedata.account.dailyrewardday >= 7)
        {
            catsavedata.account.dailyrewardday = 0;
            DailyRewardPanel.GetInstance().Refresh7dayIcon();
        }
        // current7daycat is forced to 32, and the icon refreshed, only when it held another value;
        // a repeat login leaves the icon alone on this account.
        if (catsavedata.account.current7daycat != 32)
        {
            catsavedata.account.current7daycat = 32;
            DailyRewardPanel.GetInstance().Refresh7dayIcon();
        }
        catsavedata.account.logintime = GetSeverTime.GetInstance().GetTime().ToString();
        db.Open(saveData);
        // OnlineTime is set to 0 in the database only; the in-memory onlinetime and lastonlinetime
        // are not changed here. The binds fill the three ? marks in order.
        SQLiteQuery query = new SQLiteQuery(db, "UPDATE Account SET LoginTime=(?),DailyRewardDay=(?),Current7dayCat=(?),OnlineTime=0");
        query.Bind(catsavedata.account.logintime);
        query.Bind(catsavedata.account.dailyrewardday);
        query.Bind(catsavedata.account.current7daycat);
        query.Step();
        query.Release();
        db.Close();
        // Only the first daily bag whose mission has type 16 is counted; the break stops after it,
        // so a login adds at most 1.
        foreach (DailyBagSave savebag in GetInstance().catsavedata.dailybagssave)
        {
            DailyMission m = GetInstance().GetDailyMission(savebag.id);
            if (m.type == 16)
            {
                GetInstance().DailyCount(m.id, 1);
                JiangliPanel.GetInstance().RefRedInfo();
                break;
            }
        }
    }
    public void ClearOnlineReward()
    {
        // Clears the online time both in memory and in the database.
        catsavedata.account.onlinetime = 0;
        db.Open(saveData);
        SQLiteQuery query = new SQLiteQuery(db, "UPDATE Account SET OnlineTime=0");
        query.Step();
        query.Release();
        db.Close();
    }
    public void addOnlineRewardCount()
    {
        // Memory goes up by one, and the database adds one to its own stored value rather than
        // writing the in-memory total, so each side rises by one from whatever it held.
        catsavedata.account.onlinerewardtakecount++;
        db.Open(saveData);
        SQLiteQuery query = new SQLiteQuery(db, "UPDATE Account SET OnlineRewardTakeCount=OnlineRewardTakeCount+1");
        query.Step();
        query.Release();
        db.Close();
    }
    /// <summary>
    /// Adds sec to the online time but writes it only when more than 10 seconds have built up since
    /// the last write, or when force is true: last write at 100, the write happens once the total
    /// reaches 111.
    /// </summary>
    public void addOnlineTime(int sec,bool force)
    {
        catsavedata.account.onlinetime += sec;
        if (catsavedata.account.onlinetime - lastonlinetime > 10 || force)
        {
            db.Open(saveData);
            SQLiteQuery query = new SQLiteQuery(db, "UPDATE Account SET OnlineTime=(?)");
            query.Bind(catsavedata.account.onlinetime);
            query.Step();
            query.Release();
            db.Close();
            // The baseline moves only on a write, so small additions keep accumulating until they
            // pass the threshold.
            lastonlinetime = catsavedata.account.onlinetime;
        }
    }
    public void AddRefreshTicket(int count)
    {
        // The count is added in memory and the resulting total, not the increment, is written.
        catsavedata.account.refreshticket += count;
        db.Open(saveData);
        SQLiteQuery query = new SQLiteQuery(db, "UPDATE Account SET Refreshticket=(?)");
        query.Bind(catsavedata.account.refreshticket);
        query.Step();
        query.Release();
        db.Close();
    }
    public void SetHouseTime()
    {
        // The time is taken from GetSeverTime and written as its ToString text; SetOutsideTime and
        // SetMysteryTime follow the same steps for their own columns.
        catsavedata.account.housetime = GetSeverTime.GetInstance().GetTime();
        db.Open(saveData);
        SQLiteQuery query = new SQLiteQuery(db, "UPDATE Account SET HouseTime=(?)");
        query.Bind(catsavedata.account.housetime.ToString());
        query.Step();
        query.Release();
        db.Close();
    }
    public void SetOutsideTime()
    {
        catsavedata.account.outsidetime = GetSeverTime.GetInstance().GetTime();
        db.Open(saveData);
        SQLiteQuery query = new SQLiteQuery(db, "UPDATE Account SET OutsideTime=(?)");
        query.Bind(catsavedata.account.outsidetime.ToString());
        query.Step();
        query.Release();
        db.Close();
    }
    public void SetMysteryTime()
    {
        catsavedata.account.mysterytime = GetSeverTime.GetInstance().GetTime();
        db.Open(saveData);
        SQLiteQuery query = new SQLiteQuery(db, "UPDATE Account SET MysteryTime=(?)");
        query.Bind(catsavedata.account.mysterytime.ToString());
        query.Step();
        query.Release();
        db.Close();
    }
    public void SetHouseGiftTime(int addminute)
    {
        // The stored moment is addminute minutes after the server time: 30 gives half an hour
        // ahead, 0 gives now.
        catsavedata.account.housegifttime = GetSeverTime.GetInstance().GetTime().AddMinutes(addminute);
        db.Open(saveData);
        SQLiteQuery query = new SQLiteQuery(db, "UPDATE Account SET HouseGiftTime=(?)");
        query.Bind(catsavedata.account.housegifttime.ToString());
        query.Step();
        query.Release();
        db.Close();
    }
    public void SetUserId(int id)
    {
        catsavedata.account.userid = id;
        db.Open(saveData);
        SQLiteQuery query = new SQLiteQuery(db, "UPDATE Account SET UserID=(?)");
        query.Bind(catsavedata.account.userid);
        query.Step();
        query.Release();
        db.Close();
    }

    /// <summary>
    /// Returns a cat's five attribute values in the order the skill code reads them: 0 beautiful, 1
    /// clever, 2 cute, 3 handsome, 4 meek. Each is floor(startmoe + (lv - 1) × updatemoe ×
    /// moeLvAdd) + add, floored again after the friendship percentage, then multiplied by
    /// moeTotalAdd.
    /// </summary>
    public List<int> getCatMoe(CatSave cs)
    {
        List<int> moelist = new List<int>();
        CatInfo catinfo = GetCat(cs.id);
        for (int i = 0; i < 5; i++)
        {
            // With startmoe 10, updatemoe 2, moeLvAdd 1.5 and lv 3, floor(10 + 2 × 2 × 1.5) = 16;
            // an add of 4 gives 20, and an addpercent of 10 makes it 22 before scaling. At lv 1
            // the growth term is 0.
            int moe = Mathf.FloorToInt(catinfo.startmoe[i] + (cs.lv-1) * catinfo.updatemoe[i] * GameManager.moeLvAdd) + cs.add[i];
            CatFriendShip cfs = GetInstance().GetCatFriendShip(catinfo, cs.friendshiplevel);
            // Flooring per attribute means the sum of this list can fall slightly below
            // getCatMoeTotal, which floors once after summing.
            moe = Mathf.FloorToInt(moe * (1.0f + cfs.addpercent * 0.01f));
            moelist.Add(moe * GameManager.moeTotalAdd);
        }
        return moelist;
    }

    /// <summary>
    /// 获得猫的总萌度
    /// </summary>
    /// <param name="cs"></param>
    /// <returns></returns>
    public int getCatMoeTotal(CatSave cs)
    {
        int totalmoe = 0;
        CatInfo catinfo = GetCat(cs.id);
        for (int i = 0; i < 5; i++)
        {
            totalmoe += Mathf.FloorToInt(catinfo.startmoe[i] + (cs.lv-1) * catinfo.updatemoe[i] * GameManager.moeLvAdd) + cs.add[i];
        }
        CatFriendShip cfs = GetInstance().GetCatFriendShip(catinfo, cs.friendshiplevel);
        totalmoe = Mathf.FloorToInt(totalmoe * (1.0f + cfs.addpercent * 0.01f));
        // getMoeByCatSkill divides out moeTotalAdd, so its bonus is in the same unscaled units as
        // totalmoe and gets scaled once with it.
        totalmoe += getMoeByCatSkill(cs, catinfo);
        return totalmoe * GameManager.moeTotalAdd;
    }
    /// <summary>
    /// 萌度计算，考虑技能
    /// </summary>
    /// <param name="cs"></param>
    /// <param name="ci"></param>
    /// <returns></returns>
    public int getMoeByCatSkill(CatSave cs, CatInfo ci)
    {
        // mlist is already multiplied by moeTotalAdd, which is why each term below divides by it
        // again.
        List<int> mlist = getCatMoe(cs);
        int tmoe = 0;//技能加成的萌度
        for (int i = 0; i < ci.skillList.Count; i++)
        {
            // Skill i unlocks at level i × 10: the first skill at any level, the second at 10, the
            // third at 20. cs.skillslevel needs an entry for each unlocked index.
            if (cs.lv >= i * 10)
            {
                CatSkillInfo csi = GetCatSkill(ci.skillList[i]);
                if (csi.addall != 0)
                {
                    int moeSum = 0;
                    foreach (int moe in mlist)
                    {
                        moeSum += moe;
                    }
                    // Example: addall 5, add 1 and skill level 3 give 5 + 1 × 2 = 7 percent; with
                    // targetnum 1, moeTotalAdd 1 and a sum of 200, the bonus is (int)(7 × 0.01 ×
                    // 200) = 14. The int cast truncates each skill's term on its own.
                    float add = Mathf.Abs(csi.addall) + csi.add * (cs.skillslevel[i] - 1);
                    tmoe += (int)(add * 0.01f * csi.targetnum / GameManager.moeTotalAdd * moeSum);
                }
                else if (csi.beautiful != 0)
                {
                    float add = Mathf.Abs(csi.beautiful) + csi.add * (cs.skillslevel[i] - 1);
                    tmoe += (int)(add * 0.01f * csi.targetnum / GameManager.moeTotalAdd * mlist[0]);
                }
                else if (csi.handsome != 0)
                {
                    float add = Mathf.Abs(csi.handsome) + csi.add * (cs.skillslevel[i] - 1);
                    tmoe += (int)(add * 0.01f * csi.targetnum / GameManager.moeTotalAdd * mlist[3]);
                }
                else if (csi.cute != 0)
                {
                    float add = Mathf.Abs(csi.cute) + csi.add * (cs.skillslevel[i] - 1);
                    tmoe += (int)(add * 0.01f * csi.targetnum / GameManager.moeTotalAdd * mlist[2]);
                }
                else if (csi.clever != 0)
                {
                    float add = Mathf.Abs(csi.clever) + csi.add * (cs.skillslevel[i] - 1);
                    tmoe += (int)(add * 0.01f * csi.targetnum / GameManager.moeTotalAdd * mlist[1]);
                }
                else if (csi.meek != 0)
                {
                    float add = Mathf.Abs(csi.meek) + csi.add * (cs.skillslevel[i] - 1);
                    tmoe += (int)(add * 0.01f * csi.targetnum / GameManager.moeTotalAdd * mlist[4]);
                }
                else if (csi.addrandom > 0 && csi.targetnum == 5)
                {
                    int moeSum = 0;
                    foreach (int moe in mlist)
                    {
                        moeSum += moe;
                    }
                    float add = Mathf.Abs(csi.addrandom) + csi.add * (cs.skillslevel[i] - 1);
                    tmoe += (int)(add * 0.01f * csi.targetnum / GameManager.moeTotalAdd * moeSum);
                }
            }
        }
        return tmoe;
    }

    /// <summary>
    /// 获得猫的总萌度
    /// </summary>
    /// <returns></returns>
    public int getMoeTotal()
    {
        string[] list = catsavedata.account.battlemember.Split(new char[] { ',' });
        int totalmoe = 0;
        foreach (string str in list)
        {
            // Every piece must parse as an int: int.Parse throws on an empty or non-numeric piece,
            // so an empty string or a trailing comma fails here.
            CatInfo cat = GetCat(int.Parse(str));
            CatSave catsave = GetCatSave(cat.id);
            // Cats whose CatInfo has id 0 are skipped; GetCatSave is called before this check, but
            // its result is only used after it.
            if (cat.id == 0)
                continue;
            int moe = 0;
            for (int j = 0; j < 5; j++)
            {
                // startmoe is added straight into an int, so it is a whole number and flooring
                // only the growth term gives the same value as getCatMoe's flooring of start and
                // growth together.
                moe += cat.startmoe[j] + Mathf.FloorToInt(cat.updatemoe[j] * GameManager.moeLvAdd * (catsave.lv-1)) + catsave.add[j];
            }
            CatFriendShip cfs = GetInstance().GetCatFriendShip(cat, catsave.friendshiplevel);
            moe = Mathf.FloorToInt(moe * (1.0f + cfs.addpercent * 0.01f));
            totalmoe += moe;
            totalmoe += getMoeByCatSkill(catsave, cat);
        }
        return totalmoe * GameManager.moeTotalAdd;
    }
    /// <summary>
    /// Same total as getMoeTotal for an explicit list of saves: a null list gives 0, and null
    /// entries, ids of 0 or less and ids whose CatInfo has id 0 are skipped.
    /// </summary>
    public int getMoeTotalByCatSave(List<CatSave> catsavelist)
    {
        int totalmoe = 0;
        if (catsavelist == null)
            return 0;
        for (int i = 0;i < catsavelist.Count;i++)
        {
            
            CatSave catsave = catsavelist[i];
            if (catsave == null)
                continue;
            CatInfo cat = null;
            if(catsave.id > 0)
            {
                cat = GetCat(catsave.id);
            }else{
                continue;
            }
            if (cat.id == 0)
                continue;
            int moe = 0;
            for (int j = 0; j < 5; j++)
            {
                moe += cat.startmoe[j] + Mathf.FloorToInt(cat.updatemoe[j] * GameManager.moeLvAdd * (catsave.lv-1)) + catsave.add[j];
            }
            CatFriendShip cfs = GetInstance().GetCatFriendShip(cat, catsave.friendshiplevel);
            moe = Mathf.FloorToInt(moe * (1.0f + cfs.addpercent * 0.01f));
            totalmoe += moe;
            totalmoe +=  getMoeByCatSkill(catsave, cat);
           
        }
        return totalmoe * GameManager.moeTotalAdd;
    }
    /// <summary>
    /// 获得猫的某属性总萌度
    /// </summary>
    /// <returns></returns>
    public int getOnePerMoeTotal(Personality Per)
    {
        int PerNum = (int)Per;
        string[] list = catsavedata.account.battlemember.Split(new char[] { ',' });
        int totalmoe = 0;
        foreach (string str in list)
        {
            CatInfo cat = GetCat(int.Parse(str));
            if (cat.id == 0)
                continue;
            int moe = 0;
            CatSave catsave = GetCatSave(cat.id);
            for (int j = 0; j < 5; j++)
            {
                if (j + 1 == PerNum)
                {
                    moe += cat.startmoe[j] + Mathf.FloorToInt(cat.updatemoe[j] * GameManager.moeLvAdd * (catsave.lv-1)) + catsave.add[j];
                    break;
                }
            }
            CatFriendShip cfs = GetInstance().GetCatFriendShip(cat, catsave.friendshiplevel);
            totalmoe += moe;
        }
        return totalmoe;
    }

    /// <summary>
    /// 获得猫的总萌度
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public int getOneCatMoeTotal(int id)
    {
        int totalmoe = 0;
        if (id > 0)
        {
            CatInfo cat = GetCat(id);
            CatSave catsave = GetCatSave(cat.id);
            if (cat.id > 0)
            {
                for (int j = 0; j < 5; j++)
                {
                    totalmoe += Mathf.FloorToInt(cat.startmoe[j] + cat.updatemoe[j] * GameManager.moeLvAdd * (catsave.lv-1)) + catsave.add[j];
                }
            }
            CatFriendShip cfs = GetInstance().GetCatFriendShip(cat, catsave.friendshiplevel);
            totalmoe = Mathf.FloorToInt(totalmoe * (1.0f + cfs.addpercent * 0.01f));
            totalmoe += getMoeByCatSkill(catsave, cat);
        }
        return totalmoe*GameManager.moeTotalAdd;
    }
    /// <summary>
    /// 获得猫的总萌度
    /// </summary>
    /// <param name="cs"></param>
    /// <returns></returns>
    public int getOneCatMoeTotal(CatSave cs)
    {
        int totalmoe = 0;
        CatInfo cat = GetCat(cs.id);
        if (cat.id > 0)
        {
            for (int j = 0; j < 5; j++)
            {
                totalmoe += cat.startmoe[j] + Mathf.FloorToInt(cat.updatemoe[j] * GameManager.moeLvAdd * (cs.lv-1)) + cs.add[j];
            }
            CatFriendShip cfs = GetInstance().GetCatFriendShip(cat, cs.friendshiplevel);
            totalmoe = Mathf.FloorToInt(totalmoe * (1.0f + cfs.addpercent * 0.01f));
            totalmoe += getMoeByCatSkill(cs, cat);
        }
        return totalmoe*GameManager.moeTotalAdd;
    }
    /// <summary>
    /// 获得猫的某属性总萌度
    /// </summary>
    /// <returns></returns>
    public int getOneCatPerMoeTotal(int id, Personality Per)
    {
        int totalmoe = 0;
        int PerNum = (int)Per;
        if (id > 0)
        {
            CatInfo cat = GetCat(id);
            CatSave catsave = GetCatSave(cat.id);
            if (cat.id > 0)
            {
                for (int j = 0; j < 5; j++)
                {
                    if (j + 1 == PerNum)
                    {
                        CatFriendShip cfs = GetInstance().GetCatFriendShip(cat, catsave.friendshiplevel);
                        int oneMoe = cat.startmoe[j] + Mathf.FloorToInt(cat.updatemoe[j] * GameManager.moeLvAdd * (catsave.lv-1)) + catsave.add[j];
                        totalmoe += oneMoe;
                        break;
                    }
                }
            }
        }
        return totalmoe;
    }
    /// <summary>
    /// Sums one attribute over a fight level's cats, using info.personality minus one directly as
    /// the index. Cats are paired by position with info.level, so level[i] must exist for every
    /// cat; an entry with cat id 0 or level 0 adds nothing but still advances i. No add bonuses,
    /// friendship or scaling are applied.
    /// </summary>
    public int getOnePerMoeTotal(FightLevelInfo info)
    {
        int totalmoe = 0;
        int i = 0;
        int PerNum = (int)info.personality - 1;
        foreach (CatInfo cat in info.catList)
        {
            int moe = 0;
            if (cat.id == 0 || info.level[i] == 0)
            {
            }
            else
            {
                // Example: startmoe 8, updatemoe 3, moeLvAdd 1 and level 4 give 8 + floor(3 × 1 ×
                // 3) = 17.
                moe = cat.startmoe[PerNum] + Mathf.FloorToInt(cat.updatemoe[PerNum] * GameManager.moeLvAdd * (info.level[i]-1));
                CatFriendShip cfs = GetInstance().GetCatFriendShip(cat, info.friendshiplevel[i]);
                totalmoe += moe;
            }
            i++;
        }
        return totalmoe;
    }
    /// <summary>
    /// Writes guideList to the Guide column as comma-separated ids, dropping the last comma: ids 1,
    /// 2, 3 become "1,2,3". The list must hold at least one id, since Remove on an empty string
    /// with index -1 throws.
    /// </summary>
    public void updateGuide()
    {
        string str = string.Empty;
        foreach (int guideid in catsavedata.account.guideList)
        {
            str += (guideid.ToString()+",");
        }
        str = str.Remove(str.Length - 1, 1);
        db.Open(saveData);
        SQLiteQuery query = new SQLiteQuery(db, "UPDATE Account Set Guide=(?)");
        query.Bind(str);
        query.Step();
        query.Release();
        db.Close();
    }
    /// <summary>
    /// Returns the first save with the given id; when none matches, a new FightLevelSave is
    /// returned that is not added to fightlevelssave, so changes to it are not kept there.
    /// </summary>
    public FightLevelSave getFightLevelSave(int id)
    {
        foreach (FightLevelSave levelsave in catsavedata.fightlevelssave)
        {
            if (levelsave.id == id)
            {
                return levelsave;
            }
        }
        return new FightLevelSave();
    }
    /// <summary>
    /// One past the highest saved level id: saves up to 23 give 24, and no saves give 1.
    /// </summary>
    public int GetLevelRecord()
    {
        int record = 0;
        foreach (FightLevelSave levelsave in catsavedata.fightlevelssave)
        {
            if (levelsave.id > record)
            {
                record = levelsave.id;
            }
        }
        record = record + 1;
        return record;
    }
    /// <summary>
    /// Highest id among saves of the given personality, or 0 when there are none.
    /// </summary>
    public int GetLevelCount(Personality personal)
    {
        int count = 0;
        foreach (FightLevelSave levelsave in catsavedata.fightlevelssave)
        {
            if (levelsave.personality == personal && levelsave.id > count)
            {
                count = levelsave.id;
            }
        }
        return count;
    }
    /// <summary>
    /// Sums lv over saves whose id falls in big level biglv, ids (biglv - 1) × 10 + 1 to biglv ×
    /// 10; biglv 2 covers 11 to 20.
    /// </summary>
    public int GetLevelStars(int biglv)
    {
        int count = 0;
        foreach (FightLevelSave levelsave in catsavedata.fightlevelssave)
        {
            if (levelsave.id <= biglv * 10 && levelsave.id > (biglv - 1) * 10)
            {
                count += levelsave.lv;
            }
        }
        return count;
    }
    /// <summary>
    /// Returns the position within big level biglv of the last matching save in list order: biglv 2
    /// with id 13 gives 3, and with no match gives 0.
    /// </summary>
    public int GetOneFight(int biglv)
    {
        // count starts at the big level's base, so when no save matches the subtraction below
        // returns 0.
        int count = (biglv - 1) * 10;
        foreach (FightLevelSave levelsave in catsavedata.fightlevelssave)
        {
            if (levelsave.id > (biglv - 1) * 10 && levelsave.id <= biglv * 10)
            {
                count = levelsave.id;
            }
        }
        return count - (biglv - 1) * 10;
    }
    /// <summary>
    /// Sums every positive lv across all level saves, whatever big level they belong to.
    /// </summary>
    public int GetEveryFight(int start)
    {
        int count = 0;
        foreach (FightLevelSave levelsave in catsavedata.fightlevelssave)
        {
            if (levelsave.lv > 0)
            {
                count += levelsave.lv;
            }
        }
        return count;
    }
}
