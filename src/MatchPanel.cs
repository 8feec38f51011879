/*
 * Drives a two-level match selection UI: a chapter panel with six chapter buttons and star-reward
 * boxes, and a levels panel with ten level buttons for the chosen chapter. Init, reached through
 * Show(true), creates or reuses the panel prefab, routes every button click to the single OnClick
 * dispatcher, and hooks update to a fixed-update event that hides reward boxes scrolled toward the
 * scroll view's edges. Choosing a chapter stores it in biglv and calls refreshLevelInfo, which
 * turns chapter and slot into level ids and fills each level button from DataManager save and info
 * records. The one-key refresh and one-key clean actions, and RefreshBtnState, walk the same ten
 * level ids of biglv and read per-level clean counters keyed by chapter and id.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// Used through the static GetInstance accessor; its transform is only usable after Init has found
/// or instantiated the prefab.
/// </summary>
public class MatchPanel : PanelBase
{
    /// <summary>
    /// Set on the first Init call; SetTestLabel, refreshLevelInfo and refreshBigLvBtn do nothing
    /// while it is false.
    /// </summary>
    public bool hasInit = false;
    UILabel testLabel;
    private GameObject rulepanel = null;
    public GameObject levelspanel;
    public GameObject personalpanel;
    /// <summary>
    /// Chapter shown in the levels panel, 1 to 6 when set from a chapter button or chooseFirst; it
    /// stays 0 until then, and level button clicks are ignored while it is 0.
    /// </summary>
    int biglv = 0;

    UISlider levelSlider;

    UILabel todaycleancount;//扫荡次数

    public UILabel starcountLabel;
    GameObject takbtn;
    /// <summary>
    /// 小关按钮列表
    /// </summary>
    public List<levelBtn> btnList = new List<levelBtn>();
    /// <summary>
    /// Chapter buttons personalBtn01 to personalBtn06 in order, so index i is chapter i + 1.
    /// </summary>
    List<GameObject> personalBtnList = new List<GameObject>();
    /// <summary>
    /// Reward buttons levelreward01 to levelreward06, index-aligned with personalBtnList.
    /// </summary>
    public List<GameObject> levelrewardBtn = new List<GameObject>();

    public itemRewardPanel levelrewarditem = new itemRewardPanel();

    /// <summary>
    /// The "zhuangtai/box" child of each chapter reward button, in the same order; update toggles
    /// these by scroll position.
    /// </summary>
    List<GameObject> personalpanelBox = new List<GameObject>();

    public MatchPanel()
    {

    }
    /// <summary>
    /// Created when the type is first used; GetInstance only builds a new one if this field is
    /// null.
    /// </summary>
    private static MatchPanel _instance = new MatchPanel();
    public static MatchPanel GetInstance()
    {
        if (_instance == null)
        {
            _instance = new MatchPanel();
        }
        return _instance;
    }
    public void Init()
    {
        Debug.Log("MatchPanel ~~~~~~~~~~~~~~~~  init");
        // The flag is set before any other work, so a second call returns here and the += handler
        // subscriptions below are never added twice.
        if (!hasInit)
        {
            hasInit = true;
        }
        else
        {
            return;
        }
        // With no transform yet, a leftover MatchPanel(Clone) under Common is destroyed before a
        // fresh prefab is instantiated, leaving one copy under that parent.
        if (transform == null)
        {
            Transform parent = UIControl.GetInstance().transform.FindChild("Common");
            if (parent.FindChild("MatchPanel(Clone)"))
            {
                GameObject.Destroy(parent.FindChild("MatchPanel(Clone)").gameObject);
            }
            GameObject panelobj = Instantiate(Resources.Load("Prefabs/UI/MatchPanel/MatchPanel") as GameObject, parent) as GameObject;
            panelobj.transform.localPosition = new Vector3(0, -23, -521);
            panelobj.transform.localScale = new Vector3(1, 1, 1);
            transform = panelobj.transform;
        }
        personalpanel = transform.FindChild("PersonalPanel").gameObject;
        Transform uiGrid = personalpanel.transform.FindChild("Scroll View/UIGrid");
        transform.FindChild("CloseBtn").GetComponent<UIEventListener>().onClick += OnClick;
        personalBtnList.Clear();
        levelrewardBtn.Clear();
        // Six chapter buttons are laid out 250 units apart from -244.3, e.g. i = 1 gives x =
        // -244.3 and i = 6 gives x = 1005.7; the matching reward button copies that x so it sits
        // in the same column.
        for (int i = 1; i <= 6; i++)
        {
            uiGrid.FindChild("personalBtn0" + i).GetComponent<UIEventListener>().onClick += OnClick;
            personalBtnList.Add(uiGrid.FindChild("personalBtn0" + i).gameObject);
            personalBtnList[i - 1].transform.localPosition = new Vector3(-244.3f + 250 * (i - 1), personalBtnList[i - 1].transform.localPosition.y, personalBtnList[i - 1].transform.localPosition.z);
            TVBtn tb = personalBtnList[i - 1].GetComponent<TVBtn>();
            // Touch does not trigger a click here; choosing the button through TVBtn calls
            // tvonchoose, which refreshes the level list for that chapter.
            tb.touchToOnClick = false;
            tb.tvonchoose = tvonchoose;
            uiGrid.FindChild("levelreward0" + i).GetComponent<UIEventListener>().onClick += OnClick;
            levelrewardBtn.Add(uiGrid.FindChild("levelreward0" + i).gameObject);
            levelrewardBtn[i - 1].transform.localPosition = new Vector2(personalBtnList[i - 1].transform.localPosition.x, levelrewardBtn[i - 1].transform.localPosition.y);
        }


        levelspanel = transform.FindChild("LevelsPanel").gameObject;

        levelspanel.transform.FindChild("OneKeyCleanBtn").GetComponent<UIEventListener>().onClick += OnClick;
        levelspanel.transform.FindChild("OneKeyRefreshBtn").GetComponent<UIEventListener>().onClick += OnClick;
        levelspanel.transform.FindChild("CloseBtn3").GetComponent<UIEventListener>().onClick += OnClick;
        btnList.Clear();
        // Ten level buttons are spaced 260 apart from -261, e.g. i = 10 gives x = 2079; each is
        // wrapped in a levelBtn initialised from its transform.
        for (int i = 1; i <= 10; i++)
        {
            Transform btnTrans = levelspanel.transform.FindChild("Scroll View/UIGrid/LevelBtn0" + i);
            btnTrans.localPosition = new Vector3(-261 + 260 * (i - 1), btnTrans.localPosition.y, btnTrans.localPosition.z);
            TVBtn tb = btnTrans.GetComponent<TVBtn>();
            tb.isScrollViewBTN = true;
            btnTrans.GetComponent<UIEventListener>().onClick += OnClick;
            levelBtn newlb = new levelBtn();
            newlb.Init(btnTrans);
            btnList.Add(newlb);
        }


        testLabel = levelspanel.transform.FindChild("testLabel").GetComponent<UILabel>();
        levelSlider = levelspanel.transform.FindChild("slider").GetComponent<UISlider>();
        todaycleancount = levelspanel.transform.FindChild("todayclean").GetComponent<UILabel>();

        personalpanel.transform.FindChild("RuleBtn").GetComponent<UIEventListener>().onClick += OnClick;

        starcountLabel = levelspanel.transform.FindChild("LevelReward").FindChild("starcount").GetComponent<UILabel>();
        levelrewarditem.Init(levelspanel.transform.FindChild("LevelReward").FindChild("item"));
        takbtn = levelspanel.transform.FindChild("LevelReward").FindChild("takeBtn").gameObject;
        takbtn.GetComponent<UIEventListener>().onClick += OnClick;

        personalpanelBox.Clear();
        // Boxes are collected in the same order as levelreward01 to levelreward06, so box i
        // belongs to chapter i + 1.
        for (int i = 0; i < 6; i++)
        {
            GameObject rewardBtn = personalpanel.transform.FindChild("Scroll View/UIGrid/levelreward0" + (i + 1)).gameObject;
            personalpanelBox.Add(rewardBtn.transform.FindChild("zhuangtai/box").gameObject);
        }
        // The MonoComponent is added only when absent; update then runs on each of its
        // OnFixedUpdate events with the frame delta.
        if (!transform.GetComponent<MonoComponent>())
        {
            transform.gameObject.AddComponent<MonoComponent>();
        }
        transform.GetComponent<MonoComponent>().OnFixedUpdate += this.update;

    }
    /// <summary>
    /// Only showing triggers initialisation; Show(false) on a panel that was never initialised goes
    /// straight to the base class.
    /// </summary>
    public override void Show(bool b)
    {
        if (b && !hasInit)
        {
            this.Init();
        }
        base.Show(b);

    }
    /// <summary>
    /// Builds the rule panel at most once while it exists; a stale RulePanel(Clone) child is
    /// destroyed first, and CloseBtn2 is routed to OnClick, which destroys the panel and clears the
    /// field so the next RuleBtn click builds it again.
    /// </summary>
    private void InitRulePanel()
    {
        if (rulepanel != null)
        {
            return;
        }
        if (transform.FindChild("RulePanel(Clone)"))
        {
            GameObject.Destroy(transform.FindChild("RulePanel(Clone)").gameObject);
        }
        GameObject panelobj = Instantiate(Resources.Load("Prefabs/UI/MatchPanel/RulePanel") as GameObject, transform) as GameObject;
        panelobj.transform.localPosition = new Vector3(0, +25.5f, -1099);
        panelobj.transform.localScale = new Vector3(1, 1, 1);
        rulepanel = panelobj;
        rulepanel.transform.FindChild("CloseBtn2").GetComponent<UIEventListener>().onClick += OnClick;
    }

    /// <summary>
    /// While the panel and the chapter panel are active, each reward box's world x is compared with
    /// the scroll view panel's left and right edges; a box within 0.1 units of either edge or
    /// beyond it is hidden, otherwise shown, and SetActive is called only when the state actually
    /// changes.
    /// </summary>
    private void update(float deltatime)
    {
        if (transform != null)
        {
            if (transform.gameObject.activeSelf)
            {
                if (personalpanel.activeSelf)
                {
                    UIScrollView sv = personalpanel.transform.FindChild("Scroll View").GetComponent<UIScrollView>();
                    // worldCorners index 0 is bottom-left and index 3 is bottom-right, so their x
                    // values give the visible horizontal range.
                    Vector3[] boundary = sv.panel.worldCorners;
                    float minX = boundary[0].x;
                    float maxX = boundary[3].x;
                    for (int i = 0; i < personalpanelBox.Count; i++)
                    {
                        Vector2 pos = personalpanelBox[i].transform.position;
                        if (pos.x - 0.1f <= minX || pos.x + 0.1f >= maxX)
                        {
                            if (personalpanelBox[i].activeSelf)
                            {
                                personalpanelBox[i].SetActive(false);
                            }
                        }
                        else
                        {
                            if (!personalpanelBox[i].activeSelf)
                            {
                                personalpanelBox[i].SetActive(true);
                            }
                        }
                    }
                }
            }
        }
    }


    /// <summary>
    /// Puts the selected level number on testLabel, then redraws the current chapter's level list
    /// using biglv.
    /// </summary>
    public void SetTestLabel(int i)
    {
        if (!hasInit)
        {
            return;
        }
        testLabel.text = "当前选中关卡等级:" + i;
        refreshLevelInfo(biglv);
    }
    /// <summary>
    /// Always returns DataManager's level record, whether or not it redraws; chapter button clicks
    /// use that value to pick which level button gets focus. Chapters 1 to 6 get their own title,
    /// and any other value falls to the default title.
    /// </summary>
    public int refreshLevelInfo(int i)
    {
        if (!hasInit || transform == null)
        {
            return DataManager.GetInstance().GetLevelRecord();
        }
        switch (i)
        {
            case 1:
                {
                    levelspanel.transform.FindChild("levelname").GetComponent<UILabel>().text = "热身赛";
                }
                break;
            case 2:
                {
                    levelspanel.transform.FindChild("levelname").GetComponent<UILabel>().text = "预选赛";
                }
                break;
            case 3:
                {
                    levelspanel.transform.FindChild("levelname").GetComponent<UILabel>().text = "小区赛";
                }
                break;
            case 4:
                {
                    levelspanel.transform.FindChild("levelname").GetComponent<UILabel>().text = "市级赛";
                }
                break;
            case 5:
                {
                    levelspanel.transform.FindChild("levelname").GetComponent<UILabel>().text = "全国大赛";
                }
                break;
            case 6:
                {
                    levelspanel.transform.FindChild("levelname").GetComponent<UILabel>().text = "世界杯";
                }
                break;
            default:
                {
                    levelspanel.transform.FindChild("levelname").GetComponent<UILabel>().text = "测试赛";
                }
                break;
        }
        // Level ids are slot + 1 + (chapter - 1) * 10, e.g. chapter 3, slot j = 4 gives id 25.
        int maxlevel = DataManager.GetInstance().GetLevelRecord();
        for (int j = 0; j < btnList.Count; j++)
        {
            int id = j + 1 + (i - 1) * 10;
            FightLevelSave myFLS = DataManager.GetInstance().getFightLevelSave(id);
            // A save with id 0 marks a level with no record: its info is loaded at difficulty 1
            // (GameManager.fightLv in test mode), it gets zero stars, and it is shown only when id
            // does not exceed the level record or test mode is on.
            if (myFLS.id == 0)
            {
                if (GameManager.testmode)
                {
                    btnList[j].fightlevelinfo = DataManager.GetInstance().getFightLevelInfo(id, GameManager.fightLv);
                }
                else
                {
                    btnList[j].fightlevelinfo = DataManager.GetInstance().getFightLevelInfo(id, 1);
                }
                btnList[j].SetStar(0);
                if (id > maxlevel && !GameManager.testmode)
                {
                    btnList[j].SetActive(false);
                }
                else
                {
                    btnList[j].SetActive(true);
                }
            }
            else
            {
                btnList[j].SetActive(true);
                if (GameManager.testmode)
                {
                    btnList[j].fightlevelinfo = DataManager.GetInstance().getFightLevelInfo(id, GameManager.fightLv);
                }

                else
                {
                    // A recorded level is always shown; its info is loaded one difficulty above
                    // the saved lv, capped at lv 4, e.g. lv 2 loads 3 and lv 4 loads 4, and its
                    // stars equal the saved lv.
                    btnList[j].fightlevelinfo = DataManager.GetInstance().getFightLevelInfo(id, myFLS.lv < 4 ? myFLS.lv + 1 : myFLS.lv);
                }
                btnList[j].SetStar(myFLS.lv);
            }
            btnList[j].levelname.text = btnList[j].fightlevelinfo.name;
            btnList[j].levelname.effectColor = GameManager.GetPersonalityColorEffect(btnList[j].fightlevelinfo.personality);
            // The head icon comes from the third entry of the level's catList, so every level info
            // needs at least three cats.
            btnList[j].headicon.spriteName = btnList[j].fightlevelinfo.catList[2].image;
            btnList[j].SetLevelCount();
        }
        // Slider fill is the chapter's stars over 40, e.g. 30 stars gives 0.75.
        levelSlider.value = DataManager.GetInstance().GetLevelStars(i) / 40f;
        refreshClean();

        refreshlevelreward(i);
        return maxlevel;
    }

    public void refreshClean()
    {
        // Shows today's usable clean count against the VIP battle count.
        todaycleancount.text = "今日扫荡次数:" + DataManager.GetInstance().getCleanCanUseCountToday() + "/" + DataManager.GetInstance().GetVipBattleCount();
    }

    /// <summary>
    /// Chapter i + 1 is unlocked when i * 10 is below the level record, e.g. record 15 unlocks
    /// chapters 1 and 2 while chapter 3 (20) stays locked; the stars object is hidden in both
    /// cases, though its label is still filled for unlocked chapters.
    /// </summary>
    public void refreshBigLvBtn()
    {
        if (!hasInit)
        {
            return;
        }
        int levelrecord = DataManager.GetInstance().GetLevelRecord();
        for (int i = 0; i < personalBtnList.Count; i++)
        {
            if (i * 10 < levelrecord)
            {
                personalBtnList[i].transform.FindChild("stars").gameObject.SetActive(false);
                personalBtnList[i].transform.FindChild("lock").gameObject.SetActive(false);
                int starnumber = DataManager.GetInstance().GetLevelStars(i + 1);
                personalBtnList[i].transform.FindChild("stars").FindChild("Label").GetComponent<UILabel>().text = starnumber + "/40";
            }
            else
            {
                personalBtnList[i].transform.FindChild("stars").gameObject.SetActive(false);
                personalBtnList[i].transform.FindChild("lock").gameObject.SetActive(true);
            }
        }
        // Every reward button gets its star label and three claim flags from GetLevelRewardBigLv,
        // checked against the three thresholds in xingxingRewardPanel.needNum; both lists need at
        // least three entries.
        for (int i = 0; i < levelrewardBtn.Count; i++)
        {
            int starnumber = DataManager.GetInstance().GetLevelStars(i + 1);
            levelrewardBtn[i].transform.FindChild("stars/Label").GetComponent<UILabel>().text = starnumber + "/40";
            List<int> loglist = DataManager.GetInstance().GetLevelRewardBigLv(i + 1);

            levelrewardBtn[i].transform.FindChild("zhuangtai/Sprite_1").gameObject.SetActive(false);
            levelrewardBtn[i].transform.FindChild("zhuangtai/Sprite_2").gameObject.SetActive(false);
            levelrewardBtn[i].transform.FindChild("zhuangtai/Sprite_3").gameObject.SetActive(false);

            bool cankaituo = false;
            int getrewardcount = 0;
            int[] needstarscount = xingxingRewardPanel.needNum;
            // A non-zero flag counts as claimed; an unclaimed tier whose threshold the chapter's
            // stars reach makes the box openable, e.g. flags [1,0,0] with enough stars for the
            // second tier gives one claimed tier and cankaituo true.
            for (int j = 0; j < 3; j++)
            {
                if (loglist[j] == 0)
                {
                    if (needstarscount[j] > starnumber)
                    {

                    }
                    else
                    {
                        cankaituo = true;
                    }
                }
                else
                {
                    getrewardcount++;
                }
            }
            SkeletonAnimation anim = levelrewardBtn[i].transform.FindChild("zhuangtai/box").GetComponent<SkeletonAnimation>();
            // All three claimed plays "open", any claimable tier plays "idle2", otherwise "idle1";
            // each is skipped while the skeleton's state is null.
            if (getrewardcount >= 3)
            {
                if(anim.state!=null)
                anim.state.SetAnimation(0, "open", true);
            }
            else if (cankaituo)
            {
                if (anim.state != null)
                    anim.state.SetAnimation(0, "idle2", true);
            }
            else 
            {
                if (anim.state != null)
                    anim.state.SetAnimation(0, "idle1", true);
            }
        }
    }
    void refreshlevelreward(int biglv)
    {
    }
    /// <summary>
    /// Matches the chosen TVBtn's object name to personalBtn01 to personalBtn06, then stores that
    /// chapter and redraws the level list without switching panels.
    /// </summary>
    private void tvonchoose(System.Object obj)
    {

        for (int i = 1; i <= 6; i++)
        {
            if (((TVBtn)obj).transform.gameObject.name == "personalBtn0" + i)
            {
                biglv = i;
                refreshLevelInfo(i);
                break;
            }
        }
    }
    /// <summary>
    /// Jumps straight into chapter 1's level list, hiding the chapter panel.
    /// </summary>
    public void chooseFirst()
    {
        personalpanel.SetActive(false);
        levelspanel.SetActive(true);
        biglv = 1;
        refreshLevelInfo(1);
    }
    /// <summary>
    /// When the clicked TVBtn has a ControlUITV with a downControl, focus moves to that control
    /// after 0.1 seconds.
    /// </summary>
    private void tvonclick(System.Object obj)
    {

        if (((TVBtn)obj).myControlUITV)
        {

            if (((TVBtn)obj).myControlUITV.downControl)
            {
                ((TVBtn)obj).myControlUITV.WaitForTimesChangeUiInPanel(0.1f, ((TVBtn)obj).myControlUITV.downControl);
            }
        }

    }
    /// <summary>
    /// count is the total price passed through the confirmation dialog; only when IsMoneyEnough
    /// accepts it are the clean counts of chapter biglv reset and the clean button state refreshed.
    /// </summary>
    void RefreshYes(int count)
    {
        if (GameManager.IsMoneyEnough(CostType.GOLDFISH, count, true))
        {
            DataManager.GetInstance().ResetCleanCount(biglv);
            NoticePanel.GetInstance().Notice02("刷新成功");
            RefreshBtnState();
        }
    }
    /// <summary>
    /// The first code in myShopList selects whether month-card or week-card times are refreshed;
    /// the pay panel then opens with the item whose index is parsed from myShopList[1][0], and
    /// int.Parse throws if that entry is not an integer.
    /// </summary>
    private void PayYes()
    {
        if (GSDKpay.GetInstance().myShopList[0][0] == "001")
        {
            PayPanel.GetInstance().RefSuperYueKaTime();
            PayPanel.GetInstance().RefYuekeTime();
        }
        else if (GSDKpay.GetInstance().myShopList[0][0] == "019")
        {
            PayPanel.GetInstance().RefWeekCardTime();
            PayPanel.GetInstance().RefSuperWeekCard();
        }
        PayPanel.GetInstance().transform.FindChild("propitems").GetComponent<ControlUITV>().SetInitChooseBtn();
        PayPanel.GetInstance().Show(true);
        SoundManager.GetInstance().SetBackgroundMusic("shopAndEggs");
        PayPanel.GetInstance().ChoosePayItem(int.Parse(GSDKpay.GetInstance().myShopList[1][0]));
    }

    /// <summary>
    /// The clean button uses "anniu_2" only when today's clean count is positive and some level of
    /// chapter biglv passes the lv 4 gate (or test mode is on), has a save record, and has a
    /// positive clean count; otherwise it uses "anniu_3".
    /// </summary>
    public void RefreshBtnState()
    {
        bool hascleanleft = false;
        int Tcleanacount = DataManager.GetInstance().getCleanCanUseCountToday();

        if (Tcleanacount <= 0)
        {
            hascleanleft = false;
        }
        else
        {
            for (int i = 0; i < 10; i++)
            {
                FightLevelSave myFLS = DataManager.GetInstance().getFightLevelSave(i + 1 + 10 * (biglv - 1));
                FightLevelInfo myFLI = DataManager.GetInstance().getFightLevelInfo(myFLS.id, myFLS.lv);
                if (myFLS.lv < 4 && !GameManager.testmode)
                {
                    continue;
                }
                else
                {
                    if (myFLS.id == 0)
                    {
                        continue;
                    }
                    // Counters are keyed by chapter and id, with the chapter derived from the id,
                    // e.g. id 25 gives (25 - 1) / 10 + 1 = 3.
                    int cleancount = DataManager.GetInstance().getCleanCount((myFLS.id - 1) / 10 + 1, myFLS.id);
                    int resetcleancount = DataManager.GetInstance().getResetCleanCount((myFLS.id - 1) / 10 + 1, myFLS.id);
                    if (cleancount > 0)
                    {
                        hascleanleft = true;
                        break;

                    }
                }
            }
        }

        if (!hascleanleft)
        {

            levelspanel.transform.FindChild("OneKeyCleanBtn").GetComponent<UISprite>().spriteName = "anniu_3";
            levelspanel.transform.FindChild("OneKeyCleanBtn").GetComponent<UIButton>().normalSprite = "anniu_3";

        }
        else
        {
            levelspanel.transform.FindChild("OneKeyCleanBtn").GetComponent<UISprite>().spriteName = "anniu_2";
            levelspanel.transform.FindChild("OneKeyCleanBtn").GetComponent<UIButton>().normalSprite = "anniu_2";
        }
    }
    /// <summary>
    /// Every button's click comes here and is told apart by object name; the reward-button loop
    /// returns on a match and the chapter and level loops stop after their match.
    /// </summary>
    private void OnClick(GameObject obj)
    {
        if (obj.name == "OneKeyRefreshBtn")//一键刷新
        {
            // Both one-key actions need a month card or super card; without one, a prompt offers
            // PayYes, worded for a month card or, when GSDKpay.isOperator is set, a week card.
            if (!VIPData.GetInstance().isMonthCardOrSuperCard())
            {
                if (!GSDKpay.isOperator)
                    NoticePanel.GetInstance().Notice04(PayYes, null, "购买月卡开启此功能，是否立即前往", CostType.FREE);
                else
                    NoticePanel.GetInstance().Notice04(PayYes, null, "购买周卡开启此功能，是否立即前往", CostType.FREE);
                return;
            }
            int cost = 0;
            int cleancount = 0;
            bool cankaishidou = false;
            bool isfull = false;
            // Across chapter biglv's levels that pass the lv 4 gate and have a save record, a
            // level whose reset count has reached the VIP limit (outside test mode) sets isfull
            // and is skipped; each remaining level with zero cleans left is counted and adds
            // GetBuyCleanCountPrice of its reset count, e.g. reset counts 0 and 1 cost price(0) +
            // price(1).
            for (int i = 0; i < 10; i++)
            {
                FightLevelSave myFLS = DataManager.GetInstance().getFightLevelSave(i + 1 + 10 * (biglv - 1));
                if (myFLS.lv < 4 && !GameManager.testmode)
                {
                    continue;
                }
                else
                {
                    if (myFLS.id == 0)
                    {
                        continue;
                    }
                    cankaishidou = true;
                    int tcleancount = DataManager.GetInstance().getCleanCount((myFLS.id - 1) / 10 + 1, myFLS.id);
                    int resetcleancount = DataManager.GetInstance().getResetCleanCount((myFLS.id - 1) / 10 + 1, myFLS.id);

                    Debug.Log("关卡" + myFLS.id + "重置次数" + resetcleancount);
                    if (resetcleancount >= VIPData.GetInstance().GetResetCleanCurrent()&&!GameManager.testmode)
                    {
                        isfull = true;
                        continue;
                    }
                    if (tcleancount == 0)//可以刷新
                    {
                        cleancount++;
                        cost += GameManager.GetBuyCleanCountPrice(resetcleancount);
                    }
                }
            }
            // With any level to reset, a confirmation carrying the total cost leads to RefreshYes;
            // otherwise the message depends, in order, on whether no level qualified, whether a
            // limit was hit, or nothing needed resetting.
            if (cleancount > 0)
            {
                NoticePanel.GetInstance().Notice04(RefreshYes, cost, null, "是否花费金鱼干重置" + cleancount + "关挑战次数", CostType.GOLDFISH, cost);
            }
            else
            {
                if (!cankaishidou)
                {

                    NoticePanel.GetInstance().Notice01("关卡达成4星后开启扫荡功能");
                }
                else
                {
                    if (isfull)
                    {
                        NoticePanel.GetInstance().Notice01("今日重置次数已达上限,提升VIP等级可增加次数");
                    }
                    else
                    {
                        NoticePanel.GetInstance().Notice01("没有关卡可以重置挑战次数");
                    }
                }
            }
            Debug.Log("刷新总共有" + cleancount + "关总计" + cost + "金鱼干");
        }
        if (obj.name == "OneKeyCleanBtn")//一键扫荡
        {
            if (!VIPData.GetInstance().isMonthCardOrSuperCard())
            {
                if (!GSDKpay.isOperator)
                    NoticePanel.GetInstance().Notice04(PayYes, null, "购买月卡开启此功能，是否立即前往", CostType.FREE);
                else
                    NoticePanel.GetInstance().Notice04(PayYes, null, "购买周卡开启此功能，是否立即前往", CostType.FREE);
                return;
            }

            // Each qualifying level is cleaned min(its clean count, today's remaining count)
            // times, or 5 times for rewards in test mode, and its stored clean count is lowered by
            // that amount, e.g. level count 3 with 2 left today runs 2 and stores 1.
            List<rewardInfo> getreward = new List<rewardInfo>();
            bool cankaishidou = false;
            bool getcleanreward = false;
            int cleanlevelcount = 0;
            for (int i = 0; i < 10; i++)
            {
                FightLevelSave myFLS = DataManager.GetInstance().getFightLevelSave(i + 1 + 10 * (biglv - 1));
                FightLevelInfo myFLI = DataManager.GetInstance().getFightLevelInfo(myFLS.id, myFLS.lv);
                if (myFLS.lv < 4 && !GameManager.testmode)
                {
                    continue;
                }
                else
                {
                    if (myFLS.id == 0)
                    {
                        continue;
                    }
                    cankaishidou = true;
                    // Today's remaining count is read again for every level; once it is zero or
                    // less the loop stops and no later levels are cleaned.
                    int Tcleanacount = DataManager.GetInstance().getCleanCanUseCountToday();
                    int cleancount = DataManager.GetInstance().getCleanCount((myFLS.id - 1) / 10 + 1, myFLS.id);
                    int resetcleancount = DataManager.GetInstance().getResetCleanCount((myFLS.id - 1) / 10 + 1, myFLS.id);
                    if (Tcleanacount <= 0)
                    {
                        break;
                    }
                    else
                    {
                        getcleanreward = true;
                        if (cleancount > 0)
                        {
                            int tempcleancount = cleancount;
                            if (Tcleanacount < cleancount)
                            {
                                tempcleancount = Tcleanacount;
                            }
                            List<rewardInfo> TlistReward = DataManager.GetInstance().getCleanReward(myFLI, GameManager.testmode ? 5 : tempcleancount);
                            foreach (rewardInfo trewardInfo in TlistReward)
                            {
                                bool newtype = true;
                                // Rewards sharing type and targetid are summed into one entry,
                                // e.g. 50 and 30 of the same item become 80; the updated entry is
                                // written back to its list slot.
                                for (int o = 0; o < getreward.Count; o++)
                                {
                                    if (getreward[o].type == trewardInfo.type)
                                    {
                                        if (getreward[o].targetid == trewardInfo.targetid)
                                        {
                                            rewardInfo temptrewardInfo = getreward[o];
                                            temptrewardInfo.count += trewardInfo.count;
                                            getreward[o] = temptrewardInfo;
                                            newtype = false;
                                            break;
                                        }
                                    }
                                }
                                if (newtype)
                                {
                                    getreward.Add(trewardInfo);
                                }

                            }

                            DataManager.GetInstance().setCleanCount((myFLI.id - 1) / 10 + 1, myFLI.id, cleancount - tempcleancount);
                            cleanlevelcount++;
                        }
                    }
                }
            }
            refreshClean();
            Debug.Log("一共扫荡了" + cleanlevelcount);
            // Merged rewards are shown in one reward panel, then each is granted through GetReward
            // and the clean button state is refreshed; with no rewards, the message tells apart no
            // qualifying level, no clean count left today, and levels already cleaned out.
            if (getreward.Count > 0)
            {
                NoticeRewardPanel.GetInstance().refresh(getreward, "扫荡奖励");
                foreach (rewardInfo trewardInfo in getreward)
                {
                    DataManager.GetInstance().GetReward(trewardInfo.type, trewardInfo.targetid, trewardInfo.count);
                }
                RefreshBtnState();
            }
            else
            {
                if (!cankaishidou)
                {

                    NoticePanel.GetInstance().Notice01("关卡通关大师难度后开启扫荡功能");
                }
                else
                {
                    if (!getcleanreward)
                    {
                        NoticePanel.GetInstance().Notice01("今日扫荡次数已用完，提升VIP等级可提高次数");
                    }
                    else
                    {
                        NoticePanel.GetInstance().Notice01("本章关卡今日扫荡次数已用完");
                    }
                }
            }

        }
        // Builds the rule panel on demand, shows it and registers it with UIControl for
        // navigation.
        if (obj.name == "RuleBtn")
        {
            if (rulepanel == null)
            {
                InitRulePanel();
            }
            rulepanel.SetActive(true);
            UIControl.GetInstance().AddPanelUITV(rulepanel);
        }
        // Closing destroys the rule panel and clears the field, so it is rebuilt on the next open.
        if (obj.name == "CloseBtn2" && rulepanel != null)
        {
            rulepanel.SetActive(false);
            UIControl.GetInstance().ClosePanelUITV(rulepanel);
            Destroy(rulepanel);
            rulepanel = null;
        }
        // Returns from the level list to the chapter panel and redraws chapter locks and reward
        // boxes.
        if (obj.name == "CloseBtn3")
        {
            levelspanel.SetActive(false);
             personalpanel.SetActive(true);
            UIControl.GetInstance().ClosePanelUITV(levelspanel);
            refreshBigLvBtn();
        }
        if (obj.name == "CloseBtn")
        {
            Show(false);
            UIControl.GetInstance().ClosePanelUITV(GetInstance().transform.gameObject);
        }
        // Reward button i opens the star reward panel for chapter i.
        for (int i = 1; i <= 6; i++)
        {
            if (obj.name == "levelreward0" + i)
            {
                xingxingRewardPanel.GetInstance().Show(true);
                xingxingRewardPanel.GetInstance().Refresh(i);
                UIControl.GetInstance().AddPanelUITV(xingxingRewardPanel.GetInstance().transform.gameObject);
                return;
            }
        }
        for (int i = 1; i <= 6; i++)
        {
            if (obj.name == "personalBtn0" + i)
            {
                int maxLv = DataManager.GetInstance().GetLevelRecord();
                // A chapter opens when (i - 1) * 10 is below the level record or in test mode;
                // focus goes to the last button if the record's chapter, (maxLv - 1) / 10 + 1, is
                // past i, else to record % 10 with 0 read as 10, e.g. record 23 in chapter 3
                // focuses button 3 and record 30 focuses button 10.
                if ((i - 1) * 10 < maxLv || GameManager.testmode)
                {
                    levelspanel.SetActive(true);
                    biglv = i;
                    int Tmaxlv = refreshLevelInfo(i);
                    UIControl.GetInstance().AddPanelUITV(levelspanel);
                    personalpanel.SetActive(false);
                    if ((maxLv - 1) / 10 + 1 > i)
                    {
                        levelspanel.transform.FindChild("Scroll View").GetComponent<ControlUITV>().ChangeChooseBtn(10, 1);
                    }
                    else
                    {

                        int btnindex = Tmaxlv % 10;
                        if (btnindex == 0)
                        {
                            btnindex = 10;
                        }
                        levelspanel.transform.FindChild("Scroll View").GetComponent<ControlUITV>().ChangeChooseBtn(btnindex, 1);
                    }
                    RefreshBtnState();
                }
                else
                {
                    NoticePanel.GetInstance().Notice01("通过上一个章节后开启");
                }
                break;
            }
        }

        // Level button clicks do nothing until a chapter is set; an unlocked button opens the
        // ready panel with its slot's level info.
        for (int i = 1; i <= 10; i++)
        {
            if (obj.name == "LevelBtn0" + i)
            {
                if (biglv != 0)
                {
                    if (btnList[i - 1].unlock)
                    {
                        MatchReadyPanel.GetInstance().Refresh(btnList[i - 1].fightlevelinfo);
                    }
                    else
                    {
                        NoticePanel.GetInstance().Notice01("通过前一关简单难度后开启");
                    }
                }
                break;
            }
        }
    }
}
