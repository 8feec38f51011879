using System;
using System.Collections.Generic;
using UnityEngine;

public partial class DataManager
{
    public void LoadLocalData()
    {
        throw new System.NotImplementedException("issue B");
    }

    public void LoadSaveData()
    {
        throw new System.NotImplementedException("issue B");
    }

    public int GetCatCount()
    {
        throw new System.NotImplementedException("issue B");
    }

    public int GetHighestCatLv()
    {
        throw new System.NotImplementedException("issue B");
    }

    public int GetVIPLevel()
    {
        throw new System.NotImplementedException("issue B");
    }

    public void SetVIPLevel()
    {
        throw new System.NotImplementedException("issue B");
    }

    public ToySave GetToySave(int id)
    {
        throw new System.NotImplementedException("issue B");
    }

    public CatSave GetCatSave(int id)
    {
        throw new System.NotImplementedException("issue B");
    }

    public bool isOnBattle(int catid)
    {
        throw new System.NotImplementedException("issue B");
    }

    public void DownBattleMember(int catid)
    {
        throw new System.NotImplementedException("issue B");
    }

    public void AddSilverFish(int count)
    {
        throw new System.NotImplementedException("issue B");
    }

    public void AddEggTicket(int count)
    {
        throw new System.NotImplementedException("issue B");
    }

    public void AddGoldFish(int count)
    {
        throw new System.NotImplementedException("issue B");
    }

    public void AddCan(int count)
    {
        throw new System.NotImplementedException("issue B");
    }

    public bool AddCatFavor(int catid, int favor)
    {
        throw new System.NotImplementedException("issue B");
    }

    public FurnitureSave GetFurnitureSave(int id)
    {
        throw new System.NotImplementedException("issue B");
    }

    public void SetFurnitureLevel(int id, int lv)
    {
        throw new System.NotImplementedException("issue B");
    }

    public bool hasToy(int id)
    {
        throw new System.NotImplementedException("issue B");
    }

    public void SetToyLevel(int id, int lv)
    {
        throw new System.NotImplementedException("issue B");
    }

    public void AddToys()
    {
        throw new System.NotImplementedException("issue B");
    }

    public int getCleanCount(int biglv, int levelid)
    {
        throw new System.NotImplementedException("issue B");
    }

    public int getResetCleanCount(int biglv, int levelid)
    {
        throw new System.NotImplementedException("issue B");
    }

    public void setCleanCount(int biglv, int levelid, int count)
    {
        throw new System.NotImplementedException("issue B");
    }

    public void setResetCleanCount(int biglv, int levelid, int count)
    {
        throw new System.NotImplementedException("issue B");
    }

    public int getCleanCanUseCountToday()
    {
        throw new System.NotImplementedException("issue B");
    }

    public int GetVipBattleCount()
    {
        throw new System.NotImplementedException("issue B");
    }

    public List<int> GetLevelRewardBigLv(int biglv)
    {
        throw new System.NotImplementedException("issue B");
    }

    public void DeletePayStr(string orderid)
    {
        throw new System.NotImplementedException("issue B");
    }

    public void SetTotalMoneyCount(int rmb)
    {
        throw new System.NotImplementedException("issue B");
    }

    public void SetTotalGoldFishAct(int count)
    {
        throw new System.NotImplementedException("issue B");
    }

    public void SetTotalGoldFishActZero()
    {
        throw new System.NotImplementedException("issue B");
    }

    public void BuyTheFirstCharge(int propid)
    {
        throw new System.NotImplementedException("issue B");
    }

    public void SetMouthCardEndTime()
    {
        throw new System.NotImplementedException("issue B");
    }

    public void SetSuperMonthCardEndTime()
    {
        throw new System.NotImplementedException("issue B");
    }

    public void SetWeekCardEndTime()
    {
        throw new System.NotImplementedException("issue B");
    }

    public void SetSuperWeekCardEndTime()
    {
        throw new System.NotImplementedException("issue B");
    }

    public DateTime GetMouthCardTime()
    {
        throw new System.NotImplementedException("issue B");
    }

    public DateTime GetSuperMonthCatdTime()
    {
        throw new System.NotImplementedException("issue B");
    }

    public DateTime GetWeekCardTime()
    {
        throw new System.NotImplementedException("issue B");
    }

    public DateTime GetSuperWeekCardTime()
    {
        throw new System.NotImplementedException("issue B");
    }

    public void SetmonthCount(int count)
    {
        throw new System.NotImplementedException("issue B");
    }

    public void SetsupermonthCount(int count)
    {
        throw new System.NotImplementedException("issue B");
    }

    public void BuyCanTakeSingleGoldFish(int index)
    {
        throw new System.NotImplementedException("issue B");
    }

    public void SetCanTakeSingleGoldFish()
    {
        throw new System.NotImplementedException("issue B");
    }

    public void SetTakeSingleGoldFishGift()
    {
        throw new System.NotImplementedException("issue B");
    }

    public void SetActGiftBuy(string giftBuy)
    {
        throw new System.NotImplementedException("issue B");
    }

    public void SetGift01(bool b)
    {
        throw new System.NotImplementedException("issue B");
    }

    public void SetGift02(bool b)
    {
        throw new System.NotImplementedException("issue B");
    }

    public bool isHaveTableInTheSaveData(string table)
    {
        throw new System.NotImplementedException("issue B");
    }

    public void CreatLocalActivityTable()
    {
        throw new System.NotImplementedException("issue B");
    }

    public bool TryLoadLocalActivityTable(Dictionary<int, ActivityList> lists)
    {
        throw new System.NotImplementedException("issue B");
    }

    public void DeleteTableInTheSaveData(string table)
    {
        throw new System.NotImplementedException("issue B");
    }

    public void DeleteLocalActivityTable(int type)
    {
        throw new System.NotImplementedException("issue B");
    }

    public void InsertLocalActivityTable(ActivityList activity)
    {
        throw new System.NotImplementedException("issue B");
    }

    public int GetSoundOn()
    {
        throw new System.NotImplementedException("issue B");
    }

    public int GetMusicOn()
    {
        throw new System.NotImplementedException("issue B");
    }

    public void SetSoundOn()
    {
        throw new System.NotImplementedException("issue B");
    }

    public void SetMusicOn()
    {
        throw new System.NotImplementedException("issue B");
    }

    public void AddCatTotalGame(int catid, int count)
    {
        throw new System.NotImplementedException("issue B");
    }

    public string BundleDatePath(string file)
    {
        throw new System.NotImplementedException("issue B");
    }
}
