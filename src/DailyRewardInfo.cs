/// <summary>
/// One daily reward's static record, holding only its id.
/// </summary>
public class DailyRewardInfo
{
    public int id;
}
