/// <summary>
/// A reward entry with its type, target id, count and needtime.
/// </summary>
public class OnlineRewardInfo
{
    public int id;
    public RewardType rewardtype;
    public int targetid;
    public int needtime;
    public int count;
}
