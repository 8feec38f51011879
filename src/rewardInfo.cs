/// <summary>
/// Reward entry of RewardType, target id and count, plus lv and rand, filled by JsonMapper.
/// </summary>
public struct rewardInfo
{
    public RewardType type;
    public int targetid;
    public int count;
    public int lv;
    public int rand;
}
