/// <summary>
/// A daily mission's static record: its id and a type number.
/// </summary>
public class DailyMission
{
    public int id;
    public int type;
}
