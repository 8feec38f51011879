/// <summary>
/// Holds a single public field, the target rank.
/// </summary>
public class RankReward
{
    public int TargetRank;
}
