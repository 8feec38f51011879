/// <summary>
/// A toy's id, lv and skill id; OutSide shows toys whose lv is above zero.
/// </summary>
public class ToySave
{
    public int id;
    public int lv;
    public int skillid;
}
