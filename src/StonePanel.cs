/*
 * Runs a shared panel nested in GamePanel's clone, where the player picks an adopted cat to play a
 * game with. InitCats lays out the cat icons once and wires them for both touch and TV-remote
 * input, and ResetCats fills them with adopted cats in sorted order. Choosing an icon shows that
 * cat's details; confirming asks through NoticePanel to spend one HP, and YesGame starts
 * StoneScissors. With no HP left, the player is offered five HP at a GOLDFISH price. The rule
 * panel is created on demand and destroyed when closed.
 */
using System;
using System.Collections.Generic;
using TVGDefine;
using UnityEngine;
using UnityEngine.UI;

public class StonePanel : PanelBase
{
    private bool isInit;
    private Transform TheRulePanel;

    private GameObject catObj;
    public List<CatListIconPanel> caticonpanelList = new List<CatListIconPanel>();
    /// <summary>
    /// The cat whose details are shown; OnClick compares it by reference to detect a second click
    /// on the same icon.
    /// </summary>
    private CatInfo catinfo = new CatInfo();

    public StonePanel()
    {

    }

    private static StonePanel _instance = new StonePanel();

    public static StonePanel GetInstance()
    {
        if (_instance == null)
        {
            _instance = new StonePanel();
        }
        return _instance;
    }

    /// <summary>
    /// Runs only once. It looks up "Common/GamePanel(Clone)", so GamePanel must already be built.
    /// It also registers this panel's HP label in AccountPanel's hp list.
    /// </summary>
    public void Init()
    {

        if (isInit)
        {
            return;
        }
        else
        {
            isInit = true;
        }
        if (transform == null)
        {
            Transform perpath = UIControl.GetInstance().transform.FindChild("Common/GamePanel(Clone)");
            if (perpath.FindChild("StonePanel(Clone)"))
                GameObject.Destroy(perpath.FindChild("StonePanel(Clone)").gameObject);
            GameObject go = GameObject.Instantiate(Resources.Load("Prefabs/UI/GamePanel/StonePanel"), perpath) as GameObject;
            go.transform.localPosition = new Vector3(0, 0, -520);
            go.transform.localScale = new Vector3(1, 1, 1);
            transform = go.transform;
        }
        InitCats();
        transform.FindChild("CloseBtn").GetComponent<UIEventListener>().onClick += OnClick;
        AccountPanel.GetInstance().hp.Add(transform.FindChild("ChooseCat").FindChild("hp").FindChild("Label").GetComponent<UILabel>());
        transform.FindChild("ChooseCat").FindChild("RuleBtn").GetComponent<UIEventListener>().onClick += OnClick;
    }

    /// <summary>
    /// Builds the rule panel only if none exists, clearing any leftover clone under this panel
    /// first.
    /// </summary>
    private void InitTheRulePanel()
    {
        if (TheRulePanel != null)
        {
            return;
        }
        if (transform.FindChild("RulePanel(Clone)"))
            GameObject.Destroy(transform.FindChild("RulePanel(Clone)").gameObject);
        GameObject go = GameObject.Instantiate(Resources.Load("Prefabs/UI/GamePanel/RulePanel"), transform) as GameObject;
        go.transform.localPosition = new Vector3(0, 0, -1699);
        go.transform.localScale = new Vector3(1, 1, 1);
        TheRulePanel = go.transform;
        TheRulePanel.FindChild("CloseBtn2").GetComponent<UIEventListener>().onClick += OnClick;

    }

    public override void Show(bool b)
    {
        if (b && !isInit)
        {
            Init();
        }
        base.Show(b);
    }
    /// <summary>
    /// Runs only if the Cat prefab loads. Each save in catssave gets the icon named "Cat0" plus its
    /// id, placed in four columns 105 apart starting at x −137, with rows 110 apart going down from
    /// y 195. For example, i = 5 lands in column 1, row 1, at (−32, 85).
    /// </summary>
    private void InitCats()
    {
        GameObject prefab = Resources.Load("Prefabs/UI/Cat")as GameObject;
        if (prefab)
        {
            Transform perpath = transform.FindChild("Scroll View").FindChild("UIGrid");
            int i = 0;
            TVBtn[] btns = new TVBtn[DataManager.GetInstance().catsavedata.catssave.Count];
            foreach (var save in DataManager.GetInstance().catsavedata.catssave)
            {
                GameObject go = perpath.FindChild("Cat0" + save.id).gameObject;
                go.GetComponent<UIEventListener>().onClick += OnClick;
                go.transform.localScale = Vector3.one;
                go.transform.localPosition = new Vector3(-137 + 105 * (i % 4), 195 - 110 * (i / 4), 0);
                CatListIconPanel c = new CatListIconPanel();
                c.transform = go.transform;
                c.Init();
                caticonpanelList.Add(c);
                btns[i] = c.transform.GetComponent<TVBtn>();
                btns[i].isScrollViewBTN = true;
                btns[i].touchToOnClick = false;
                btns[i].tvonchoose = ontvchoose;
                btns[i].tvonclick = ontvclick;
                i++;
            }
            // The buttons go to the scroll view's ControlUITV as a table of i entries, four to a
            // row, for remote navigation.
            transform.FindChild("Scroll View").GetComponent<ControlUITV>().refreshButtonsTable(btns, i, 4);
        }
    }

    /// <summary>
    /// Only cats with a level above 0 are kept, sorted by GameManager.SortCat, and assigned to icon
    /// slots by position. Icons beyond the adopted count are hidden, so slot i may show a different
    /// cat from the one it was named after.
    /// </summary>
    public void ResetCats()
    {
        List<CatSave> savelist = new List<CatSave>();
        foreach (var save in DataManager.GetInstance().catsavedata.catssave)
        {
            if (save.lv > 0)
            {
                savelist.Add(save);
            }
        }
        GameManager.SortCat(savelist);
        for (int i = 0; i < caticonpanelList.Count; i++)
        {
			if(i<savelist.Count)
			{
				caticonpanelList[i].Reset(savelist[i], true);
				
			}
			else
			{
				caticonpanelList[i].Show(false);
			}
        }
    }

    /// <summary>
    /// When remote focus lands on an icon, that icon's cat details are shown.
    /// </summary>
    public void ontvchoose(object obj)
    {
        TVBtn b = (TVBtn) obj;
        foreach (var icon in caticonpanelList)
        {
            if (icon.transform == b.transform)
            {
                RefreshCatDetail(icon.catinfo);
                break;
            }
        }
    }

    public void showChooseCat(bool b)
    {
        transform.FindChild("ChooseCat").gameObject.SetActive(b);
    }

    /// <summary>
    /// With HP above 0, asks whether to spend 1 HP to play with the chosen cat, passing its id to
    /// YesGame. Otherwise it offers five HP for the refresh price.
    /// </summary>
    public void ontvclick(object obj)
    {
        TVBtn b = (TVBtn) obj;

        if (DataManager.GetInstance().catsavedata.account.hp > 0)
        {
            foreach (var icon in caticonpanelList)
            {
                if (icon.transform == b.transform)
                {
                    NoticePanel.GetInstance().Notice04(YesGame, icon.catinfo.id, null, "是否消耗体力进入游戏",
                        CostType.HP, 1);
                    break;
                }
            }
        }
        else
        {
            NoticePanel.GetInstance().Notice04(Yes, null, "是否购买5点体力", CostType.GOLDFISH,
                GameManager.getrefreshGamePrice());
        }

    }

    /// <summary>
    /// If the price is affordable, adds 5 HP and counts one more HP purchase.
    /// </summary>
    private void Yes()
    {
        if (GameManager.IsMoneyEnough(CostType.GOLDFISH, GameManager.getrefreshGamePrice()))
        {
            DataManager.GetInstance().SetHpCount(DataManager.GetInstance().catsavedata.account.hp + 5);
            DataManager.GetInstance().SetResetHpCount(DataManager.GetInstance().catsavedata.account.resethpcount + 1);
        }
    }

    /// <summary>
    /// Starts the game, records one more game for the cat and takes 1 HP. The details are then
    /// refreshed so the totals include this game, and the chooser is hidden.
    /// </summary>
    private void YesGame(int id)
    {
        CatInfo info = DataManager.GetInstance().GetCat(id);
        StoneScissors.GetInstance().Init();
        StoneScissors.GetInstance().StartGame(info);
        UIControl.GetInstance().AddPanelUITV(StoneScissors.GetInstance().transform.gameObject);
        DataManager.GetInstance().AddCatTotalGame(info.id, 1);
        DataManager.GetInstance().SetHpCount(DataManager.GetInstance().catsavedata.account.hp - 1);
        RefreshCatDetail(info);
        showChooseCat(false);
    }
    /// <summary>
    /// Swaps the pooled model for the new cat's and shows its quality, name and its first win and
    /// game totals.
    /// </summary>
    public void RefreshCatDetail(CatInfo ci)
    {
        catinfo = ci;
        if (catObj && OutSide.GetInstance().pool.IsSpawned(catObj.transform))
        {
            OutSide.GetInstance().pool.Despawn(catObj.transform);
        }
        
        float height = 0;
        // The listed cat ids are raised 22 units above the shared position.
        if (ci.id == 30 || ci.id == 43 || ci.id == 37 || ci.id == 35 || ci.id == 38)
        {
            height = 22;
        }
        catObj = OutSide.GetInstance().pool.Spawn("Cat0" + ci.id).gameObject;
        Transform catdetailpanel = transform.FindChild("CatDetail");
        catObj.transform.position = catdetailpanel.FindChild("catPos").position;
        catObj.transform.parent = catdetailpanel;
        catObj.transform.localScale = Vector3.one*90;
        SkeletonAnimation catanim = catObj.transform.FindChild("Skeleton").GetComponent<SkeletonAnimation>();
        catanim.GetComponent<Renderer>().sortingOrder = 4;
        // Cat 43 loops one of two actions chosen with even odds; every other cat loops its own
        // idle animation.
        if (ci.id == 43)
        {
            catanim.state.SetAnimation(0, (UnityEngine.Random.Range(0,100) < 50) ? "action01" : "action02", true);
        }else
        catanim.state.SetAnimation(0, ci.tujiananim, true);
        catObj.transform.localPosition += new Vector3(0, height);
        UISprite qualityUI = transform.FindChild("ChooseCat").FindChild("Quality").FindChild("bg").FindChild("Sprite").GetComponent<UISprite>();
        qualityUI.spriteName = "level" + ci.quality.ToString().ToLower();
        qualityUI.MakePixelPerfect();
        UILabel nameLabel = catdetailpanel.FindChild("nameLabel").GetComponent <UILabel>();
        nameLabel.text = ci.catname;
        nameLabel.color = GameManager.GetQualityColor(ci.quality);
        CatSave save = DataManager.GetInstance().GetCatSave(ci.id);
        catdetailpanel.FindChild("winLabel").GetComponent<UILabel>().text = save.wintotal[0] + string.Empty;
        catdetailpanel.FindChild("totalLabel").GetComponent<UILabel>().text = save.gametotal[0] + string.Empty;
        catdetailpanel.FindChild("totalquality").GetComponent<UISprite>().spriteName = GameManager.getGameLevelTotal(save.gametotal[0]);
        catdetailpanel.FindChild("winquality").GetComponent<UISprite>().spriteName = GameManager.getGameLevelTotal(save.wintotal[0]);
    }

    /// <summary>
    /// GameBtn does nothing. RuleBtn opens the rules and hides the chooser, and CloseBtn2 destroys
    /// the rule panel and shows the chooser again. Any other name is treated as a cat icon: the
    /// first click selects it, and a second click on the already selected cat acts like the
    /// remote's confirm.
    /// </summary>
    public void OnClick(GameObject obj)
    {
        if (obj.name == "GameBtn")
        {
        }else
        if (obj.name == "RuleBtn")
        {
            if (TheRulePanel == null)
            {
                InitTheRulePanel();
            }
            TheRulePanel.gameObject.SetActive(true);
            UIControl.GetInstance().AddPanelUITV(TheRulePanel.gameObject);
            showChooseCat(false);
        }
        else
        if (obj.name == "CloseBtn")
        {
            Show(false);
            UIControl.GetInstance().ClosePanelUITV(transform.gameObject);
        }
        else
        if (obj.name == "CloseBtn2")
        {
            
            TheRulePanel.gameObject.SetActive(false);
            UIControl.GetInstance().ClosePanelUITV(TheRulePanel.gameObject);
            GameObject.Destroy(TheRulePanel.gameObject);
            TheRulePanel = null;
            showChooseCat(true);
        }
        else
        {
            foreach (var c in caticonpanelList)
            {
                if (obj.name == c.transform.name)
                {
                    if (c.catinfo == catinfo)
                    {
                        ontvclick(obj.GetComponent<TVBtn>());
                    }
                    else
                    {
                        RefreshCatDetail(c.catinfo);
                    }
                    break;
                }
            }
        }
    }
}
