/// <summary>
/// Saved id and targetid, plus hasBuy, which is stored as an int.
/// </summary>
public class MysterySave
{
    public int id;
    public int hasBuy;
    public int targetid;
}
