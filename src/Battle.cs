using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The fight of a match level: the two teams' sums on the fight's personality decide it.
/// </summary>
public class Battle
{
    private static Battle _instance = new Battle();

    public static Battle GetInstance()
    {
        return _instance;
    }

    /// <summary>
    /// My side sums each cat's value of the personality as getOneCatPerMoeTotal does, theirs as
    /// getOnePerMoeTotal(FightLevelInfo) does, but on the fight's personality (a random level rolls
    /// one). The higher sum wins; a win saves the level's difficulty when it beats the saved one and
    /// pays one run of the level's drops.
    /// </summary>
    public void StartFight(List<CatSave> mine, List<CatSave> them, Personality personality, FightLevelInfo level)
    {
        int p = (int)personality - 1;
        int minemoe = 0;
        int themmoe = 0;
        foreach (CatSave cs in mine)
        {
            minemoe += DataManager.GetInstance().getOneCatPerMoeTotal(cs.id, personality);
        }
        foreach (CatSave cs in them)
        {
            if (cs.id != 0)
            {
                CatInfo cat = DataManager.GetInstance().GetCat(cs.id);
                themmoe += cat.startmoe[p] + Mathf.FloorToInt(cat.updatemoe[p] * GameManager.moeLvAdd * (cs.lv - 1));
            }
        }
        Debug.Log("关卡" + level.id + "难度" + level.lv + " 我方" + minemoe + " 对手" + themmoe);
        if (minemoe <= themmoe)
        {
            NoticePanel.GetInstance().Notice01("挑战失败,我方萌度" + minemoe + ",对手萌度" + themmoe);
            return;
        }
        if (level.lv > DataManager.GetInstance().getFightLevelSave(level.id).lv)
        {
            DataManager.GetInstance().SetFightLevel(level.id, level.personality, level.lv);
        }
        List<rewardInfo> reward = DataManager.GetInstance().getCleanReward(level, 1);
        foreach (rewardInfo info in reward)
        {
            DataManager.GetInstance().GetReward(info.type, info.targetid, info.count);
        }
        NoticeRewardPanel.GetInstance().refresh(reward, "挑战胜利");
    }
}
