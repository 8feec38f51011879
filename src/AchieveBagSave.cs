/// <summary>
/// Saved progress of one achievement bag, kept in CatSaveData.achievebagssave.
/// </summary>
public class AchieveBagSave
{
    public int id;
    public int currentcount;
    public int taken;
}
