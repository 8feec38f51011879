/// <summary>
/// A friendship tier: its id, its level and the percentage it adds.
/// </summary>
public class CatFriendShip
{
    public int id;
    public int level;
    public int addpercent;
}
