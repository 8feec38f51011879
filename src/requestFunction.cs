using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

/// <summary>
/// Requests to the game server, sent and answered the way GetSeverTime does it.
/// </summary>
public class requestFunction
{
    private static requestFunction _instance = new requestFunction();
    public static string save_self_rank = "api/saveselfrank";
    public static string exchange_code = "api/exchangecode";

    public static requestFunction GetInstance()
    {
        return _instance;
    }

    /// <summary>
    /// Sends the player's id and power (the total moe of the team) to the server's rank list.
    /// </summary>
    public void saveSelfRank()
    {
        string url = GetSeverTime.base_url + save_self_rank + "?userid=" + DataManager.GetInstance().catsavedata.account.userid
            + "&power=" + DataManager.GetInstance().getMoeTotal();
        GetSeverTime.GetInstance().GetForHttp(url, new Action<string>((string doc) =>
        {
            Debug.Log("---saveSelfRank-----=  " + doc);
        }));
    }

    /// <summary>
    /// Redeems a code: the server answers the list of its rewards, or why not ("used", "unknown").
    /// </summary>
    public void ExchangeCode(string code)
    {
        string url = GetSeverTime.base_url + exchange_code + "?userid=" + DataManager.GetInstance().catsavedata.account.userid
            + "&code=" + Uri.EscapeDataString(code);
        GetSeverTime.GetInstance().GetForHttp(url, new Action<string>((string doc) =>
        {
            if (doc == "used")
            {
                NoticePanel.GetInstance().Notice01("该激活码已使用");
            }
            else if (doc == "unknown")
            {
                NoticePanel.GetInstance().Notice01("激活码无效");
            }
            else if (!doc.StartsWith("["))
            {
                NoticePanel.GetInstance().Notice01("网络异常,请稍后再试");
            }
            else
            {
                List<rewardInfo> rewards = JsonMapper.ToObject<List<rewardInfo>>(doc);
                NoticeRewardPanel.GetInstance().refresh(rewards, "激活码奖励");
                foreach (rewardInfo reward in rewards)
                {
                    DataManager.GetInstance().GetReward(reward.type, reward.targetid, reward.count);
                }
            }
        }));
    }
}
