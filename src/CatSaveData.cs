/*
 * The player's saved state: the account and one list per kind of saved record, each starting empty
 * rather than null.
 */
using System.Collections.Generic;

public class CatSaveData
{
    /// <summary>
    /// Holds battlemember (five comma-separated cat ids, 0 marking an empty slot), randomToys and
    /// current7daycat, among others.
    /// </summary>
    public Account account = new Account();
    public List<ToySave> toysave = new List<ToySave>();
    public List<NutSave> nutssave = new List<NutSave>();
    public List<MysterySave> mysterysave = new List<MysterySave>();
    public List<DailyBagSave> dailybagssave = new List<DailyBagSave>();
    public List<AchieveBagSave> achievebagssave = new List<AchieveBagSave>();
    public List<FurnitureSave> furnituresave = new List<FurnitureSave>();
    public List<SendSave> sendList = new List<SendSave>();
    public List<paystrInfo> paystrList = new List<paystrInfo>();
    public List<FightLevelSave> fightlevelssave = new List<FightLevelSave>();
    public List<SceneBagSave> scenebagsaves = new List<SceneBagSave>();
    /// <summary>
    /// One CatSave per cat; CatListPanel shows only those whose lv is above 0.
    /// </summary>
    public List<CatSave> catssave = new List<CatSave>();
    public List<GardenSave> gardensave = new List<GardenSave>();
}
