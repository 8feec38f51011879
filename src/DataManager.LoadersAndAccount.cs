/*
 * Reads two SQLite databases into memory and writes changes back to one of them statement by
 * statement. LoadLocalData fills catdata from the config tables and LoadSaveData fills catsavedata
 * from the player save. Each loader first builds its database from a bundled SQL script on the
 * first run, and sets initlocal or initsave only after every table has been read. The save methods
 * change the in-memory account, cat, toy or furniture data, then open the save database, run one
 * parameterised statement and close it again, so each change reaches the file as it happens. Lists
 * travel as delimited text through IntList, RewardList and CleanList, and go back through
 * IntString, RewardString and CleanString, which write the same formats they read. The id lookups
 * fall back to a fresh object that belongs to no list when the id is absent.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

/// <summary>
/// The loaders of both databases and the save methods the other parts call. Lists are stored as
/// text, "a,b,c", and rewards as "type,target,count[,rand]" joined by ';'.
/// </summary>
public partial class DataManager
{
    /// <summary>
    /// Makes catData.db from StreamingAssets/catData.sql when it is absent, then reads the config.
    /// </summary>
    public void LoadLocalData()
    {
        // MakeDataBase returns at once when the file exists, so the config is built from the
        // script only on the first run; the next line replaces any earlier catdata, so a second
        // load does not duplicate rows.
        MakeDataBase(dbName, "catData.sql");
        catdata = new CatData();
        // One connection serves every table below; each query is released before the next is made,
        // and the database is closed only after the last one.
        db.Open(dbName);
        SQLiteQuery q = new SQLiteQuery(db, "SELECT * FROM catsinfo");
        while (q.Step())
        {
            CatInfo c = new CatInfo();
            c.id = q.GetInteger("id");
            // The stored integer is cast to the enum unchecked, so a value outside CatQuality is
            // kept as it is.
            c.quality = (CatQuality)q.GetInteger("quality");
            // Only 1 means open; 0 or any other value reads as closed.
            c.open = q.GetInteger("open") == 1;
            // startmoe is a comma list of integers; an empty column gives an empty list.
            c.startmoe = IntList(q.GetString("startmoe"));
            // updatemoe is parsed with the invariant culture, so "1.5" reads the same whatever the
            // device's locale; "0.5,1,1.5" becomes [0.5, 1, 1.5].
            foreach (string s in q.GetString("updatemoe").Split(','))
            {
                c.updatemoe.Add(float.Parse(s, CultureInfo.InvariantCulture));
            }
            c.favor = q.GetInteger("favor");
            c.image = q.GetString("image");
            c.catname = q.GetString("catname");
            c.tujiananim = q.GetString("tujiananim");
            c.soundname = q.GetString("soundname");
            c.skillList = IntList(q.GetString("skillList"));
            c.toyid = q.GetInteger("toyid");
            catdata.catsinfo.Add(c);
        }
        q.Release();
        q = new SQLiteQuery(db, "SELECT * FROM catskillsinfo");
        while (q.Step())
        {
            CatSkillInfo k = new CatSkillInfo();
            k.id = q.GetInteger("id");
            k.addall = q.GetInteger("addall");
            k.beautiful = q.GetInteger("beautiful");
            k.handsome = q.GetInteger("handsome");
            k.cute = q.GetInteger("cute");
            k.clever = q.GetInteger("clever");
            k.meek = q.GetInteger("meek");
            k.addrandom = q.GetInteger("addrandom");
            k.nomagic = q.GetInteger("nomagic");
            k.add = q.GetInteger("add");
            k.targetnum = q.GetInteger("targetnum");
            k.note1 = q.GetString("note1");
            k.note2 = q.GetString("note2");
            catdata.catskillsinfo.Add(k);
        }
        q.Release();
        q = new SQLiteQuery(db, "SELECT * FROM nutsinfo");
        while (q.Step())
        {
            Nut n = new Nut();
            n.id = q.GetInteger("id");
            n.quality = (CatQuality)q.GetInteger("quality");
            n.personality = (NutPersonality)q.GetInteger("personality");
            catdata.nutsinfo.Add(n);
        }
        q.Release();
        q = new SQLiteQuery(db, "SELECT * FROM catsneed");
        while (q.Step())
        {
            CatNeed n = new CatNeed();
            n.id = q.GetInteger("id");
            n.level = q.GetInteger("level");
            n.costtype = (CostType)q.GetInteger("costtype");
            n.costcount = q.GetInteger("costcount");
            n.up = q.GetString("up");
            // namelist and talklist are split on ',' as plain strings, so an empty column gives a
            // list with one empty entry rather than an empty list.
            n.namelist.AddRange(q.GetString("namelist").Split(','));
            n.talklist.AddRange(q.GetString("talklist").Split(','));
            n.NeedImage = q.GetString("NeedImage");
            catdata.catsneed.Add(n);
        }
        q.Release();
        q = new SQLiteQuery(db, "SELECT * FROM catsfriendship");
        while (q.Step())
        {
            CatFriendShip f = new CatFriendShip();
            f.id = q.GetInteger("id");
            f.level = q.GetInteger("level");
            f.addpercent = q.GetInteger("addpercent");
            catdata.catsfriendship.Add(f);
        }
        q.Release();
        // Cats are read first: a level's catList holds the CatInfo of each slot (id 0 is no cat).
        q = new SQLiteQuery(db, "SELECT * FROM fightlevelsinfo");
        while (q.Step())
        {
            FightLevelInfo f = new FightLevelInfo();
            f.id = q.GetInteger("id");
            f.lv = q.GetInteger("lv");
            f.name = q.GetString("name");
            f.personality = (Personality)q.GetInteger("personality");
            // dropList is in the reward format: "1,5,10;2,0,100,50" gives two rewards, the second
            // with rand 50.
            f.dropList = RewardList(q.GetString("dropList"));
            foreach (int id in IntList(q.GetString("catList")))
            {
                // GetCat turns each id into its CatInfo here, so the list holds objects rather
                // than ids, in the order the column lists them.
                f.catList.Add(GetCat(id));
            }
            f.level = IntList(q.GetString("level"));
            f.friendshiplevel = IntList(q.GetString("friendshiplevel"));
            // skilllvList is split on ';', not ',', so each entry keeps its inner commas and stays
            // one string.
            f.skilllvList.AddRange(q.GetString("skilllvList").Split(';'));
            catdata.fightlevelsinfo.Add(f);
        }
        q.Release();
        q = new SQLiteQuery(db, "SELECT * FROM levelrewards");
        while (q.Step())
        {
            LevelRewardInfo l = new LevelRewardInfo();
            l.BigLv = q.GetInteger("BigLv");
            l.neednum = q.GetInteger("neednum");
            l.rewardList = RewardList(q.GetString("rewardList"));
            catdata.levelrewards.Add(l);
        }
        q.Release();
        // ORDER BY needtime keeps the list in ascending needtime order, so a later index never
        // needs less time than an earlier one.
        q = new SQLiteQuery(db, "SELECT * FROM onlinerewards ORDER BY needtime");
        while (q.Step())
        {
            OnlineRewardInfo o = new OnlineRewardInfo();
            o.id = q.GetInteger("id");
            o.rewardtype = (RewardType)q.GetInteger("rewardtype");
            o.targetid = q.GetInteger("targetid");
            o.needtime = q.GetInteger("needtime");
            o.count = q.GetInteger("count");
            catdata.onlinerewards.Add(o);
        }
        q.Release();
        q = new SQLiteQuery(db, "SELECT * FROM luckys");
        while (q.Step())
        {
            LuckyInfo l = new LuckyInfo();
            l.eggid = q.GetInteger("eggid");
            l.random = q.GetInteger("random");
            l.quality = (CatQuality)q.GetInteger("quality");
            l.rewardtype = (RewardType)q.GetInteger("rewardtype");
            l.count = q.GetInteger("count");
            catdata.luckys.Add(l);
        }
        q.Release();
        q = new SQLiteQuery(db, "SELECT * FROM sends");
        while (q.Step())
        {
            SendInfo s = new SendInfo();
            s.id = q.GetInteger("id");
            s.missiontype = q.GetInteger("missiontype");
            s.lv = q.GetInteger("lv");
            s.needtime = q.GetInteger("needtime");
            catdata.sends.Add(s);
        }
        q.Release();
        q = new SQLiteQuery(db, "SELECT * FROM dailymissons");
        while (q.Step())
        {
            DailyMission d = new DailyMission();
            d.id = q.GetInteger("id");
            d.type = q.GetInteger("type");
            catdata.dailymissons.Add(d);
        }
        q.Release();
        q = new SQLiteQuery(db, "SELECT * FROM toysinfo");
        while (q.Step())
        {
            ToyInfo t = new ToyInfo();
            t.id = q.GetInteger("id");
            t.quality = q.GetInteger("quality");
            t.price = q.GetInteger("price");
            catdata.toysinfo.Add(t);
        }
        q.Release();
        q = new SQLiteQuery(db, "SELECT * FROM furnitures");
        while (q.Step())
        {
            FurnitureInfo f = new FurnitureInfo();
            f.id = q.GetInteger("id");
            f.price = q.GetInteger("price");
            catdata.furnitures.Add(f);
        }
        q.Release();
        q = new SQLiteQuery(db, "SELECT * FROM treesinfo");
        while (q.Step())
        {
            TreeInfo t = new TreeInfo();
            t.id = q.GetInteger("id");
            // randomcount, randPersonality and randQuality are comma lists through IntList; an
            // empty column gives an empty list.
            t.randomcount = IntList(q.GetString("randomcount"));
            t.randPersonality = IntList(q.GetString("randPersonality"));
            t.randQuality = IntList(q.GetString("randQuality"));
            catdata.treesinfo.Add(t);
        }
        q.Release();
        q = new SQLiteQuery(db, "SELECT * FROM gardenersinfo");
        while (q.Step())
        {
            GardenerInfo g = new GardenerInfo();
            g.id = q.GetInteger("id");
            g.level = q.GetInteger("level");
            g.sleep = q.GetInteger("sleep");
            catdata.gardenersinfo.Add(g);
        }
        q.Release();
        q = new SQLiteQuery(db, "SELECT * FROM fishersinfo");
        while (q.Step())
        {
            FisherInfo f = new FisherInfo();
            f.id = q.GetInteger("id");
            f.level = q.GetInteger("level");
            catdata.fishersinfo.Add(f);
        }
        q.Release();
        q = new SQLiteQuery(db, "SELECT * FROM tips");
        while (q.Step())
        {
            TipInfo t = new TipInfo();
            t.step = q.GetInteger("step");
            t.tip = q.GetString("tip");
            catdata.tips.Add(t);
        }
        q.Release();
        // ORDER BY TargetRank keeps rankrewards in ascending rank order.
        q = new SQLiteQuery(db, "SELECT * FROM rankrewards ORDER BY TargetRank");
        while (q.Step())
        {
            RankReward r = new RankReward();
            r.TargetRank = q.GetInteger("TargetRank");
            catdata.rankrewards.Add(r);
        }
        q.Release();
        q = new SQLiteQuery(db, "SELECT * FROM shieldName");
        while (q.Step())
        {
            // Only the name column is kept, as a plain list of strings.
            catdata.shieldName.Add(q.GetString("name"));
        }
        q.Release();
        db.Close();
        // initlocal is set only after every table has been read and the database closed, so an
        // exception partway through leaves it false.
        initlocal = true;
    }

    /// <summary>
    /// Makes catSaveData.db from StreamingAssets/catSaveData.sql (a new player) when it is absent,
    /// then reads the save.
    /// </summary>
    public void LoadSaveData()
    {
        // As with the config, the script runs only when catSaveData.db is not yet in
        // persistendatapath, so an existing save is left as it is.
        MakeDataBase(saveData, "catSaveData.sql");
        catsavedata = new CatSaveData();
        Account a = catsavedata.account;
        db.Open(saveData);
        SQLiteQuery q = new SQLiteQuery(db, "SELECT * FROM Account");
        // The Account table is read as a single row; if it held several, each later row would
        // overwrite the fields, so the last one would win.
        while (q.Step())
        {
            a.hp = q.GetInteger("Hp");
            a.resethpcount = q.GetInteger("ResetHpCount");
            a.goldfish = q.GetInteger("GoldFish");
            a.silverfish = q.GetInteger("SilverFish");
            a.can = q.GetInteger("Can");
            a.eggticket = q.GetInteger("EggTicket");
            a.playcatcount = q.GetInteger("PlayCatCount");
            a.uid = q.GetString("UID");
            a.userid = q.GetInteger("UserID");
            a.TopOrder = q.GetInteger("TopOrder");
            a.FightTotalCount = q.GetInteger("FightTotalCount");
            a.FightPeopleCount = q.GetInteger("FightPeopleCount");
            a.FightPeopleWinCount = q.GetInteger("FightPeopleWinCount");
            a.FightTakeReward01 = q.GetInteger("FightTakeReward01");
            a.FightTakeReward02 = q.GetInteger("FightTakeReward02");
            a.FightTakeReward03 = q.GetInteger("FightTakeReward03");
            a.FightWeekTime = q.GetString("FightWeekTime");
            a.Fight8pmTime = q.GetString("Fight8pmTime");
            a.dailyrewardday = q.GetInteger("DailyRewardDay");
            // Only 1 counts as taken.
            a.takedailyreward = q.GetInteger("TakeDailyReward") == 1;
            a.headicon = q.GetString("HeadIcon");
            a.logintime = q.GetString("LoginTime");
            a.current7daycat = q.GetInteger("Current7dayCat");
            a.onlinetime = q.GetInteger("OnlineTime");
            a.onlinerewardtakecount = q.GetInteger("OnlineRewardTakeCount");
            a.lastOnlineTime = q.GetString("LastOnlineTime");
            a.refreshticket = q.GetInteger("Refreshticket");
            // These times, and the card times below, go through ToTime, which parses with the
            // current culture, the same culture SaveCard writes them in.
            a.housetime = ToTime(q.GetString("HouseTime"));
            a.outsidetime = ToTime(q.GetString("OutsideTime"));
            a.mysterytime = ToTime(q.GetString("MysteryTime"));
            a.housegifttime = ToTime(q.GetString("HouseGiftTime"));
            // BattleMember stays as raw text; isOnBattle and DownBattleMember parse it each time
            // they are called.
            a.battlemember = q.GetString("BattleMember");
            a.guideList = IntList(q.GetString("Guide"));
            a.firstday = q.GetInteger("FirstDay");
            a.totalgoldfish = q.GetInteger("TotalGoldFish");
            a.eatnutcount = q.GetInteger("EatNutCount");
            a.feedcount = IntList(q.GetString("FeedCount"));
            a.gardenpiece = q.GetInteger("GardenPiece");
            a.indoorscene = q.GetInteger("IndoorScene");
            a.housename = q.GetString("HouseName");
            a.gardenExp = q.GetInteger("GardenExp");
            a.gardenerList = IntList(q.GetString("GardenerLV"));
            a.fisherList = IntList(q.GetString("FisherLV"));
            a.eggList = IntList(q.GetString("eggQuality"));
            a.eggCount = q.GetInteger("EggCount");
            a.LivenessTaken = IntList(q.GetString("LiveNessTaken"));
            // CleanCount and ResetCleanCount each hold one comma group per chapter, joined by '@',
            // and are read into dictionaries keyed from 1.
            a.cleancountList = CleanList(q.GetString("CleanCount"));
            a.resetcleancountList = CleanList(q.GetString("ResetCleanCount"));
            a.toy01count = q.GetInteger("Toy01Count");
            a.toy02count = q.GetInteger("Toy02Count");
            a.toy03count = q.GetInteger("Toy03Count");
            a.rope = q.GetInteger("Rope");
            a.totalmoney = q.GetInteger("TotalMoney");
            a.vip = q.GetInteger("VIP");
            a.monthcardtime = ToTime(q.GetString("MonthCardTime"));
            a.supermonthcardtime = ToTime(q.GetString("SuperMonthCardTime"));
            a.weekcardtime = ToTime(q.GetString("WeekCardTime"));
            a.superweekcardtime = ToTime(q.GetString("SuperWeekCardTime"));
            a.monthcount = q.GetInteger("MonthCount");
            a.supermonthcount = q.GetInteger("SuperMonthCount");
            a.firstcharge = IntList(q.GetString("FirstCharge"));
            a.cantakesinglegoldfish = IntList(q.GetString("CanTakeSingleGoldFish"));
            a.takesinglegoldfish = IntList(q.GetString("TakeSingleGoldFishGift"));
            a.totalgoldfishact = q.GetInteger("TotalGoldFishAct");
            a.actgiftbuy = IntList(q.GetString("ActGiftBuy"));
            a.gift01 = q.GetInteger("Gift01") == 1;
            a.gift02 = q.GetInteger("Gift02") == 1;
            a.soundon = q.GetInteger("SoundOn");
            a.musicon = q.GetInteger("MusicOn");
            // LevelReward is a flat list with three entries per chapter, read in slices by
            // GetLevelRewardBigLv.
            a.levelreward = IntList(q.GetString("LevelReward"));
        }
        q.Release();
        q = new SQLiteQuery(db, "SELECT * FROM Cat");
        while (q.Step())
        {
            CatSave c = new CatSave();
            c.id = q.GetInteger("ID");
            c.name = q.GetString("Name");
            c.lv = q.GetInteger("Lv");
            c.favor = q.GetInteger("Favor");
            c.friendshiplevel = q.GetInteger("FriendshipLevel");
            // SkillLevel, AddTotal, WinTotal and GameTotal are comma lists; AddCatTotalWin and
            // AddCatTotalGame change element 0 of the last two.
            c.skillslevel = IntList(q.GetString("SkillLevel"));
            c.add = IntList(q.GetString("AddTotal"));
            c.wintotal = IntList(q.GetString("WinTotal"));
            c.gametotal = IntList(q.GetString("GameTotal"));
            c.appear = q.GetInteger("Appear") == 1;
            catsavedata.catssave.Add(c);
        }
        q.Release();
        q = new SQLiteQuery(db, "SELECT * FROM Toy");
        while (q.Step())
        {
            ToySave t = new ToySave();
            t.id = q.GetInteger("ID");
            t.lv = q.GetInteger("Lv");
            t.skillid = q.GetInteger("SkillID");
            catsavedata.toysave.Add(t);
        }
        q.Release();
        q = new SQLiteQuery(db, "SELECT * FROM Furniture");
        while (q.Step())
        {
            FurnitureSave f = new FurnitureSave();
            f.id = q.GetInteger("ID");
            f.lv = q.GetInteger("Lv");
            catsavedata.furnituresave.Add(f);
        }
        q.Release();
        q = new SQLiteQuery(db, "SELECT * FROM Nut");
        while (q.Step())
        {
            NutSave n = new NutSave();
            n.id = q.GetInteger("ID");
            n.count = q.GetInteger("Count");
            catsavedata.nutssave.Add(n);
        }
        q.Release();
        q = new SQLiteQuery(db, "SELECT * FROM DailyBag");
        while (q.Step())
        {
            DailyBagSave d = new DailyBagSave();
            d.id = q.GetInteger("ID");
            d.currentcount = q.GetInteger("CurrentCount");
            d.taken = q.GetInteger("Taken");
            catsavedata.dailybagssave.Add(d);
        }
        q.Release();
        q = new SQLiteQuery(db, "SELECT * FROM AchieveBag");
        while (q.Step())
        {
            AchieveBagSave d = new AchieveBagSave();
            d.id = q.GetInteger("ID");
            d.currentcount = q.GetInteger("CurrentCount");
            d.taken = q.GetInteger("Taken");
            catsavedata.achievebagssave.Add(d);
        }
        q.Release();
        q = new SQLiteQuery(db, "SELECT * FROM SceneBag");
        while (q.Step())
        {
            SceneBagSave s = new SceneBagSave();
            s.id = q.GetInteger("ID");
            s.hasbuy = q.GetInteger("hasbuy");
            catsavedata.scenebagsaves.Add(s);
        }
        q.Release();
        q = new SQLiteQuery(db, "SELECT * FROM MysterySave");
        while (q.Step())
        {
            MysterySave m = new MysterySave();
            m.id = q.GetInteger("ID");
            m.hasBuy = q.GetInteger("hasbuy");
            m.targetid = q.GetInteger("TargetID");
            catsavedata.mysterysave.Add(m);
        }
        q.Release();
        q = new SQLiteQuery(db, "SELECT * FROM Send");
        while (q.Step())
        {
            SendSave s = new SendSave();
            s.id = q.GetInteger("id");
            // The Send times are kept as raw strings and do not go through ToTime.
            s.starttime = q.GetString("start_time");
            s.appeartime = q.GetString("appear_time");
            s.cat = q.GetString("Cat");
            s.skill1 = q.GetString("Skill1");
            s.skill2 = q.GetString("Skill2");
            catsavedata.sendList.Add(s);
        }
        q.Release();
        // Each row stays until DeletePayStr removes it by OrderIDStr.
        q = new SQLiteQuery(db, "SELECT * FROM PayStrList");
        while (q.Step())
        {
            paystrInfo p = new paystrInfo();
            p.orderid = q.GetString("OrderIDStr");
            p.propid = q.GetString("PropID");
            p.count = q.GetInteger("Count");
            catsavedata.paystrList.Add(p);
        }
        q.Release();
        q = new SQLiteQuery(db, "SELECT * FROM FightLevel");
        while (q.Step())
        {
            FightLevelSave f = new FightLevelSave();
            f.id = q.GetInteger("ID");
            f.personality = (Personality)q.GetInteger("Personality");
            f.lv = q.GetInteger("Lv");
            catsavedata.fightlevelssave.Add(f);
        }
        q.Release();
        q = new SQLiteQuery(db, "SELECT * FROM Garden");
        while (q.Step())
        {
            GardenSave g = new GardenSave();
            g.id = q.GetInteger("ID");
            g.treeid = q.GetInteger("TreeID");
            // Garden start times go through ToTime, like the account times.
            g.starttime = ToTime(q.GetString("StartTime"));
            catsavedata.gardensave.Add(g);
        }
        q.Release();
        db.Close();
        // As with initlocal, initsave turns true only when every save table has been read.
        initsave = true;
    }

    /// <summary>
    /// Runs the whole script of StreamingAssets/sqlfile into file when file is not there yet.
    /// </summary>
    void MakeDataBase(string file, string sqlfile)
    {
        // Any existing file at that path, even an empty one, counts as built and is left alone.
        if (File.Exists(Path.Combine(persistendatapath, file)))
        {
            return;
        }
        db.Open(file);
        // The whole script is read from the streaming assets and passed as one query, so it must
        // be ready to run as it stands; Step is called once on it.
        SQLiteQuery q = new SQLiteQuery(db, File.ReadAllText(BundleDatePath(sqlfile)));
        q.Step();
        q.Release();
        db.Close();
    }

    /// <summary>
    /// Parses "3,0,7" into [3, 0, 7]; null or empty gives an empty list, while an empty item, as in
    /// "3,,7", makes int.Parse throw FormatException.
    /// </summary>
    static List<int> IntList(string s)
    {
        List<int> list = new List<int>();
        if (string.IsNullOrEmpty(s))
        {
            return list;
        }
        foreach (string item in s.Split(','))
        {
            list.Add(int.Parse(item));
        }
        return list;
    }

    /// <summary>
    /// The inverse of IntList: [3, 0, 7] becomes "3,0,7", and an empty list becomes "", which
    /// IntList reads back as an empty list.
    /// </summary>
    static string IntString(List<int> list)
    {
        return string.Join(",", list);
    }

    /// <summary>
    /// Each ';' item needs at least three numbers: type, target id and count. A fourth sets rand,
    /// and any more are ignored; "2,0,100" gives type 2, target 0 and count 100, with rand left
    /// unset.
    /// </summary>
    static List<rewardInfo> RewardList(string s)
    {
        List<rewardInfo> list = new List<rewardInfo>();
        foreach (string item in s.Split(';'))
        {
            List<int> v = IntList(item);
            rewardInfo r = new rewardInfo();
            r.type = (RewardType)v[0];
            r.targetid = v[1];
            r.count = v[2];
            if (v.Count > 3)
            {
                r.rand = v[3];
            }
            list.Add(r);
        }
        return list;
    }

    static string RewardString(List<rewardInfo> list)
    {
        List<string> items = new List<string>();
        foreach (rewardInfo r in list)
        {
            // rand is always written as the fourth number, so a reward comes back from RewardList
            // with the same rand it had.
            items.Add((int)r.type + "," + r.targetid + "," + r.count + "," + r.rand);
        }
        return string.Join(";", items);
    }

    /// <summary>
    /// The six chapters' ten counts, "a,b,...@a,b,...", by chapter 1..6 as resetClean writes them.
    /// </summary>
    static Dictionary<int, List<int>> CleanList(string s)
    {
        // "5,5,3@5,5,5" becomes {1: [5,5,3], 2: [5,5,5]}; group i goes under key i + 1 so keys
        // match the 1-based chapter numbers, and an empty string gives {1: []}.
        Dictionary<int, List<int>> dic = new Dictionary<int, List<int>>();
        string[] groups = s.Split('@');
        for (int i = 0; i < groups.Length; i++)
        {
            dic.Add(i + 1, IntList(groups[i]));
        }
        return dic;
    }

    /// <summary>
    /// Keys are read from 1 to Count in order, so the dictionary must hold exactly the keys 1..n,
    /// as CleanList builds it; a gap throws KeyNotFoundException.
    /// </summary>
    static string CleanString(Dictionary<int, List<int>> dic)
    {
        List<string> groups = new List<string>();
        for (int i = 1; i <= dic.Count; i++)
        {
            groups.Add(IntString(dic[i]));
        }
        return string.Join("@", groups);
    }

    /// <summary>
    /// A saved time; an empty or unreadable one is DateTime.MinValue, long past.
    /// </summary>
    static DateTime ToTime(string s)
    {
        DateTime d;
        // When parsing fails, TryParse sets d to default(DateTime), which equals
        // DateTime.MinValue, so its bool result is not needed.
        DateTime.TryParse(s, out d);
        return d;
    }

    /// <summary>
    /// Writes one column of the single Account row.
    /// </summary>
    void SaveAccount(string column, int value)
    {
        db.Open(saveData);
        // The UPDATE has no WHERE, so it sets the column on every Account row, which matches the
        // single-row table. The column name is pasted into the SQL and must be a real column; the
        // value is bound as a parameter.
        SQLiteQuery query = new SQLiteQuery(db, "UPDATE Account SET " + column + "=(?)");
        query.Bind(value);
        query.Step();
        query.Release();
        db.Close();
    }

    void SaveAccount(string column, string value)
    {
        db.Open(saveData);
        // Same statement as the int overload, binding a text value.
        SQLiteQuery query = new SQLiteQuery(db, "UPDATE Account SET " + column + "=(?)");
        query.Bind(value);
        query.Step();
        query.Release();
        db.Close();
    }

    /// <summary>
    /// Adopted cats, those above level 0.
    /// </summary>
    public int GetCatCount()
    {
        return GetHaveCat();
    }

    public int GetHighestCatLv()
    {
        // Starts at 0, so with no saved cats the result is 0.
        int lv = 0;
        foreach (CatSave save in catsavedata.catssave)
        {
            if (save.lv > lv)
            {
                lv = save.lv;
            }
        }
        return lv;
    }

    public int GetVIPLevel()
    {
        return catsavedata.account.vip;
    }

    /// <summary>
    /// The VIP level is the number of VIPData.vipmoney steps the money paid has reached.
    /// </summary>
    public void SetVIPLevel()
    {
        // Every threshold reached counts, whatever its place in the list: with vipmoney [6, 30,
        // 98] and totalmoney 50, two steps pass and vip becomes 2. Both memory and the VIP column
        // are updated.
        int vip = 0;
        foreach (int money in VIPData.GetInstance().vipmoney)
        {
            if (catsavedata.account.totalmoney >= money)
            {
                vip++;
            }
        }
        catsavedata.account.vip = vip;
        SaveAccount("VIP", vip);
    }

    public ToySave GetToySave(int id)
    {
        // The first save with a matching id is returned. An unknown id gives a new ToySave that is
        // in no list, so changes made to it are not kept in catsavedata.
        foreach (ToySave save in catsavedata.toysave)
        {
            if (save.id == id)
            {
                return save;
            }
        }
        return new ToySave();
    }

    /// <summary>
    /// The save of a cat, or a new one with id 0 (an empty team slot) when there is none.
    /// </summary>
    public CatSave GetCatSave(int id)
    {
        // As with toys, the new CatSave for an unknown id belongs to no list.
        foreach (CatSave save in catsavedata.catssave)
        {
            if (save.id == id)
            {
                return save;
            }
        }
        return new CatSave();
    }

    public bool isOnBattle(int catid)
    {
        // Each slot is parsed and compared. Empty slots are 0, so isOnBattle(0) is true whenever
        // the team has an empty slot.
        foreach (string id in catsavedata.account.battlemember.Split(','))
        {
            if (int.Parse(id) == catid)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Empties the team slot of the cat (its id becomes 0).
    /// </summary>
    public void DownBattleMember(int catid)
    {
        // Example: "3,0,7,0,0" with catid 7 gives "3,0,0,0,0"; every matching slot is cleared, and
        // the number of slots stays the same.
        List<int> members = IntList(catsavedata.account.battlemember);
        for (int i = 0; i < members.Count; i++)
        {
            if (members[i] == catid)
            {
                members[i] = 0;
            }
        }
        // SetBattleMember updates both the in-memory text and the BattleMember column.
        SetBattleMember(IntString(members));
    }

    /// <summary>
    /// The team sent to the match: five cat ids, 0 for an empty slot.
    /// </summary>
    public void SetBattleMember(string members)
    {
        // Stored as given; isOnBattle later parses every entry as an integer, so the text must be
        // a comma list of ids.
        catsavedata.account.battlemember = members;
        SaveAccount("BattleMember", members);
    }

    public void AddSilverFish(int count)
    {
        // The count is added as given, so a negative count takes away; the new total is then
        // written to its column, as in the three methods below.
        catsavedata.account.silverfish += count;
        SaveAccount("SilverFish", catsavedata.account.silverfish);
    }

    public void AddEggTicket(int count)
    {
        catsavedata.account.eggticket += count;
        SaveAccount("EggTicket", catsavedata.account.eggticket);
    }

    public void AddGoldFish(int count)
    {
        catsavedata.account.goldfish += count;
        SaveAccount("GoldFish", catsavedata.account.goldfish);
    }

    public void AddCan(int count)
    {
        catsavedata.account.can += count;
        SaveAccount("Can", catsavedata.account.can);
    }

    /// <summary>
    /// Adds favor; each CatInfo.favor of it is a level, up to GameManager.catmaxlevel (where favor
    /// stays 0). A cat at level 0 that fills its favor reaches level 1: it is adopted. True when a
    /// level was gained.
    /// </summary>
    public bool AddCatFavor(int catid, int favor)
    {
        // Both lookups go by id. For a cat with no save row, GetCatSave returns a detached CatSave
        // and the UPDATE below matches no row.
        CatSave save = GetCatSave(catid);
        CatInfo info = GetCat(catid);
        bool levelup = false;
        save.favor += favor;
        // Trace: with info.favor 100 and the cat at lv 2 holding 80, adding 150 gives 230, then
        // 130 at lv 3, then 30 at lv 4, and the method returns true (when catmaxlevel is above 4).
        while (save.favor >= info.favor && save.lv < GameManager.catmaxlevel)
        {
            save.favor -= info.favor;
            save.lv++;
            levelup = true;
        }
        // At the cap any leftover favor is dropped, so a cat at the top level saves favor 0.
        if (save.lv >= GameManager.catmaxlevel)
        {
            save.favor = 0;
        }
        db.Open(saveData);
        // Lv and Favor go in one UPDATE keyed by ID; the binds follow the placeholder order lv,
        // favor, catid.
        SQLiteQuery query = new SQLiteQuery(db, "UPDATE Cat SET Lv=(?),Favor=(?) WHERE ID=(?)");
        query.Bind(save.lv);
        query.Bind(save.favor);
        query.Bind(catid);
        query.Step();
        query.Release();
        db.Close();
        return levelup;
    }

    public FurnitureSave GetFurnitureSave(int id)
    {
        // An unknown id gives a new FurnitureSave that is in no list.
        foreach (FurnitureSave save in catsavedata.furnituresave)
        {
            if (save.id == id)
            {
                return save;
            }
        }
        return new FurnitureSave();
    }

    public void SetFurnitureLevel(int id, int lv)
    {
        // The level is set in memory first, then in the Furniture row. For an id with no save, the
        // memory change goes to a detached object and the UPDATE changes nothing.
        GetFurnitureSave(id).lv = lv;
        db.Open(saveData);
        SQLiteQuery query = new SQLiteQuery(db, "UPDATE Furniture SET Lv=(?) WHERE ID=(?)");
        query.Bind(lv);
        query.Bind(id);
        query.Step();
        query.Release();
        db.Close();
    }

    public bool hasToy(int id)
    {
        // True only when the toy's saved level is above 0.
        return GetToySave(id).lv > 0;
    }

    public void SetToyLevel(int id, int lv)
    {
        // Works like SetFurnitureLevel, on the Toy table.
        GetToySave(id).lv = lv;
        db.Open(saveData);
        SQLiteQuery query = new SQLiteQuery(db, "UPDATE Toy SET Lv=(?) WHERE ID=(?)");
        query.Bind(lv);
        query.Bind(id);
        query.Step();
        query.Release();
        db.Close();
    }

    /// <summary>
    /// Writes the three toy counts and the rope after the caller changed them.
    /// </summary>
    public void AddToys()
    {
        db.Open(saveData);
        // All four columns in one statement with no WHERE, bound in placeholder order from the
        // current in-memory values.
        SQLiteQuery query = new SQLiteQuery(db, "UPDATE Account SET Toy01Count=(?),Toy02Count=(?),Toy03Count=(?),Rope=(?)");
        query.Bind(catsavedata.account.toy01count);
        query.Bind(catsavedata.account.toy02count);
        query.Bind(catsavedata.account.toy03count);
        query.Bind(catsavedata.account.rope);
        query.Step();
        query.Release();
        db.Close();
    }

    /// <summary>
    /// Sweeps left today on a level of chapter biglv. (levelid - 1) % 10 is the level's place in
    /// its chapter, for an absolute id (11..20 in chapter 2) and for 1..10 alike.
    /// </summary>
    public int getCleanCount(int biglv, int levelid)
    {
        // levelid 14 and levelid 4 both give index 3. biglv must be a key of the dictionary (a
        // 1-based chapter) or a KeyNotFoundException follows, and the index must fall inside that
        // chapter's list.
        return catsavedata.account.cleancountList[biglv][(levelid - 1) % 10];
    }

    /// <summary>
    /// Resets bought today on a level, indexed as getCleanCount.
    /// </summary>
    public int getResetCleanCount(int biglv, int levelid)
    {
        return catsavedata.account.resetcleancountList[biglv][(levelid - 1) % 10];
    }

    public void setCleanCount(int biglv, int levelid, int count)
    {
        // The one count changes in memory, and the whole dictionary is written back through
        // CleanString to the CleanCount column.
        catsavedata.account.cleancountList[biglv][(levelid - 1) % 10] = count;
        SaveAccount("CleanCount", CleanString(catsavedata.account.cleancountList));
    }

    public void setResetCleanCount(int biglv, int levelid, int count)
    {
        // Likewise for resets: one entry changes and the whole ResetCleanCount text is rewritten.
        catsavedata.account.resetcleancountList[biglv][(levelid - 1) % 10] = count;
        SaveAccount("ResetCleanCount", CleanString(catsavedata.account.resetcleancountList));
    }

    /// <summary>
    /// Sweeps left today of GetVipBattleCount. A level spends one of its 5 with each sweep and a
    /// reset gives it 5 again, and resetClean starts every day at 5 and 0 resets, so a level has
    /// used 5 * resets + 5 - count today.
    /// </summary>
    public int getCleanCanUseCountToday()
    {
        int used = 0;
        foreach (KeyValuePair<int, List<int>> chapter in catsavedata.account.cleancountList)
        {
            for (int i = 0; i < chapter.Value.Count; i++)
            {
                // Example: at VIP 1 the limit is 40. A level at count 2 after one reset has used 5
                // * 1 + 5 - 2 = 8, and an untouched level adds 5 * 0 + 5 - 5 = 0, so 32 are left.
                used += 5 * catsavedata.account.resetcleancountList[chapter.Key][i] + 5 - chapter.Value[i];
            }
        }
        // Math.Max keeps the result at 0 or above, even when more sweeps were used than the limit.
        return Math.Max(0, GetVipBattleCount() - used);
    }

    /// <summary>
    /// Sweeps a day: 30, and 10 more for each VIP level.
    /// </summary>
    public int GetVipBattleCount()
    {
        // VIP 3 gives 30 + 30 = 60.
        return 30 + GetVIPLevel() * 10;
    }

    /// <summary>
    /// The three star chests of chapter biglv, 1 when claimed.
    /// </summary>
    public List<int> GetLevelRewardBigLv(int biglv)
    {
        // Chapter 2 reads entries 3, 4 and 5. GetRange returns a new list, so changes to it are
        // not saved; use SetLevelRewardBigLv to mark a chest.
        return catsavedata.account.levelreward.GetRange((biglv - 1) * 3, 3);
    }

    /// <summary>
    /// Marks star chest index (0..2) of chapter biglv claimed.
    /// </summary>
    public void SetLevelRewardBigLv(int biglv, int index)
    {
        // Chapter 2 with index 1 sets entry 4, then the whole list is written to LevelReward.
        catsavedata.account.levelreward[(biglv - 1) * 3 + index] = 1;
        SaveAccount("LevelReward", IntString(catsavedata.account.levelreward));
    }

    public void DeletePayStr(string orderid)
    {
        // Only the first matching entry leaves the list in memory. The DELETE below removes every
        // row with that order id, and it runs even when nothing matched in memory.
        for (int i = 0; i < catsavedata.paystrList.Count; i++)
        {
            if (catsavedata.paystrList[i].orderid == orderid)
            {
                catsavedata.paystrList.RemoveAt(i);
                break;
            }
        }
        db.Open(saveData);
        SQLiteQuery query = new SQLiteQuery(db, "DELETE FROM PayStrList WHERE OrderIDStr=(?)");
        query.Bind(orderid);
        query.Step();
        query.Release();
        db.Close();
    }

    /// <summary>
    /// Adds rmb to the money paid in all.
    /// </summary>
    public void SetTotalMoneyCount(int rmb)
    {
        // VIP is not recomputed here; SetVIPLevel reads totalmoney, so it has to run after this
        // call for the level to follow the new total.
        catsavedata.account.totalmoney += rmb;
        SaveAccount("TotalMoney", catsavedata.account.totalmoney);
    }

    /// <summary>
    /// Adds to the goldfish bought during the cumulative promotion.
    /// </summary>
    public void SetTotalGoldFishAct(int count)
    {
        catsavedata.account.totalgoldfishact += count;
        SaveAccount("TotalGoldFishAct", catsavedata.account.totalgoldfishact);
    }

    public void SetTotalGoldFishActZero()
    {
        // Clears both memory and the column.
        catsavedata.account.totalgoldfishact = 0;
        SaveAccount("TotalGoldFishAct", 0);
    }

    /// <summary>
    /// Records that the shop item has been bought, so it is no longer a first charge.
    /// </summary>
    public void BuyTheFirstCharge(int propid)
    {
        // A propid already listed is ignored, so the list holds each item once.
        if (catsavedata.account.firstcharge.Contains(propid))
        {
            return;
        }
        catsavedata.account.firstcharge.Add(propid);
        SaveAccount("FirstCharge", IntString(catsavedata.account.firstcharge));
    }

    /// <summary>
    /// A card runs 30 (month) or 7 (week) days from now, or that much longer when it is still
    /// running; its daily claims grow alike.
    /// </summary>
    public void SetMouthCardEndTime()
    {
        // CardCount must run before CardEnd: both compare the old end time with now, and once
        // CardEnd has moved the end forward the card would always look running.
        catsavedata.account.monthcount = CardCount(catsavedata.account.monthcardtime, catsavedata.account.monthcount, 30);
        catsavedata.account.monthcardtime = CardEnd(catsavedata.account.monthcardtime, 30);
        SaveCard("MonthCardTime", catsavedata.account.monthcardtime, "MonthCount", catsavedata.account.monthcount);
    }

    public void SetSuperMonthCardEndTime()
    {
        catsavedata.account.supermonthcount = CardCount(catsavedata.account.supermonthcardtime, catsavedata.account.supermonthcount, 30);
        catsavedata.account.supermonthcardtime = CardEnd(catsavedata.account.supermonthcardtime, 30);
        SaveCard("SuperMonthCardTime", catsavedata.account.supermonthcardtime, "SuperMonthCount", catsavedata.account.supermonthcount);
    }

    public void SetWeekCardEndTime()
    {
        catsavedata.account.monthcount = CardCount(catsavedata.account.weekcardtime, catsavedata.account.monthcount, 7);
        catsavedata.account.weekcardtime = CardEnd(catsavedata.account.weekcardtime, 7);
        SaveCard("WeekCardTime", catsavedata.account.weekcardtime, "MonthCount", catsavedata.account.monthcount);
    }

    public void SetSuperWeekCardEndTime()
    {
        catsavedata.account.supermonthcount = CardCount(catsavedata.account.superweekcardtime, catsavedata.account.supermonthcount, 7);
        catsavedata.account.superweekcardtime = CardEnd(catsavedata.account.superweekcardtime, 7);
        SaveCard("SuperWeekCardTime", catsavedata.account.superweekcardtime, "SuperMonthCount", catsavedata.account.supermonthcount);
    }

    static DateTime CardEnd(DateTime end, int days)
    {
        // Example: an end 5 days ahead plus 30 days gives 35 days from now; an end already passed,
        // or MinValue for a card never bought, gives now plus 30.
        DateTime now = GetSeverTime.GetInstance().GetTime();
        return (end >= now ? end : now).AddDays(days);
    }

    static int CardCount(DateTime end, int count, int days)
    {
        // Still running with 12 left and 30 added gives 42; expired gives 30, and the old count is
        // dropped.
        return end >= GetSeverTime.GetInstance().GetTime() ? count + days : days;
    }

    void SaveCard(string timecolumn, DateTime end, string countcolumn, int count)
    {
        db.Open(saveData);
        // Both columns go in one UPDATE with no WHERE. The time is written with DateTime.ToString
        // in the current culture, the form ToTime parses when the save is loaded.
        SQLiteQuery query = new SQLiteQuery(db, "UPDATE Account SET " + timecolumn + "=(?)," + countcolumn + "=(?)");
        query.Bind(end.ToString());
        query.Bind(count);
        query.Step();
        query.Release();
        db.Close();
    }

    public DateTime GetMouthCardTime()
    {
        return catsavedata.account.monthcardtime;
    }

    public DateTime GetSuperMonthCatdTime()
    {
        return catsavedata.account.supermonthcardtime;
    }

    public DateTime GetWeekCardTime()
    {
        return catsavedata.account.weekcardtime;
    }

    public DateTime GetSuperWeekCardTime()
    {
        return catsavedata.account.superweekcardtime;
    }

    public void SetmonthCount(int count)
    {
        // The count is replaced, not added to, in memory and in MonthCount.
        catsavedata.account.monthcount = count;
        SaveAccount("MonthCount", count);
    }

    public void SetsupermonthCount(int count)
    {
        catsavedata.account.supermonthcount = count;
        SaveAccount("SuperMonthCount", count);
    }

    /// <summary>
    /// Marks single recharge item index (1..21) bought this week.
    /// </summary>
    public void BuyCanTakeSingleGoldFish(int index)
    {
        // index 1 sets entry 0; index must fall within the list loaded from CanTakeSingleGoldFish.
        catsavedata.account.cantakesinglegoldfish[index - 1] = 1;
        SaveAccount("CanTakeSingleGoldFish", IntString(catsavedata.account.cantakesinglegoldfish));
    }

    public void SetCanTakeSingleGoldFish()
    {
        // Every flag is cleared, the list keeps its length, and the list is written back.
        ClearFlags(catsavedata.account.cantakesinglegoldfish);
        SaveAccount("CanTakeSingleGoldFish", IntString(catsavedata.account.cantakesinglegoldfish));
    }

    public void SetTakeSingleGoldFishGift()
    {
        ClearFlags(catsavedata.account.takesinglegoldfish);
        SaveAccount("TakeSingleGoldFishGift", IntString(catsavedata.account.takesinglegoldfish));
    }

    static void ClearFlags(List<int> list)
    {
        // Zeroes in place, so the list object held by the account keeps its identity and length.
        for (int i = 0; i < list.Count; i++)
        {
            list[i] = 0;
        }
    }

    public void SetActGiftBuy(string giftBuy)
    {
        // The parsed list goes to memory and the raw string goes unchanged to the column, so
        // giftBuy must be a comma list of integers.
        catsavedata.account.actgiftbuy = IntList(giftBuy);
        SaveAccount("ActGiftBuy", giftBuy);
    }

    public void SetGift01(bool b)
    {
        catsavedata.account.gift01 = b;
        // true is saved as 1 and false as 0; LoadSaveData reads only 1 as true.
        SaveAccount("Gift01", b ? 1 : 0);
    }

    public void SetGift02(bool b)
    {
        catsavedata.account.gift02 = b;
        SaveAccount("Gift02", b ? 1 : 0);
    }

    public bool isHaveTableInTheSaveData(string table)
    {
        db.Open(saveData);
        SQLiteQuery query = new SQLiteQuery(db, "SELECT name FROM sqlite_master WHERE type='table' AND name=(?)");
        query.Bind(table);
        // Step returns true when sqlite_master has a row naming that table, so the result says
        // whether the table exists.
        bool have = query.Step();
        query.Release();
        db.Close();
        return have;
    }

    public void DeleteTableInTheSaveData(string table)
    {
        db.Open(saveData);
        // The name is pasted into the SQL rather than bound; IF EXISTS means a missing table
        // raises no error.
        SQLiteQuery query = new SQLiteQuery(db, "DROP TABLE IF EXISTS " + table);
        query.Step();
        query.Release();
        db.Close();
    }

    /// <summary>
    /// One row a promotion tier: its conditions "a,b" and its reward lists joined by '|'.
    /// </summary>
    public void CreatLocalActivityTable()
    {
        db.Open(saveData);
        // IF NOT EXISTS makes repeat calls harmless and leaves an existing table and its rows in
        // place.
        SQLiteQuery query = new SQLiteQuery(db, "CREATE TABLE IF NOT EXISTS LocalActivity(name TEXT, type INTEGER, id INTEGER, status INTEGER, conditions TEXT, rewardList TEXT, start_time TEXT, end_time TEXT)");
        query.Step();
        query.Release();
        db.Close();
    }

    /// <summary>
    /// The table is made again first: a failed load drops it before the rows are written anew.
    /// </summary>
    public void InsertLocalActivityTable(ActivityList activity)
    {
        CreatLocalActivityTable();
        List<string> rewards = new List<string>();
        // Each reward list becomes its ';' form, and the lists are joined by '|' below, the split
        // TryLoadLocalActivityTable reverses.
        foreach (List<rewardInfo> list in activity.rewardList)
        {
            rewards.Add(RewardString(list));
        }
        db.Open(saveData);
        // Eight placeholders, bound in column order; conditions go as a comma list.
        SQLiteQuery query = new SQLiteQuery(db, "INSERT INTO LocalActivity(name,type,id,status,conditions,rewardList,start_time,end_time) VALUES(?,?,?,?,?,?,?,?)");
        query.Bind(activity.name);
        query.Bind(activity.type);
        query.Bind(activity.id);
        query.Bind(activity.status);
        query.Bind(IntString(activity.conditions));
        query.Bind(string.Join("|", rewards));
        query.Bind(activity.start_time);
        query.Bind(activity.end_time);
        query.Step();
        query.Release();
        db.Close();
    }

    /// <summary>
    /// Fills lists with the saved tiers, the rows of one type and name merged into one entry with
    /// parallel conditions and rewards (as LocalActivityData builds them), keyed 0..n-1. False
    /// when nothing is saved.
    /// </summary>
    public bool TryLoadLocalActivityTable(Dictionary<int, ActivityList> lists)
    {
        // lists is cleared first, so keys restart at 0 and the result reflects only what the table
        // holds.
        lists.Clear();
        db.Open(saveData);
        SQLiteQuery q = new SQLiteQuery(db, "SELECT * FROM LocalActivity");
        while (q.Step())
        {
            ActivityList a = new ActivityList();
            a.name = q.GetString("name");
            a.type = q.GetInteger("type");
            a.id = q.GetInteger("id");
            a.status = q.GetInteger("status");
            a.conditions = IntList(q.GetString("conditions"));
            a.rewardList = new List<List<rewardInfo>>();
            // The '|' split gives one part per reward list, each parsed by RewardList.
            foreach (string list in q.GetString("rewardList").Split('|'))
            {
                a.rewardList.Add(RewardList(list));
            }
            a.start_time = q.GetString("start_time");
            a.end_time = q.GetString("end_time");
            bool merged = false;
            // Keys are always 0..Count-1, because new entries are added under lists.Count, so
            // lists[j] reaches every entry.
            for (int j = 0; j < lists.Count; j++)
            {
                ActivityList ac = lists[j];
                // Example: two rows of one type and name, with conditions "100" and "300", become
                // one entry with conditions [100, 300], two reward lists, and the larger of the
                // two ids.
                if (ac.type == a.type && ac.name == a.name)
                {
                    ac.conditions.AddRange(a.conditions);
                    ac.rewardList.AddRange(a.rewardList);
                    if (a.id > ac.id)
                    {
                        ac.id = a.id;
                    }
                    // The merged entry is stored back under its key.
                    lists[j] = ac;
                    merged = true;
                    break;
                }
            }
            if (!merged)
            {
                lists.Add(lists.Count, a);
            }
        }
        q.Release();
        db.Close();
        return lists.Count > 0;
    }

    public void DeleteLocalActivityTable(int type)
    {
        db.Open(saveData);
        // Removes only the rows of that type; the table itself stays for later inserts.
        SQLiteQuery query = new SQLiteQuery(db, "DELETE FROM LocalActivity WHERE type=(?)");
        query.Bind(type);
        query.Step();
        query.Release();
        db.Close();
    }

    public int GetSoundOn()
    {
        return catsavedata.account.soundon;
    }

    public int GetMusicOn()
    {
        return catsavedata.account.musicon;
    }

    public void SetSoundOn()
    {
        // 1 - value turns 0 into 1 and 1 into 0; the new value is then saved.
        catsavedata.account.soundon = 1 - catsavedata.account.soundon;
        SaveAccount("SoundOn", catsavedata.account.soundon);
    }

    public void SetMusicOn()
    {
        catsavedata.account.musicon = 1 - catsavedata.account.musicon;
        SaveAccount("MusicOn", catsavedata.account.musicon);
    }

    /// <summary>
    /// Counts games the cat played (gametotal[0]).
    /// </summary>
    public void AddCatTotalGame(int catid, int count)
    {
        CatSave save = GetCatSave(catid);
        // gametotal must hold at least one entry; an empty GameTotal column leaves it empty and
        // this index fails. The whole list is written back, not just element 0.
        save.gametotal[0] += count;
        db.Open(saveData);
        SQLiteQuery query = new SQLiteQuery(db, "UPDATE Cat SET GameTotal=(?) WHERE ID=(?)");
        query.Bind(IntString(save.gametotal));
        query.Bind(catid);
        query.Step();
        query.Release();
        db.Close();
    }

    /// <summary>
    /// Counts games the cat won (wintotal[0]).
    /// </summary>
    public void AddCatTotalWin(int catid, int count)
    {
        CatSave save = GetCatSave(catid);
        // As with games, wintotal needs an element 0, and the whole WinTotal list is rewritten.
        save.wintotal[0] += count;
        db.Open(saveData);
        SQLiteQuery query = new SQLiteQuery(db, "UPDATE Cat SET WinTotal=(?) WHERE ID=(?)");
        query.Bind(IntString(save.wintotal));
        query.Bind(catid);
        query.Step();
        query.Release();
        db.Close();
    }

    /// <summary>
    /// Where a file of the streaming assets is.
    /// </summary>
    public string BundleDatePath(string file)
    {
        // MakeDataBase reads the SQL scripts from this path with File.ReadAllText.
        return Path.Combine(Application.streamingAssetsPath, file);
    }
}
