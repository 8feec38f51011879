using System;
using System.Collections.Generic;
using UnityEngine;
using GSDKUnityLib.Pay;

/// <summary>
/// The game's start, and the game's rules as statics.
/// </summary>
public class GameManager : MonoBehaviour
{
    public static bool IsInternalNetworkPlatform = false;
    public static bool testmode = false;
    public static bool isGuding = false;
    public static bool openData = false;
    public static int catmaxlevel = 30;
    public static int catmaxadd = 100;
    public static float moeLvAdd = 1f;
    public static int moeTotalAdd = 1;
    // The difficulty test mode shows on every level.
    public static int fightLv = 1;
    // The remote's centre key.
    public static KeyCode DPAD_CENTER = (KeyCode)10;

    // Names and sprite names of the reward types, by RewardType value (a cat shows its own).
    static string[] rewardnames = new string[] { "猫咪", "金鱼干", "扭蛋券", "果实", "随机A级猫咪", "家具", "玩具", "逗猫棒", "毛线球", "激光笔",
        "刷新券", "猫罐头", "银鱼干", "绳子", "好感度", "玩具礼包", "美丽", "聪明", "可爱", "帅气", "温顺" };
    static string[] rewardsprites = new string[] { "cat", "jinyu", "niudanquan", "nut", "randomcata", "furniture", "toy", "toy01", "toy02", "toy03",
        "shuaxinquan", "guantou", "yinyu", "shengzi", "haogan", "toygroup", "meili", "congming", "keai", "shuaiqi", "wenshun" };
    static Dictionary<string, UIAtlas> atlases = new Dictionary<string, UIAtlas>();

    /// <summary>
    /// The game's start: data, shop, server time, the day's login with its card reward, and the
    /// cats outside.
    /// </summary>
    public void Start()
    {
        string url = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
        if (!string.IsNullOrEmpty(url))
        {
            GetSeverTime.base_url = url;
        }
        DataManager.persistendatapath = Application.persistentDataPath;
        DataManager.GetInstance().LoadLocalData();
        DataManager.GetInstance().LoadSaveData();
        GSDKpay.GetInstance().Init();
        GetSeverTime.GetInstance().GetServerTimeForPHP();
        DateTime login;
        if (!DateTime.TryParse(DataManager.GetInstance().catsavedata.account.logintime, out login)
            || login.Date != GetSeverTime.GetInstance().GetTime().Date)
        {
            DataManager.GetInstance().Login();
            DataManager.GetInstance().resetClean();
            DataManager.GetInstance().RefreshLiveNess();
            if (VIPData.GetInstance().isMonthCardOrSuperCard())
            {
                Transform perpath = UIControl.GetInstance().transform.FindChild("Common");
                GameObject go = GameObject.Instantiate(Resources.Load("Prefabs/UI/VIPRewardPanel/VIPRewardPanel"), perpath) as GameObject;
                go.transform.localPosition = Vector3.zero;
                go.transform.localScale = Vector3.one;
                VIPRewardPanel.GetInstance().transform = go.transform;
                VIPRewardPanel.GetInstance().Show(true);
                UIControl.GetInstance().AddPanelUITV(go);
            }
        }
        OutSide.GetInstance().Init();
    }

    /// <summary>
    /// Hands the server time's answer to the main thread.
    /// </summary>
    void Update()
    {
        GetSeverTime.GetInstance().Update();
    }

    /// <summary>
    /// Goldfish paid back for a lucky cat that cannot be given any more.
    /// </summary>
    public static int getreturnGoldFishByQuality(CatQuality quality)
    {
        int[] goldfish = new int[] { 5, 10, 20, 50, 100 };
        return goldfish[(int)quality];
    }

    /// <summary>
    /// True when the account holds count of the cost type, which is then spent; a free cost
    /// (NONE, FREE) is always enough and spends nothing. Not enough changes nothing.
    /// </summary>
    public static bool IsMoneyEnough(CostType type, int count, bool spend = true)
    {
        DataManager data = DataManager.GetInstance();
        Account account = data.catsavedata.account;
        switch (type)
        {
            case CostType.GOLDFISH:
                if (account.goldfish < count)
                {
                    return false;
                }
                if (spend)
                {
                    data.AddGoldFish(-count);
                }
                break;
            case CostType.SILVERFISH:
                if (account.silverfish < count)
                {
                    return false;
                }
                if (spend)
                {
                    data.AddSilverFish(-count);
                }
                break;
            case CostType.CAN:
                if (account.can < count)
                {
                    return false;
                }
                if (spend)
                {
                    data.AddCan(-count);
                }
                break;
            case CostType.HP:
                if (account.hp < count)
                {
                    return false;
                }
                if (spend)
                {
                    data.SetHpCount(account.hp - count);
                }
                break;
        }
        return true;
    }

    public static nguisprite GetPriceTypeSprite(CostType type)
    {
        nguisprite sprite = new nguisprite();
        sprite.atlasname = "Common";
        switch (type)
        {
            case CostType.GOLDFISH:
                sprite.spritename = "jinyu";
                break;
            case CostType.SILVERFISH:
                sprite.spritename = "yinyu";
                break;
            case CostType.CAN:
                sprite.spritename = "guantou";
                break;
            case CostType.HP:
                sprite.spritename = "tili";
                break;
        }
        return sprite;
    }

    /// <summary>
    /// The atlas of that name, made once and kept (an asset, not shown in the scene).
    /// </summary>
    public static UIAtlas getAtlasByName(string name)
    {
        if (!atlases.ContainsKey(name))
        {
            GameObject go = new GameObject(name);
            go.SetActive(false);
            atlases.Add(name, go.AddComponent<UIAtlas>());
        }
        return atlases[name];
    }

    /// <summary>
    /// The outline of a label in the personality's colour: that colour at half brightness.
    /// </summary>
    public static Color GetPersonalityColorEffect(Personality p)
    {
        Color c = GetPersonalityColor32(p);
        return new Color(c.r * 0.5f, c.g * 0.5f, c.b * 0.5f);
    }

    public static Color32 GetPersonalityColor32(Personality p)
    {
        switch (p)
        {
            case Personality.BEAUTIFUL:
                return new Color32(255, 105, 180, 255);
            case Personality.CLEVER:
                return new Color32(64, 156, 255, 255);
            case Personality.CUTE:
                return new Color32(255, 165, 0, 255);
            case Personality.HANDSOME:
                return new Color32(155, 89, 182, 255);
            case Personality.MEEK:
                return new Color32(76, 175, 80, 255);
        }
        return new Color32(128, 128, 128, 255);
    }

    /// <summary>
    /// Goldfish for one more reset of a level's sweeps: 20, then 20 more for each reset bought today.
    /// </summary>
    public static int GetBuyCleanCountPrice(int resetcount)
    {
        return 20 * (resetcount + 1);
    }

    public static nguisprite GetRewardTypeSprite(RewardType type, int targetid)
    {
        nguisprite sprite = new nguisprite();
        sprite.atlasname = "Common";
        sprite.spritename = rewardsprites[(int)type];
        if (type == RewardType.CAT)
        {
            sprite.atlasname = "Cat";
            sprite.spritename = DataManager.GetInstance().GetCat(targetid).image;
        }
        else if (type == RewardType.NUT || type == RewardType.TOY || type == RewardType.FURNITURE)
        {
            sprite.spritename += targetid;
        }
        return sprite;
    }

    public static string GetRewardTypeName(RewardType type, int targetid)
    {
        if (type == RewardType.CAT)
        {
            return DataManager.GetInstance().GetCat(targetid).catname;
        }
        return rewardnames[(int)type];
    }

    /// <summary>
    /// Quality from high to low, then level from high to low.
    /// </summary>
    public static void SortCat(List<CatSave> list)
    {
        list.Sort(delegate (CatSave a, CatSave b)
        {
            int q = DataManager.GetInstance().GetCat(b.id).quality.CompareTo(DataManager.GetInstance().GetCat(a.id).quality);
            return q != 0 ? q : b.lv.CompareTo(a.lv);
        });
    }

    /// <summary>
    /// Goldfish for 5 stamina: 20, 10 more for each bought before, at most 100.
    /// </summary>
    public static int getrefreshGamePrice()
    {
        return Math.Min(20 + 10 * DataManager.GetInstance().catsavedata.account.resethpcount, 100);
    }

    public static Color GetQualityColor(CatQuality quality)
    {
        switch (quality)
        {
            case CatQuality.B:
                return new Color(0.3f, 0.8f, 0.3f);
            case CatQuality.A:
                return new Color(0.2f, 0.5f, 1f);
            case CatQuality.S:
                return new Color(0.7f, 0.3f, 0.9f);
            case CatQuality.SS:
                return new Color(1f, 0.6f, 0.1f);
        }
        return Color.white;
    }

    /// <summary>
    /// The quality badge of a count of games: levelc below 10, levelb below 50, levela below 100,
    /// levels below 200, levelss from then on.
    /// </summary>
    public static string getGameLevelTotal(int count)
    {
        int[] steps = new int[] { 10, 50, 100, 200 };
        int q = 0;
        while (q < steps.Length && count >= steps[q])
        {
            q++;
        }
        return "level" + ((CatQuality)q).ToString().ToLower();
    }

    /// <summary>
    /// Keeps an order the payment SDK hands back to check later.
    /// </summary>
    public static void RecordPayStr(PayInfo info, PayResultInfo result)
    {
        paystrInfo pay = new paystrInfo();
        pay.orderid = result.OrderIDStr;
        pay.propid = info.PropID;
        DataManager.GetInstance().InsertPayStr(pay);
    }
}
