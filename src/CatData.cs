/*
 * Holds the game's static tables, one list per kind of record, from cats and their needs to fight
 * levels, toys, furniture and scenes. Every list starts empty rather than null, so code can
 * enumerate a table before anything fills it.
 */
using System.Collections.Generic;

public class CatData
{
    public List<SendInfo> sends = new List<SendInfo>();
    public List<LiveNess> liveness = new List<LiveNess>();
    public List<string> shieldName = new List<string>();
    public List<LevelRewardInfo> levelrewards = new List<LevelRewardInfo>();
    public List<OnlineRewardInfo> onlinerewards = new List<OnlineRewardInfo>();
    public List<LuckyInfo> luckys = new List<LuckyInfo>();
    /// <summary>
    /// Cat records; each CatInfo keeps its stats per personality, indexed by the personality's
    /// value minus one, as Battle reads them.
    /// </summary>
    public List<CatInfo> catsinfo = new List<CatInfo>();
    public List<Nut> nutsinfo = new List<Nut>();
    public List<DailyRewardInfo> dailyrewards = new List<DailyRewardInfo>();
    public List<TipInfo> tips = new List<TipInfo>();
    /// <summary>
    /// Fight level records; Battle is handed one FightLevelInfo per fight and reads its id, lv and
    /// personality.
    /// </summary>
    public List<FightLevelInfo> fightlevelsinfo = new List<FightLevelInfo>();
    public List<TreeInfo> treesinfo = new List<TreeInfo>();
    public List<FisherInfo> fishersinfo = new List<FisherInfo>();
    public List<GardenerInfo> gardenersinfo = new List<GardenerInfo>();
    /// <summary>
    /// Need records; CatOutside asks DataManager for the one matching a CatNeedType and shows a
    /// random line of its talklist.
    /// </summary>
    public List<CatNeed> catsneed = new List<CatNeed>();
    public List<CatFriendShip> catsfriendship = new List<CatFriendShip>();
    public List<CatSkillInfo> catskillsinfo = new List<CatSkillInfo>();
    public List<Mystery> mysterys = new List<Mystery>();
    public List<DailyMission> dailymissons = new List<DailyMission>();
    public List<Achievement> achievements = new List<Achievement>();
    public List<ToyInfo> toysinfo = new List<ToyInfo>();
    public List<ToySkillInfo> toyskillsinfo = new List<ToySkillInfo>();
    public List<FurnitureInfo> furnitures = new List<FurnitureInfo>();
    public List<RankReward> rankrewards = new List<RankReward>();
    public List<Scene> scenes = new List<Scene>();
}
