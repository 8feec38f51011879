/// <summary>
/// Saved progress of one daily bag, kept in CatSaveData.dailybagssave.
/// </summary>
public class DailyBagSave
{
    public int id;
    public int currentcount;
    public int taken;
}
