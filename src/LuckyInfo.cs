/// <summary>
/// Links an eggid and a quality to a reward type and count, with a random value.
/// </summary>
public class LuckyInfo
{
    public int eggid;
    public int random;
    public CatQuality quality;
    public RewardType rewardtype;
    public int count;
}
