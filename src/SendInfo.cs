/// <summary>
/// Four ints: id, mission type, level and needtime.
/// </summary>
public class SendInfo
{
    public int id;
    public int missiontype;
    public int lv;
    public int needtime;
}
