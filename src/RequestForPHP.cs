using System;
using LitJson;
using UnityEngine;

/// <summary>
/// Requests to the game server, sent and answered the way GetSeverTime does it.
/// </summary>
public class RequestForPHP
{
    private static RequestForPHP _instance = new RequestForPHP();
    public static string get_data = "api/getdata";

    public static RequestForPHP GetInstance()
    {
        return _instance;
    }

    /// <summary>
    /// Fetches what the server keeps for a user id (what saveSelfRank sent: the id and the power) and makes this
    /// save that user's.
    /// </summary>
    public void GetDataForPHP(int userid)
    {
        string url = GetSeverTime.base_url + get_data + "?userid=" + userid;
        GetSeverTime.GetInstance().GetForHttp(url, new Action<string>((string doc) =>
        {
            if (!doc.StartsWith("{"))
            {
                NoticePanel.GetInstance().Notice01("获取数据失败");
                return;
            }
            JsonData data = JsonMapper.ToObject(doc);
            DataManager.GetInstance().SetUserId((int)data["userid"]);
            SettingPanel.GetInstance().refreshUserId();
            NoticePanel.GetInstance().Notice01("帐号ID:" + data["userid"] + " 战力:" + data["power"]);
        }));
    }
}
