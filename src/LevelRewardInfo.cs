/*
 * Pairs a BigLv and a neednum with a reward list, which starts empty rather than null.
 */
using System.Collections.Generic;

public class LevelRewardInfo
{
    public int BigLv;
    public int neednum;
    public List<rewardInfo> rewardList = new List<rewardInfo>();
}
