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
    public static int fightLv = 1;
    // The remote's centre key, which Unity on Android TV reports as key code 10.
    public static KeyCode DPAD_CENTER = (KeyCode)10;

    public static int getreturnGoldFishByQuality(CatQuality quality)
    {
        throw new System.NotImplementedException("issue B");
    }

    public static bool IsMoneyEnough(CostType type, int count, bool spend = false)
    {
        throw new System.NotImplementedException("issue B");
    }

    public static nguisprite GetPriceTypeSprite(CostType type)
    {
        throw new System.NotImplementedException("issue B");
    }

    public static UIAtlas getAtlasByName(string name)
    {
        throw new System.NotImplementedException("issue B");
    }

    public static Color GetPersonalityColorEffect(Personality p)
    {
        throw new System.NotImplementedException("issue B");
    }

    public static Color32 GetPersonalityColor32(Personality p)
    {
        throw new System.NotImplementedException("issue B");
    }

    public static int GetBuyCleanCountPrice(int resetcount)
    {
        throw new System.NotImplementedException("issue B");
    }

    public static nguisprite GetRewardTypeSprite(RewardType type, int targetid)
    {
        throw new System.NotImplementedException("issue B");
    }

    public static string GetRewardTypeName(RewardType type, int targetid)
    {
        throw new System.NotImplementedException("issue B");
    }

    public static void SortCat(List<CatSave> list)
    {
        throw new System.NotImplementedException("issue B");
    }

    public static int getrefreshGamePrice()
    {
        throw new System.NotImplementedException("issue B");
    }

    public static Color GetQualityColor(CatQuality quality)
    {
        throw new System.NotImplementedException("issue B");
    }

    public static string getGameLevelTotal(int count)
    {
        throw new System.NotImplementedException("issue B");
    }

    public static void RecordPayStr(PayInfo info, PayResultInfo result)
    {
        throw new System.NotImplementedException("issue B");
    }
}
