/*
 * Serves as the game's single data hub: `catdata` holds the loaded configuration tables and
 * `catsavedata` holds the player's save state. Most getters scan a table for the first match and
 * return a new default object on a miss; a few return null instead. The random pickers either
 * choose uniformly from a filtered list or build contiguous weighted intervals and roll
 * `UnityEngine.Random` against them. Every method that changes save state updates `catsavedata` in
 * memory first, then opens the `saveData` SQLite file, runs one parameterized statement, releases
 * it and closes the database. The database is therefore closed between calls.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using JsonFx.Json;

public partial class DataManager
{
    /// <summary>
    /// Created once when the type is first used. `GetInstance` hands back this same object every
    /// time, so all callers share one `catdata` and one `catsavedata`.
    /// </summary>
    private static DataManager _instance = new DataManager();
    public static string persistendatapath = string.Empty;

    public static DataManager GetInstance()
    {
        return _instance;
    }

    /// <summary>
    /// `catdata` is only read in this code, while `catsavedata` is changed by the send, egg,
    /// liveness and payment methods. Those methods keep the rows in `saveData` in step with it.
    /// </summary>
    public CatData catdata = new CatData();
    public CatSaveData catsavedata = new CatSaveData();
    /// <summary>
    /// One `SQLiteDB` handle serves every write. Each write opens `saveData`, runs one statement
    /// and closes the handle before it returns.
    /// </summary>
    SQLiteDB db = new SQLiteDB();
    private string dbName = "catData.db";
    private string saveData = "catSaveData.db";
    public bool initlocal = false;
    public bool initsave = false;
    private int lastonlinetime;
    private int AllLoyalAddpercent;
    public List<string> xingrongci = new List<string>();
    public List<string> mingxi = new List<string>();

    /// <summary>
    /// Returns the first mission config with this id. A miss yields a default `SendInfo`, so
    /// callers such as `isSendingCat` then read default field values, not null.
    /// </summary>
    public SendInfo getSendInfo(int id)
    {
        foreach (var item in catdata.sends)
        {
            if (item.id == id)
            {
                return item;
            }
        }
        return new SendInfo();
    }

    /// <summary>
    /// Picks uniformly among the matching candidates, so a lv-1 mission is as likely as a lv-3 one
    /// once both pass the cap.
    /// </summary>
    public SendInfo randSend(int type)
    {
        int maxlv = 1;
        int catcount = this.GetCatCount();
        int maxlevel = this.GetHighestCatLv();
        if (catcount < 13) maxlv = 1; else maxlv = 3;

        List<SendInfo> candidates = new List<SendInfo>();
        foreach (var item in catdata.sends)
        {
            if (item.missiontype == type && item.lv <= maxlv)
            {
                candidates.Add(item);
            }
        }
        // Throws when no mission of this type has lv within the cap, because Range(0, 0) returns 0
        // and candidates is then empty. The cap is lv 1 for fewer than 13 cats and lv 3 otherwise;
        // maxlevel is computed but not used in the filter.
        return candidates[UnityEngine.Random.Range(0, candidates.Count)];
    }

    public LiveNess GetLiveness(int id)
    {
        foreach (var item in catdata.liveness)
        {
            if (item.id == id)
            {
                return item;
            }
        }
        return new LiveNess();
    }


    /// <summary>
    /// Rejects a name made only of ' ' characters, which includes the empty string because the loop
    /// never runs and `isempty` stays true. It also rejects any name that contains a shielded word
    /// as a substring. Only the space character counts as blank, so a name of tabs passes the first
    /// check. `name` must not be null, since `name.Length` is read first.
    /// </summary>
    public bool GetNameCanUse(string name)
    {
        bool isempty = true;
        for (int i = 0; i < name.Length; i++)
        {
            // Concatenating a char with `string.Empty` turns it into a one-character string so it
            // can be compared with " ".
            if (name[i] + string.Empty != " ")
            {
                isempty = false;
            }
        }
        if (isempty)
        {
            return false;
        }
        foreach (var item in catdata.shieldName)
        {
            if (name.Contains(item))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Both `BigLv` and `neednum` must match. On a hit the config's own list object is returned, so
    /// changing it changes `catdata`. A miss returns a new empty list.
    /// </summary>
    public List<rewardInfo> GetLevelReward(int biglv, int neednum)
    {
        foreach (var item in catdata.levelrewards)
        {
            if (item.BigLv == biglv && item.neednum == neednum)
            {
                return item.rewardList;
            }
        }
        return new List<rewardInfo>();
    }


    /// <summary>
    /// Finds the first tier whose `needtime` is at or above the current online time. `index` counts
    /// the tiers skipped before it. Example: with tiers of 5 and 10 and an online time of 7, the
    /// first tier is skipped and the 10 tier is returned with `index` 1. Once the online time is
    /// past every tier, a default `OnlineRewardInfo` is returned.
    /// </summary>
    public OnlineRewardInfo getCurrentOnlineReward()
    {
        int index = 0;
        foreach (var item in catdata.onlinerewards)
        {
            if (item.needtime >= catsavedata.account.onlinetime)
            {
                // Only the first tier can be swapped. This happens while no online reward has been
                // taken yet and toy 4 is still unowned (lv 0). In that case a one-count toy-4
                // reward with the same `needtime` replaces the configured first reward.
                if (index == 0 &&
                    GetInstance().catsavedata.account.onlinerewardtakecount < index + 1
                    && GetInstance().GetToySave(4).lv == 0)
                {
                    OnlineRewardInfo toyReward = new OnlineRewardInfo();
                    toyReward.id = 1;
                    toyReward.rewardtype = RewardType.TOY;
                    toyReward.targetid = 4;
                    toyReward.needtime = item.needtime;
                    toyReward.count = 1;
                    return toyReward;
                }

                return item;
            }
            index++;
        }
        return new OnlineRewardInfo();
    }

    /// <summary>
    /// Builds the full tier list for display. It applies the same first-tier toy substitution as
    /// `getCurrentOnlineReward`, so the list and the current reward agree.
    /// </summary>
    public List<OnlineRewardInfo> getonlineRewardList()
    {
        List<OnlineRewardInfo> list = new List<OnlineRewardInfo>();
        int index = 0;
        foreach (var item in catdata.onlinerewards)
        {
            if (index == 0 && GetInstance().catsavedata.account.onlinerewardtakecount < index + 1
                    && GetInstance().GetToySave(4).lv == 0)
            {
                OnlineRewardInfo toyReward = new OnlineRewardInfo();
                toyReward.rewardtype = RewardType.TOY;
                toyReward.targetid = 4;
                toyReward.needtime = item.needtime;
                toyReward.count = 1;
                list.Add(toyReward);
                index++;
            }
            else
            {
                list.Add(item);
                index++;
            }
        }
        return list;
    }

    /// <summary>
    /// Starts from 8 slots and adds 2 for each owned toy (lv above 0). Example: 3 owned toys give 8
    /// + 6 = 14.
    /// </summary>
    public int getMaxPlayCatCount()
    {
        int count = 8;
        foreach (var item in catsavedata.toysave)
        {
            if (item.lv > 0) { count += 2; }
        }
        return count;
    }

    /// <summary>
    /// Runs a weighted draw over the lucky entries for this egg. Each entry gets the span [curr,
    /// x2), where x2 is its `random` weight plus a VIP bonus. `mu` is 5 on the internal network
    /// platform and 1 otherwise. Example with `mu` 1: an S entry of weight 100 at VIP 6 spans 100 +
    /// (int)(6 * 2.5) = 115. An SS entry of weight 10 at VIP 12 spans 10 + (12 - 5) * 2 = 24.
    /// </summary>
    public rewardInfo randomLuckyItem(int eggid)
    {
        LuckyInfo info = new LuckyInfo();
        Dictionary<randomInterval, LuckyInfo> dic = new Dictionary<randomInterval, LuckyInfo>();
        int curr = 0;
        for (int i = 0; i < catdata.luckys.Count; i++)
        {
            if (catdata.luckys[i].eggid == eggid)
            {
                randomInterval r = new randomInterval();
                r.x1 = curr;
                r.x2 = curr + catdata.luckys[i].random;

                int mu = 1;
                if (GameManager.IsInternalNetworkPlatform)
                {
                    mu = 5;
                }

                if (catdata.luckys[i].quality == CatQuality.SS)
                {

                    // For SS entries the bonus starts only above VIP 5: (vip − 5) per level for
                    // VIP 6 to 10, doubled above VIP 10. At VIP 5 or below, SS weights are
                    // unchanged.
                    if (GetInstance().GetVIPLevel() > 10)
                    {
                        r.x2 += (GetInstance().GetVIPLevel() - 5) * 2 * mu;
                    }
                    else if (GetInstance().GetVIPLevel() > 5)
                    {
                        r.x2 += (GetInstance().GetVIPLevel() - 5) * mu;
                    }
                }
                else if (catdata.luckys[i].quality == CatQuality.S)
                {
                    if (GetInstance().GetVIPLevel() > 4)
                    {
                        r.x2 += (int)(GetInstance().GetVIPLevel() * 2.5f * mu);
                    }
                    else
                    {
                        r.x2 += GetInstance().GetVIPLevel() * mu;
                    }
                }

                // An S-quality cat entry is dropped while fewer than 8 eggs have been opened.
                // Because `curr` is not advanced for it, it leaves no gap and cannot be drawn.
                if (catdata.luckys[i].rewardtype == RewardType.CAT &&
                    catdata.luckys[i].quality == CatQuality.S
                    && GetInstance().catsavedata.account.eggCount < 8)
                {
                    continue;
                }

                // `curr` moves only after the skip check, so the accepted spans stay contiguous
                // and `curr` ends as the total weight.
                curr = r.x2;
                dic.Add(r, catdata.luckys[i]);
            }
        }

        // `Range(int, int)` excludes its maximum, so the roll lies in [0, curr). If no entry
        // matched the egg, `dic` is empty and `info` stays a default `LuckyInfo`.
        int roll = UnityEngine.Random.Range(0, curr);

        // The loop does not stop at a hit, so if several spans claim the roll, the last one in
        // enumeration order wins.
        foreach (var item in dic)
        {
            if (item.Key.isIn(roll))
            {
                info = item.Value;
            }
        }

        rewardInfo reward = new rewardInfo();
        reward.type = info.rewardtype;
        reward.count = info.count;
        switch (info.rewardtype)
        {
            case RewardType.CAT:
                // Cats are drawn from open, non-maxed cats of exactly this quality. A result of 0
                // means none is available, and the reward becomes goldfish in an amount set by
                // quality. Otherwise `lv` records the chosen cat's current saved level.
                reward.targetid = randomCatByQuality(info.quality, false, false);
                if (reward.targetid == 0)
                {
                    reward.type = RewardType.GOLDFISH;
                    reward.count = GameManager.getreturnGoldFishByQuality(info.quality);
                }
                else
                {
                    reward.lv = this.GetCatSave(reward.targetid).lv;
                }
                break;
            // Other reward types keep the `targetid` from the default `rewardInfo`; only cats and
            // nuts get a drawn target.
            case RewardType.NUT:
                reward.targetid = randomNutByQuality(info.quality);
                break;
        }
        return reward;
    }

    /// <summary>
    /// Candidates are open cats below `GameManager.catmaxlevel`, or at any level when `canmaxlevel`
    /// is set. They must be of the same quality, or of a lower enum value when `under` is set. The
    /// pick is uniform. 0 is returned as the "no cat" value when the list is empty, and
    /// `randomLuckyItem` checks for it.
    /// </summary>
    public int randomCatByQuality(CatQuality quality, bool under, bool canmaxlevel)
    {
        List<int> curr = new List<int>();
        foreach (var item in catdata.catsinfo)
        {
            var c = GetCatSave(item.id);
            if (item.open)
            {
                if (c.lv < GameManager.catmaxlevel || canmaxlevel)
                {
                    if (quality == item.quality)
                    {
                        curr.Add(item.id);
                    }
                    else if (under)
                    {
                        if (quality > item.quality)
                        {
                            curr.Add(item.id);
                        }
                    }
                }
            }
        }
        if (curr.Count > 0)
            return curr[UnityEngine.Random.Range(0, curr.Count)];
        return 0;
    }

    /// <summary>
    /// Like `randomCatByQuality` with exact quality and no max-level cats, but a fixed set of cat
    /// ids is never eligible.
    /// </summary>
    public int randomCatByQualityMagic(CatQuality quality)
    {
        List<int> curr = new List<int>();
        foreach (var item in catdata.catsinfo)
        {
            var c = GetCatSave(item.id);
            if (item.open)
            {
                if (c.lv < GameManager.catmaxlevel && quality == item.quality
                    && item.id != 44 && item.id != 43
                    && item.id != 42 && item.id != 34 && item.id != 45 && item.id != 46 && item.id != 47
                    && item.id != 48)
                {
                    curr.Add(item.id);
                }
            }
        }
        if (curr.Count > 0)
            return curr[UnityEngine.Random.Range(0, curr.Count)];
        return 0;
    }


    /// <summary>
    /// Quality C always maps straight to nut 1. Other qualities pick uniformly among nuts of that
    /// quality, with ids 22 and 1 left out.
    /// </summary>
    private int randomNutByQuality(CatQuality quality)
    {
        if (quality == CatQuality.C)
            return 1;
        List<int> curr = new List<int>();
        foreach (var item in catdata.nutsinfo)
        {
            if (item.quality == quality && item.id != 22 && item.id != 1)
            {
                curr.Add(item.id);
            }
        }
        return curr[UnityEngine.Random.Range(0, curr.Count)];
    }

    public DailyRewardInfo getDailyRewardInfo(int id)
    {
        foreach (var item in catdata.dailyrewards)
        {
            if (item.id == id)
            {
                return item;
            }
        }
        return new DailyRewardInfo();
    }

    /// <summary>
    /// The tip pool depends only on cat count: step 1 below 5 cats, step 2 from 5 up. The result is
    /// an empty string when no tip has that step.
    /// </summary>
    public string getRandomTip()
    {
        int catcount = GetCatCount();
        int step = 1;
        if (catcount < 5)
            step = 1;
        else
            step = 2;
        List<string> list = new List<string>();
        foreach (var item in catdata.tips)
        {
            if (item.step == step)
            {
                list.Add(item.tip);
            }
        }

        if (list.Count > 0)
        {
            return list[UnityEngine.Random.Range(0, list.Count)];
        }
        return string.Empty;
    }

    /// <summary>
    /// Simulates `count` sweeps of a level. In every sweep each drop is rolled on its own: the roll
    /// is 1 to 100 and the drop succeeds when the roll is at most its `rand`, so `rand` acts as a
    /// percent chance. Example: `rand` 30 hits on rolls 1 to 30, which is 30%. The hits are then
    /// merged by type and target. If nothing dropped, a fallback is used instead.
    /// </summary>
    public List<rewardInfo> getCleanReward(FightLevelInfo level, int count)
    {
        rewardInfo firstr = new rewardInfo();
        rewardInfo cointr = new rewardInfo();
        List<rewardInfo> rewardList = new List<rewardInfo>();
        foreach (var item in catdata.fightlevelsinfo)
        {
            if (item == level)
            {
                // The first two drops are kept as the fallback, so a matched level needs at least
                // two entries in `dropList`.
                firstr = item.dropList[0];
                cointr = item.dropList[1];
                for (int i = 0; i < count; i++)
                {
                    for (int j = 0; j < item.dropList.Count; j++)
                    {
                        int roll = UnityEngine.Random.Range(1, 101);
                        if (roll <= item.dropList[j].rand)
                        {
                            rewardList.Add(item.dropList[j]);
                        }
                    }
                }
            }
        }

        //合并掉落物品

        List<rewardInfo> mergedList = new List<rewardInfo>();
        for (int i = 0; i < rewardList.Count; i++)
        {
            bool merged = false;
            for (int j = 0; j < mergedList.Count; j++)
            {
                if (mergedList[j].type == rewardList[i].type)
                {
                    if (mergedList[j].targetid == rewardList[i].targetid)
                    {
                        // A new object is built on merge instead of adding to `mergedList[j]`. The
                        // entries in `rewardList` are the config's own drop objects, and changing
                        // one in place would change `catdata`. The merged object carries only
                        // type, target and count.
                        rewardInfo r = new rewardInfo();
                        r.type = mergedList[j].type;
                        r.targetid = mergedList[j].targetid;
                        r.count = mergedList[j].count + rewardList[i].count;
                        mergedList[j] = r;
                        merged = true;
                        break;
                    }
                }
            }
            if (!merged)
            {
                mergedList.Add(rewardList[i]);
            }
        }

        // Guarantees a non-empty result: with no hits the first drop is given, and the second is
        // added too when more than 4 sweeps were run. If `level` matched no table entry, these are
        // default `rewardInfo` objects.
        if (mergedList.Count == 0)
        {
            mergedList.Add(firstr);
            if (count > 4)
            {
                mergedList.Add(cointr);
            }
        }

        return mergedList;
    }

    public FightLevelInfo getFightLevelInfo(int id, int lv)
    {
        foreach (var item in catdata.fightlevelsinfo)
        {
            if (item.id == id && item.lv == lv)
            {
                return item;
            }
        }
        return new FightLevelInfo();
    }




    /// <summary>
    /// Always returns exactly 5 `CatSave` slots, so positions line up with the level's five slots.
    /// A slot whose cat id is 0 or whose level is not positive stays a blank `CatSave`. The
    /// `catList`, `level`, `friendshiplevel` and `skilllvList` arrays must each have at least 5
    /// entries.
    /// </summary>
    public List<CatSave> getLevelCat(FightLevelInfo levelinfo)
    {
        List<CatSave> list = new List<CatSave>();
        int count = 5;

        for (int i = 0; i < count; i++)
        {
            CatSave sa = new CatSave();
            if (levelinfo.catList[i].id != 0 && levelinfo.level[i] > 0)
            {
                sa.friendshiplevel = levelinfo.friendshiplevel[i];
                sa.id = levelinfo.catList[i].id;
                sa.name = levelinfo.catList[i].catname;
                sa.lv = levelinfo.level[i];
                sa.friendshiplevel = levelinfo.friendshiplevel[i];

                // Skill levels are stored as comma-separated integers. Example: "1,3,2" becomes
                // [1, 3, 2]. Any non-numeric piece makes `int.Parse` throw.
                string[] skillLevels = levelinfo.skilllvList[i].Split(',');
                foreach (var item in skillLevels)
                {
                    sa.skillslevel.Add(int.Parse(item));
                }

                // Fills five zero bonus values so code that indexes `add` by stat finds an entry
                // for each.
                for (int j = 0; j < 5; j++)
                {
                    sa.add.Add(0);
                }
            }
            list.Add(sa);
        }

        return list;
    }


    public TreeInfo getTreeInfo(int id)
    {
        foreach (var item in catdata.treesinfo)
        {
            if (item.id == id)
            {
                return item;
            }
        }
        return new TreeInfo();
    }

    public Nut getNutInfo(int id)
    {
        foreach (var item in catdata.nutsinfo)
        {
            if (item.id == id)
            {
                return item;
            }
        }
        return new Nut();
    }

    public NutSave getNutSave(int id)
    {
        foreach (var item in catsavedata.nutssave)
        {
            if (item.id == id)
            {
                return item;
            }
        }
        return new NutSave();
    }

    public Nut getNutInfo(NutPersonality personal,CatQuality quality)
    {
        foreach (var item in catdata.nutsinfo)
        {
            if (item.personality == personal && item.quality == quality)
            {
                return item;
            }
        }
        return new Nut();
    }

    /// <summary>
    /// Always yields at least one nut. Each value in `randomcount` gives a separate chance at one
    /// extra nut, raised by `gardener.sleep`: a roll of 0 to 99 must fall below `item + sleep`.
    /// Example: `randomcount` [50, 20] with `sleep` 10 gives 60% and 30% chances, for 1 to 3 nuts.
    /// </summary>
    public List<Nut> getRandomNut(TreeInfo info, GardenerInfo gardener)
    {
        List<Nut> list = new List<Nut>();
        int nutCount = 1;
        foreach (var item in info.randomcount)
        {
            int extraRoll = UnityEngine.Random.Range(0, 100);
            if (extraRoll < item + gardener.sleep)
            {
                nutCount += 1;
            }
        }

        for (int i = 0; i < nutCount; i++)
        {
            // The personality is uniform over `randPersonality`, and is drawn for each nut
            // separately.
            NutPersonality personality = (NutPersonality)info.randPersonality[UnityEngine.Random.Range(0, info.randPersonality.Count)];
            Dictionary<randomInterval, NutRandomQuality> dic = new Dictionary<randomInterval, NutRandomQuality>();
            int curr = 0;

            // The index in `randQuality` is the `NutRandomQuality` value, and zero weights get no
            // span. Example: weights [50, 30, 20] give spans [0, 50), [50, 80) and [80, 100)
            // against a roll of 0 to 99.
            for (int ii = 0; ii < info.randQuality.Count; ii++)
            {
                if (info.randQuality[ii] == 0)
                    continue;

                randomInterval r = new randomInterval();
                r.x1 = curr;
                r.x2 = curr + info.randQuality[ii];
                curr = curr + info.randQuality[ii];
                dic.Add(r, (NutRandomQuality)ii);
            }
            int qualityRoll = UnityEngine.Random.Range(0, curr);
            foreach (var item in dic)
            {
                if (item.Key.isIn(qualityRoll))
                {
                    // Quality C ignores the drawn personality and always gives nut 1.
                    if (item.Value == NutRandomQuality.C)
                    {
                        list.Add(getNutInfo(1));
                        continue;
                    }

                    // Casting `NutRandomQuality` to `CatQuality` relies on the two enums sharing
                    // numeric values for the same quality.
                    list.Add(getNutInfo(personality, (CatQuality)item.Value));
                }
                else
                {
                    continue;
                }
            }
        }

        return list;
    }

    /// <summary>
    /// Reads the in-memory value only; nothing is loaded from the database here.
    /// </summary>
    public string GetLastOnlineTime()
    {
        return catsavedata.account.lastOnlineTime;
    }


    /// <summary>
    /// Only persists `catsavedata.account.lastOnlineTime`, so the caller sets that field first. The
    /// statement has no WHERE clause and so writes every row of `Account`.
    /// </summary>
    public void SetLastOnlineTime()
    {
        db.Open(saveData);
        SQLiteQuery qr = new SQLiteQuery(db, "UPDATE Account SET LastOnlineTime=(?)");
        qr.Bind(catsavedata.account.lastOnlineTime.ToString());
        qr.Step();
        qr.Release();
        db.Close();
    }

    public FisherInfo getFisherInfo(int id, int level)
    {
        foreach (var item in catdata.fishersinfo)
        {
            if (item.level == level && item.id == id)
            {
                return item;
            }
        }
        return new FisherInfo();
    }

    public GardenerInfo getGardenerInfo(int id, int level)
    {
        foreach (var item in catdata.gardenersinfo)
        {
            if (item.level == level && item.id == id)
            {
                return item;
            }
        }
        return new GardenerInfo();
    }

    public CatNeed GetCatNeed(CatNeedType cnt, int lv)
    {
        foreach (var item in catdata.catsneed)
        {
            if (item.id == (int)cnt && item.level == lv)
            {
                return item;
            }
        }
        return new CatNeed();
    }

    /// <summary>
    /// Without a level, this returns the first entry for the need type, so the result depends on
    /// table order.
    /// </summary>
    public CatNeed GetCatNeed(CatNeedType cnt)
    {
        foreach (var item in catdata.catsneed)
        {
            if (item.id == (int)cnt)
            {
                return item;
            }
        }
        return new CatNeed();
    }


    /// <summary>
    /// Friendship rows are keyed by the cat's quality number, not its id, so all cats of one
    /// quality share a row.
    /// </summary>
    public CatFriendShip GetCatFriendShip(CatInfo c, int lv)
    {
        foreach (var item in catdata.catsfriendship)
        {
            if (item.id == (int)c.quality && item.level == lv)
            {
                return item;
            }
        }
        return new CatFriendShip();
    }

    public CatSkillInfo GetCatSkill(int id)
    {
        foreach (var item in catdata.catskillsinfo)
        {
            if (item.id == id)
            {
                return item;
            }
        }
        return new CatSkillInfo();
    }


    public CatInfo GetCat(int id)
    {
        foreach (CatInfo item in catdata.catsinfo)
        {
            if (item.id == id)
            {
                return item;
            }
        }
        return new CatInfo();
    }


    /// <summary>
    /// Unlike most getters here, this returns null on a miss, and so do `GetMysterySave`,
    /// `GetDailySave`, `GetAchieveSave` and `GetAchieve`. Callers must check for null.
    /// </summary>
    public Mystery GetMystery(int id)
    {
        foreach (Mystery item in catdata.mysterys)
        {
            if (item.id == id)
            {
                return item;
            }
        }
        return null;
    }

    public MysterySave GetMysterySave(int id)
    {
        foreach (MysterySave item in this.catsavedata.mysterysave)
        {
            if (item.id == id)
            {
                return item;
            }
        }
        return null;
    }

    public DailyMission GetDailyMission(int id)
    {
        foreach (var item in catdata.dailymissons)
        {
            if (item.id == id)
            {
                return item;
            }
        }
        return new DailyMission();
    }

    public DailyBagSave GetDailySave(int id)
    {
        foreach (var item in catsavedata.dailybagssave)
        {
            if (item.id == id)
            {
                return item;
            }
        }
        return null;
    }

    public AchieveBagSave GetAchieveSave(int id)
    {
        foreach (var item in catsavedata.achievebagssave)
        {
            if (item.id == id)
            {
                return item;
            }
        }
        return null;
    }

    public Achievement GetAchieve(int id)
    {
        foreach (var item in catdata.achievements)
        {
            if (item.id == id)
            {
                return item;
            }
        }
        return null;
    }

    /// <summary>
    /// Builds a skill's description text around one percentage. Level 0 is treated as level 1. The
    /// first non-zero effect field, checked in the order shown, sets `per` = |base| + (level − 1) ×
    /// `add`. Example: `beautiful` −10, `add` 2 at level 3 gives 10 + 4 = 14, and the text reads
    /// note1 + "14%" + note2. The cat's stats are fetched only when it is owned (lv above 0).
    /// </summary>
    public string getCatskillNote(int catid, int id, int lv)
    {
        CatSave save = this.GetCatSave(catid);
        List<int> m = new List<int>();
        if (save.lv > 0)
        {
            m = this.getCatMoe(save);
        }
        int l = lv == 0 ? 1 : lv;
        CatSkillInfo si = this.GetCatSkill(id);
        float per = 0;
        int addfrac = 0;
        if (si.addall != 0)
        {
            per = Mathf.Abs(si.addall) + (l - 1) * (si.add);
            foreach (var item in m)
            {
                addfrac += item;
            }
            addfrac = Mathf.FloorToInt(addfrac * per * 0.01f);
        }
        else if (si.beautiful != 0)
        {
            // The single-stat branches read `m` in the order beautiful, handsome, cute, clever,
            // meek, at indexes 0 to 4.
            per = Mathf.Abs(si.beautiful) + (l - 1) * (si.add);
            if (m.Count > 0)
                addfrac = Mathf.FloorToInt(m[0] * per * 0.01f);
        }
        else if (si.handsome != 0)
        {
            per = Mathf.Abs(si.handsome) + (l - 1) * (si.add);
            if (m.Count > 0)
                addfrac = Mathf.FloorToInt(m[1] * per * 0.01f);
        }
        else if (si.cute != 0)
        {
            per = Mathf.Abs(si.cute) + (l - 1) * (si.add);
            if (m.Count > 0)
                addfrac = Mathf.FloorToInt(m[2] * per * 0.01f);
        }
        else if (si.clever != 0)
        {
            per = Mathf.Abs(si.clever) + (l - 1) * (si.add);
            if (m.Count > 0)
                addfrac = Mathf.FloorToInt(m[3] * per * 0.01f);
        }
        else if (si.meek != 0)
        {
            per = Mathf.Abs(si.meek) + (l - 1) * (si.add);
            if (m.Count > 0)
                addfrac = Mathf.FloorToInt(m[4] * per * 0.01f);
        }
        else if (si.addrandom != 0)
        {
            per = si.addrandom + (l - 1) * (si.add);
        }
        else if (si.nomagic != 0)
        {
            per = si.nomagic + (l - 1) * (si.add);
        }
        // `Mathf.Abs` here also covers the `addrandom` and `nomagic` branches, which do not take
        // the absolute value of their base.
        return si.note1 + Mathf.Abs(per) + "%" + si.note2;
    }

    public CatInfo GetCatByToy(int toyid)
    {
        foreach (var item in catdata.catsinfo)
        {
            if (item.toyid == toyid)
            {
                return item;
            }
        }
        return new CatInfo();
    }

    /// <summary>
    /// 获取最便宜的玩具模型的价格
    /// </summary>
    /// <returns></returns>
    public int GetToyPrice()
    {
        // 10000 is returned when the offered toy list is empty or every toy costs at least that
        // much.
        int price = 10000;
        foreach (var item in GetInstance().catsavedata.account.randomToys)
        {
            if (item.price < price) { price = item.price; }
        }
        return price;
    }

    /// <summary>
    /// 获取第一个未拥有家具的价格 -1表示没有了
    /// </summary>
    public int GetFurniturePrice()
    {
        // Walks the saved furniture in list order, so "first unowned" means first in
        // `furnitureSave` order, not cheapest.
        foreach (var item in this.catsavedata.furnituresave)
        {
            if (item.lv == 0)
            {
                FurnitureInfo info = GetFurniture(item.id);
                return info.price;
            }
        }
        return -1;
    }

    /// <summary>
    /// 获取一共有几个玩具
    /// </summary>
    /// <returns></returns>
    public int GetToyCount()
    {
        int count = 0;
        foreach (var item in this.catsavedata.toysave)
        {
            if (item.lv > 0)
            {
                count++;
            }
        }
        return count;
    }

    /// <summary>
    /// 获取一共有几个家具
    /// </summary>
    public int GetFurnitureCount()
    {
        int count = 0;
        foreach (var item in this.catsavedata.furnituresave)
        {
            if (item.lv > 0)
            {
                count++;
            }
        }
        return count;
    }

    public ToyInfo GetToy(int id)
    {
        foreach (ToyInfo item in catdata.toysinfo)
        {
            if (item.id == id)
            {
                return item;
            }
        }
        return new ToyInfo();
    }

    public ToySkillInfo GetToySkillInfo(int id)
    {
        foreach (ToySkillInfo item in catdata.toyskillsinfo)
        {
            if (item.id == id)
            {
                return item;
            }
        }
        return new ToySkillInfo();
    }

    public FurnitureInfo GetFurniture(int id)
    {
        foreach (FurnitureInfo item in catdata.furnitures)
        {
            if (item.id == id)
            {
                return item;
            }
        }
        return new FurnitureInfo();
    }

    /// <summary>
    /// 随机3个玩具(已拥有的玩具模型不在此内)
    /// </summary>
    /// <returns></returns>
    public List<ToyInfo> RandomToys()
    {
        // Candidates are unowned toys other than ids 1 and 4. With 3 or fewer candidates all of
        // them are returned, which can be fewer than 3. Otherwise one toy is taken from each of
        // qualities 0, 1 and 2 where one exists, and the rest are filled at random. Example:
        // candidate qualities 0, 0, 2, 2, 2 give one quality-0 toy, no quality-1 toy, one
        // quality-2 toy and then one of the three left.
        List<ToyInfo> list = new List<ToyInfo>();
        List<ToyInfo> noget = new List<ToyInfo>();
        foreach (var item in this.catsavedata.toysave)
        {
            if (item.lv == 0 && item.id != 1 && item.id != 4)
            {
                noget.Add(GetToy(item.id));
            }
        }
        if (noget.Count <= 3)
        {
            return noget;
        }
        List<ToyInfo> target = new List<ToyInfo>();

        for (int i = 0; i < 3; i++)
        {
            foreach (var item in noget)
            {
                if (item.quality == i)
                {
                    target.Add(item);
                }
            }
            if (target.Count > 0)
            {
                ToyInfo toy = target[UnityEngine.Random.Range(0, target.Count)];
                list.Add(toy);
                // Removing the chosen toy from `noget` keeps the fill loop from choosing it again,
                // so the result has no duplicates.
                for (int j = 0; j < noget.Count; j++)
                {
                    if (noget[j] == toy)
                    {
                        noget.RemoveAt(j);
                        break;
                    }
                }
            }
            target.Clear();
        }

        // The loop always ends: `noget` started with at least 4 entries and loses one per pick.
        // While fewer than 3 are chosen, at least one toy remains.
        while (list.Count < 3)
        {
            int pick = UnityEngine.Random.Range(0, noget.Count);
            list.Add(noget[pick]);
            noget.RemoveAt(pick);
        }

        return list;
    }

    public CatFriendShip GetCatFriendShip(CatQuality quality, int level)
    {
        foreach (CatFriendShip item in catdata.catsfriendship)
        {
            if (item.id == (int)quality
                && item.level == level)
            {
                return item;
            }
        }
        Debug.LogError("没有对应等级的信息");
        return new CatFriendShip();
    }

    /// <summary>
    /// Walks the tiers in list order and returns the first whose `TargetRank` is at or above
    /// `myrank`. Rank 0 and ranks past every tier map to the last entry. Example: with tiers 1, 3
    /// and 10, rank 2 gets the 3 tier and rank 50 gets the 10 tier.
    /// </summary>
    public RankReward GetMyRankReward(int myrank)
    {
        if (myrank == 0)
        {
            return catdata.rankrewards[catdata.rankrewards.Count - 1];
        }
        for (int i = 0; i < catdata.rankrewards.Count; i++)
        {
            if (catdata.rankrewards[i].TargetRank >= myrank)
            {
                return catdata.rankrewards[i];
            }
            else
            {
                if (i + 1 >= catdata.rankrewards.Count)
                {
                    return catdata.rankrewards[catdata.rankrewards.Count - 1];
                }
            }
        }
        return new RankReward();
    }

    /// <summary>
    /// A cat counts as away only when all of these hold: it is listed in an expedition that was
    /// started (`starttime` not "0"), the expedition was not quit, and its end time (start plus
    /// `needtime` hours) is still ahead of now. The cat ids are stored as a comma list such as
    /// "3,7,12".
    /// </summary>
    public bool isSendingCat(int id)
    {
        foreach (var item in catsavedata.sendList)
        {
            if (item.starttime != "0" && item.cat != "quit")
            {
                SendInfo info = getSendInfo(item.id);
                DateTime d1 = new DateTime();
                // If parsing fails, `TryParse` leaves `d1` at `DateTime.MinValue`, so the end time
                // is long past and no cat in that entry counts as away.
                DateTime.TryParse(item.starttime, out d1);
                DateTime d2 = d1.AddHours(info.needtime);
                TimeSpan ts = d2 - DateTime.Now;
                if (ts.TotalSeconds > 0)
                {
                    string[] catIds = item.cat.Split(',');
                    foreach (var catId in catIds)
                    {
                        if (int.Parse(catId) == id)
                        {
                            return true;
                        }
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// A new expedition starts unstarted, with "0" as both start time and cat list, the same
    /// markers that `isSendingCat` and `StartSend` work with.
    /// </summary>
    public void InsertSend(SendInfo info)
    {
        SendSave save = new SendSave();
        save.id = info.id;
        save.appeartime = DateTime.Now.ToString();
        save.starttime = "0";
        save.cat = "0";
        catsavedata.sendList.Add(save);

        db.Open(saveData);
        SQLiteQuery qr = new SQLiteQuery(db, "INSERT INTO Send(id,start_time,appear_time,Cat,Skill1,Skill2) VALUES(?,?,?,?,?,?)");
        qr.Bind(info.id);
        qr.Bind("0");
        qr.Bind(DateTime.Now.ToString());
        qr.Bind("0");
        qr.Bind("0");
        qr.Bind("0");
        qr.Step();
        qr.Release();
        db.Close();
    }

    /// <summary>
    /// Does not stop at the first hit, so every entry with this id is marked "quit" and each match
    /// writes the database again.
    /// </summary>
    public void QuitSend(SendInfo info)
    {
        for (int i = 0; i < catsavedata.sendList.Count; i++)
        {
            if (catsavedata.sendList[i].id == info.id)
            {
                catsavedata.sendList[i].cat = "quit";
                db.Open(saveData);
                SQLiteQuery qr = new SQLiteQuery(db, "UPDATE SEND SET Cat=(?) WHERE ID=(?)");
                qr.Bind("quit");
                qr.Bind(info.id);
                qr.Step();
                qr.Release();
                db.Close();
            }
        }
    }

    /// <summary>
    /// `catlist` must not be empty, because trimming the trailing comma calls `Remove(-1)` on an
    /// empty string. Example: [3, 7] builds "3,7," and then "3,7". Cats on the battle team are
    /// taken off it first. Only the first entry with this id is updated.
    /// </summary>
    public void StartSend(List<int> catlist, int id)
    {
        for (int i = 0; i < catsavedata.sendList.Count; i++)
        {
            if (catsavedata.sendList[i].id == id)
            {
                string s = string.Empty;
                foreach (var item in catlist)
                {
                    s += item + ",";
                    if (this.isOnBattle(item))
                    {
                        this.DownBattleMember(item);
                    }
                }
                s = s.Remove(s.Length - 1);
                catsavedata.sendList[i].cat = s;
                catsavedata.sendList[i].starttime = System.DateTime.Now.ToString();
                // Starting an expedition resets both skill timestamps, in memory and in the save.
                catsavedata.sendList[i].skill1 = catsavedata.sendList[i].skill2 = "0";
                db.Open(saveData);
                SQLiteQuery qr = new SQLiteQuery(db, "UPDATE SEND SET Cat=(?),start_time=(?),Skill1=(?),Skill2=(?) WHERE ID=(?)");
                qr.Bind(s);
                qr.Bind(DateTime.Now.ToString());
                qr.Bind("0");
                qr.Bind("0");
                qr.Bind(id);
                qr.Step();
                qr.Release();
                db.Close();
                break;
            }
        }
    }

    /// <summary>
    /// `skillid` 1 stamps Skill1 and any other value stamps Skill2. The column name comes from one
    /// of two fixed literals, and the timestamp and id are bound as parameters.
    /// </summary>
    public void UseSkillSend(int skillid, int id)
    {
        for (int i = 0; i < catsavedata.sendList.Count; i++)
        {
            if (catsavedata.sendList[i].id == id)
            {
                if (skillid == 1)
                {
                    catsavedata.sendList[i].skill1 = DateTime.Now.ToString();
                }
                else
                {
                    catsavedata.sendList[i].skill2 = DateTime.Now.ToString();
                }
                db.Open(saveData);
                SQLiteQuery qr = new SQLiteQuery(db, "UPDATE SEND SET " + (skillid == 1 ? "Skill1" : "Skill2") + "=(?) WHERE ID=(?)");
                qr.Bind(DateTime.Now.ToString());
                qr.Bind(id);
                qr.Step();
                qr.Release();
                db.Close();
                break;
            }
        }

    }

    /// <summary>
    /// Only the first in-memory match is removed, but the DELETE removes every row with this ID.
    /// The DELETE runs even when nothing matched in memory.
    /// </summary>
    public void DeleteSend(int id)
    {
        for (int i = 0; i < catsavedata.sendList.Count; i++)
        {
            if (catsavedata.sendList[i].id == id)
            {
                catsavedata.sendList.RemoveAt(i);
                break;
            }
        }
        db.Open(saveData);
        SQLiteQuery qr = new SQLiteQuery(db, "DELETE FROM SEND WHERE ID=(?)");
        qr.Bind(id);
        qr.Step();
        qr.Release();
        db.Close();
    }

    /// <summary>
    /// `id` is a 1-based slot number and must lie between 1 and the list length. The whole egg list
    /// is rewritten as one comma string; for example, [0, 2, 1] is stored as "0,2,1".
    /// </summary>
    public void SetNewEgg(int id, int quality)
    {
        catsavedata.account.eggList[id - 1] = quality;
        string s = string.Empty;
        foreach (var item in catsavedata.account.eggList)
        {
            s += item + ",";
        }
        s = s.Remove(s.Length - 1);
        db.Open(saveData);
        SQLiteQuery q = new SQLiteQuery(db, "UPDATE Account SET eggQuality=(?)");
        q.Bind(s);
        q.Step();
        q.Release();
        db.Close();
    }

    /// <summary>
    /// Clears every claimed flag and stores the list in the same comma format that `TakeLiveNess`
    /// writes.
    /// </summary>
    public void RefreshLiveNess()
    {
        for (int i = 0; i < catsavedata.account.LivenessTaken.Count; i++)
        {
            catsavedata.account.LivenessTaken[i] = 0;
        }
        string s = string.Empty;
        foreach (var item in catsavedata.account.LivenessTaken)
        {
            s += item + ",";
        }
        s = s.Remove(s.Length - 1);
        db.Open(saveData);
        SQLiteQuery q = new SQLiteQuery(db, "UPDATE Account SET LiveNessTaken=(?)");
        q.Bind(s);
        q.Step();
        q.Release();
        db.Close();
    }

    public void TakeLiveNess(int id)
    {
        // `id` is 1-based; flag 1 marks that liveness reward as taken.
        catsavedata.account.LivenessTaken[id - 1] = 1;
        string s = string.Empty;
        foreach (var item in catsavedata.account.LivenessTaken)
        {
            s += item + ",";
        }
        s = s.Remove(s.Length - 1);
        db.Open(saveData);
        SQLiteQuery q = new SQLiteQuery(db, "UPDATE Account SET LiveNessTaken=(?)");
        q.Bind(s);
        q.Step();
        q.Release();
        db.Close();
    }


    /// <summary>
    /// A duplicate `orderid` is ignored. New orders are stored with `Count` 0. Any exception is
    /// only logged, so a failure after the in-memory `Add` leaves the order in memory without a
    /// database row.
    /// </summary>
    public void InsertPayStr(paystrInfo info)
    {
        try
        {
            foreach (var item in catsavedata.paystrList)
            {
                if (item.orderid == info.orderid)
                {
                    return;
                }
            }
            catsavedata.paystrList.Add(info);
            db.Open(saveData);
            SQLiteQuery q = new SQLiteQuery(db, "INSERT INTO PayStrList(OrderIDStr,PropID,Count)  VALUES(?,?,0)");
            q.Bind(info.orderid);
            q.Bind(info.propid);
            q.Step();
            q.Release();
            db.Close();
        }
        catch (Exception e)
        {
            NGUIDebug.Log(e.Message);
        }
    }

    /// <summary>
    /// Replaces the matching entry, in the same position, with a copy that carries the new
    /// `hasSendMessage` flag. This changes memory only; nothing is written to `PayStrList`.
    /// </summary>
    public void UpdatePayStatus(string order, bool send)
    {
        for (int i = 0; i < catsavedata.paystrList.Count; i++)
        {
            if (catsavedata.paystrList[i].orderid == order)
            {
                Debug.Log("修改验证订单状态找到");
                paystrInfo info = new paystrInfo();
                info.orderid = order;
                info.propid = catsavedata.paystrList[i].propid;
                info.count = catsavedata.paystrList[i].count;
                info.hasSendMessage = send;
                catsavedata.paystrList.RemoveAt(i);
                catsavedata.paystrList.Insert(i, info);
                break;
            }
        }
    }

    /// <summary>
    /// Adds `count` to the order's count, starting from `info.count` rather than the stored entry.
    /// If the total would exceed 5, the in-memory count becomes 100 and the database row is
    /// deleted. Otherwise the new total is saved. Example: 4 + 2 = 6 deletes the row, and 4 + 1 = 5
    /// stores 5. The replacement entry copies only order, prop and count, so `hasSendMessage` goes
    /// back to its default.
    /// </summary>
    public void UpdatePayStr(paystrInfo info, int count)
    {
        if (info.count + count > 5)
        {
            for (int i = 0; i < catsavedata.paystrList.Count; i++)
            {
                if (catsavedata.paystrList[i].orderid == info.orderid)
                {
                    paystrInfo ii = new paystrInfo();
                    ii.orderid = info.orderid;
                    ii.propid = info.propid;
                    ii.count = 100;
                    catsavedata.paystrList.RemoveAt(i);
                    catsavedata.paystrList.Insert(i, ii);
                    break;
                }
            }

            db.Open(saveData);
            SQLiteQuery q = new SQLiteQuery(db, "DELETE FROM PayStrList WHERE OrderIDStr=(?)");
            q.Bind(info.orderid);
            q.Step();
            q.Release();
            db.Close();
            return;
        }
        else
        {
            for (int i = 0; i < catsavedata.paystrList.Count; i++)
            {
                if (catsavedata.paystrList[i].orderid == info.orderid)
                {
                    paystrInfo ii = new paystrInfo();
                    ii.orderid = info.orderid;
                    ii.propid = info.propid;
                    ii.count = info.count + count;
                    catsavedata.paystrList.RemoveAt(i);
                    catsavedata.paystrList.Insert(i, ii);
                    break;
                }
            }
        }

        db.Open(saveData);
        SQLiteQuery qr = new SQLiteQuery(db, "UPDATE PayStrList SET Count=(?) WHERE OrderIDStr=(?)");
        qr.Bind(info.count + count);
        qr.Bind(info.orderid);
        qr.Step();
        qr.Release();
        db.Close();
    }
}
