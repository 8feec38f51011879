/*
 * Runs a single shared panel where the player meets one outdoor cat's need by picking one of four
 * options. Refresh loads the cat's save and static info, spawns its model from the OutSide pool
 * and fills the four slots from the CatNeed table. OnClick checks the price, updates the
 * daily-mission counters and the play count, works out the favor gain and starts waitClose, which
 * plays the effects, commits the favor through DataManager and closes the panel. Meanwhile Update,
 * hooked to the MonoComponent, moves the displayed favor and level (showfavor, showlv) toward the
 * saved values, and waitClose waits for that catch-up before it decides how to close.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FeedPanel : PanelBase
{
    /// <summary>
    /// Id of the cat on show; set in Refresh and used by waitClose to look up the cat's idle
    /// animation again.
    /// </summary>
    private int id;
    /// <summary>
    /// The outdoor cat that opened the panel; after a successful option it is marked fed and its
    /// own UI is removed.
    /// </summary>
    private CatOutside catoutside;
    private CatInfo catinfo;
    private CatSave catsave;

    private UISlider favorSlider;
    private UILabel favorLabel;
    private UISprite qualitySprite;
    private UILabel nameLabel;
    private UILabel lvLabel;
    private UILabel talkLabel;
    private UILabel noteLabel;
    private GameObject heart;
    private UILabel playcountLabel;
    /// <summary>
    /// Displayed favor and level; they trail the saved values and are stepped by Update so the
    /// slider fills gradually.
    /// </summary>
    private int showfavor;
    private int showlv;
    /// <summary>
    /// Seconds gathered since the last Update step; cleared after each step.
    /// </summary>
    private float timecounting;
    /// <summary>
    /// Set once an option has been taken and cleared again by Refresh, so only one option counts
    /// per visit.
    /// </summary>
    private bool hasupdate;
    private GameObject catObj;
    private Transform heartpos;
    /// <summary>
    /// Runs parallel to feedcontents: index i holds the CatNeed shown in slot Option0(i+1).
    /// </summary>
    private List<CatNeed> currentCatNeedList = new List<CatNeed>();

    /// <summary>
    /// Four fixed option slots; the prefab children are named Option01 to Option04.
    /// </summary>
    private Transform[] feedoption = new  Transform[4];
    private FeedContent[] feedcontents = new FeedContent[4];

    private MonoComponent mono;

    public bool hasInit;

    /// <summary>
    /// Lazily created shared instance returned by GetInstance.
    /// </summary>
    private static FeedPanel _instance;

    public FeedPanel()
    {

    }

    public static FeedPanel GetInstance()
    {
        if (_instance == null)
        {
            _instance = new FeedPanel();
        }
        return _instance;
    }

    /// <summary>
    /// Runs only once; it builds the panel if it has no transform and caches the child widgets. It
    /// must run before any method touches those widgets, so Show and Refresh call it when needed.
    /// </summary>
    public void Init() {
        if (hasInit == false)
        {
            hasInit = true;
        }
        else {
            return;
        }
        if (transform == null)
        {
            Transform perpath = OutSideOperationPanel.GetInstance().transform;
            // Any leftover clone under OutSideOperationPanel is destroyed first so only one copy
            // of the panel exists.
            if (perpath.FindChild("FeedPanel(Clone)"))
                GameObject.Destroy(perpath.FindChild("FeedPanel(Clone)").gameObject);
            GameObject go = GameObject.Instantiate(Resources.Load("Prefabs/UI/OutSideOperation/FeedPanel"), perpath) as GameObject;
            go.transform.localPosition = new Vector3(0,0,-1200 - 121);
            go.transform.localScale = new Vector3(1,1,1);
            transform = go.transform;
        }
        mono = transform.GetComponent<MonoComponent>();
        // Hooking Update here is what drives the favor animation; without it the display never
        // moves and the wait loop in waitClose could wait indefinitely.
        mono.OnUpdate = Update;
        transform.FindChild("CloseBtn").GetComponent<UIEventListener>().onClick += this.OnClick;
        for (int i = 0; i < feedcontents.Length; i++)
        {
            // Slot i is looked up by name, so i = 0 maps to "Option01" and i = 3 to "Option04".
            Transform option = transform.FindChild("Option0" + ( i + 1));
            feedoption[i] = option;
            option.GetComponent<UIEventListener>().onClick += this.OnClick;
            feedcontents[i].nameLabel = option.FindChild("nameLabel").GetComponent<UILabel>();
            feedcontents[i].upLabel = option.FindChild("upLabel").GetComponent<UILabel>();
            feedcontents[i].costSprite = option.FindChild("costSprite").GetComponent<UISprite>();
            feedcontents[i].costLabel = option.FindChild("costLabel").GetComponent<UILabel>();
            feedcontents[i].iconSprite = option.FindChild("icon").GetComponent<UISprite>();
        }
        heart = transform.FindChild("heart").gameObject;
        favorSlider = transform.FindChild("Favor").GetComponent<UISlider>();
        favorLabel = transform.FindChild("Favor").FindChild("Label").GetComponent<UILabel>();
        qualitySprite = transform.FindChild("quality").GetComponent<UISprite>();
        nameLabel = transform.FindChild("nameLabel").GetComponent<UILabel>();
        lvLabel = transform.FindChild("lvLabel").GetComponent<UILabel>();
        talkLabel = transform.FindChild("Say").FindChild("Label").GetComponent<UILabel>();
        playcountLabel = transform.FindChild("playcatcount").GetComponent<UILabel>();
        noteLabel = transform.FindChild("noteLabel").GetComponent<UILabel>();

        heartpos = transform.FindChild("heartPos");
    }
    public override void Show(bool b)
    {
        if (b && !hasInit) {
            Init();
        }
        base.Show(b);
    }
    /// <summary>
    /// Hides the panel, removes it from the TV-control stack and stops every coroutine on mono,
    /// which also ends a running waitClose.
    /// </summary>
    public void CloseThisPanel()
    {
        Show(false);
        UIControl.GetInstance().ClosePanelUITV(FeedPanel.GetInstance().transform.gameObject);
        mono.StopAllCoroutines();
    }
    /// <summary>
    /// Once more than 0.05 s has passed, moves the display one favor point toward the save. While
    /// the shown level is below the saved one, favor climbs to the level cap catinfo.favor, then
    /// wraps to 0 and the level goes up. Example with a cap of 10: shown level 2 with favor 9,
    /// saved level 3 with favor 4. The next step reaches 10, wraps to level 3 with favor 0, and
    /// four more steps reach 4.
    /// </summary>
    private void Update(float deltatime)
    {
        if (timecounting > 0.05f)
        {
            // A missing save or a save with id 0 is not animated.
            if (catsave !=null && catsave.id != 0)
            {
                if (showlv < catsave.lv)
                {
                    showfavor += 1;
                    if (showfavor >= catinfo.favor)
                    {
                        showlv += 1;
                        showfavor = 0;
                    }
                    RefreshFavor();
                }
                else
                {
                    if (showfavor < catsave.favor)
                    {
                        showfavor += 1;
                        RefreshFavor();
                    }
                }
            }
            timecounting = 0;
        }
        timecounting += Time.deltaTime;
    }
    /// <summary>
    /// The close button closes the panel. An option click is handled only while no option has been
    /// taken and a cat is loaded, and it is matched to its slot by the object's name. If the price
    /// is not affordable, nothing further happens.
    /// </summary>
    private void OnClick(GameObject obj)
    {
        if (obj.name == "CloseBtn")
        {
            CloseThisPanel();
        }
        for (int i = 0; i < feedcontents.Length; i++) {
            if(hasupdate == false && catinfo != null)
            {
            if (obj.name == "Option0" + (i + 1)) {
                    bool isEnough = false;
                    if (GameManager.IsMoneyEnough(currentCatNeedList[i].costtype, currentCatNeedList[i].costcount))
                    {
                        isEnough = true;
                    }
                    if (isEnough)
                    {
                        // The need's id is cast to CatNeedType. Each of the three handled types
                        // bumps the first daily mission whose type matches (6, 8 or 7) and records
                        // the action in DataManager.
                        CatNeedType t = (CatNeedType) currentCatNeedList[i].id;
                        switch (t)
                        {
                            case CatNeedType.FOOD:
                                foreach (DailyBagSave daily in DataManager.GetInstance().catsavedata.dailybagssave)
                                {
                                    DailyMission dm = DataManager.GetInstance().GetDailyMission(daily.id);
                                    if (dm.type == 6)
                                    {
                                        DataManager.GetInstance().DailyCount(dm.id);
                                        break;
                                    }
                                }
                                DataManager.GetInstance().SetWeishi();
                                break;
                            case CatNeedType.SHIT:
                                foreach (DailyBagSave daily in DataManager.GetInstance().catsavedata.dailybagssave)
                                {
                                    DailyMission dm = DataManager.GetInstance().GetDailyMission(daily.id);
                                    if (dm.type == 8)
                                    {
                                        DataManager.GetInstance().DailyCount(dm.id);
                                        break;
                                    }
                                }
                                DataManager.GetInstance().SetChanshi();
                                break;
                            case CatNeedType.SHOWER:
                                foreach (DailyBagSave daily in DataManager.GetInstance().catsavedata.dailybagssave)
                                {
                                    DailyMission dm = DataManager.GetInstance().GetDailyMission(daily.id);
                                    if (dm.type == 7)
                                    {
                                        DataManager.GetInstance().DailyCount(dm.id);
                                        break;
                                    }
                                }
                                DataManager.GetInstance().SetXizao();
                                break;
                        }
                        
                        int favorgain = 0;

                        // Set before the asynchronous work starts, so further option clicks during
                        // the animation are ignored.
                        hasupdate = true;
                        

                        catoutside.hasfeed = true;
                        catoutside.DestroyUI();
                        // Each fed need adds one to today's play count, and the label is rebuilt
                        // with the new count and the daily maximum.
                        DataManager.GetInstance().SetplaycatCount(DataManager.GetInstance().catsavedata.account.playcatcount + 1);
                        playcountLabel.text = "[5F412A]今日喵咪互动次数：[3E87A9]" +
                                              DataManager.GetInstance().catsavedata.account.playcatcount + "[5F412A]/" +
                                              DataManager.GetInstance().getMaxPlayCatCount();
                        OutSide.GetInstance().RefreshCatState();
                        ChooseCatPanel.GetInstance().RefreshState();
                        // up is either "min,max" or a single number. With "3,6", Random.Range(3,
                        // 7) yields 3 to 6 inclusive because the integer overload excludes the
                        // upper bound. With "5" the gain is always 5.
                        string[] up = currentCatNeedList[i].up.Split(',');
                        if (up.Length > 1)
                        {
                            favorgain = UnityEngine.Random.Range(int.Parse(up[0]), int.Parse(up[1]) + 1);
                        }
                        else
                        {
                            favorgain = int.Parse(currentCatNeedList[i].up);
                        }
                        // Near max level the gain is trimmed by the overflow past a whole level:
                        // favor 8 of 10 plus 5 gives total 13, and if that level reaches the cap
                        // favorgain drops by 3 to 2.
                        if ((favorgain + catsave.favor) > catinfo.favor)
                        {
                            int total = (favorgain + catsave.favor);
                            int level = total/catinfo.favor;
                            if (catsave.lv + level >= GameManager.catmaxlevel)
                            {
                                favorgain -= (total%catinfo.favor);
                            }
                        }
                        // Options and controls are hidden while the effects run.
                        ShowOption(false);
                        // The heart effects start from the clicked option's local position.
                        mono.StartCoroutine(waitClose(favorgain, obj.transform.localPosition));
                        OutSide.GetInstance().resetrefreshneedtimer();
                        JiangliPanel.GetInstance().RefRedInfo();
                        // The first daily mission of type 17 is counted once per successful feed.
                        foreach (DailyBagSave daily in DataManager.GetInstance().catsavedata.dailybagssave)
                        {
                            DailyMission dm = DataManager.GetInstance().GetDailyMission(daily.id);
                            if (dm.type == 17)
                            {
                                DataManager.GetInstance().DailyCount(dm.id, 1);
                                JiangliPanel.GetInstance().RefRedInfo();
                                break;
                            }
                        }
                    }
                }
            }
            else
            {
                Debug.Log("喂养过了||没有选中猫");
                break;
            }
        }
    }

    /// <summary>
    /// Blocks TV key control and spawns one heart per favor point, every 0.07 s. A count of 10 or
    /// less gives that many hearts, any count above 10 gives 15, and 0 gives none. It then waits 2
    /// s and commits the favor; a true result from AddCatFavor is treated as a level-up.
    /// </summary>
    public IEnumerator waitClose(int count, Vector3 pos)
    {
        UIControl.CanResponseKeyControlUITV = false;
        for (int i = 0; i < (count > 10 ? 15 : count); i++)
        {
            UIControl.GetInstance().InitHerat(transform, pos + new Vector3(UnityEngine.Random.Range(-50f, 50f), UnityEngine.Random.Range(-30f, 30f)), heartpos.position);
            yield return new WaitForSeconds(0.07f);
        }
        yield return new WaitForSeconds(2f);
        // The level is read before AddCatFavor changes it, so a result of 0 here means this feed
        // adopted the cat.
        int lv = catsave.lv;
        bool newcat = false;
        bool lvup = false;
        if (DataManager.GetInstance().AddCatFavor(catinfo.id, count))
        {
            lvup = true;
            if (lv == 0)
            {
                //如果是等级 == 0，说明是新领养到的猫咪
                newcat = true;
            }
            UIControl.GetInstance().InitLevelUp(transform, catObj.transform.position);
            RefreshFavor();
        }
        UIControl.GetInstance().InitAddFavor(transform, catObj.transform.position, "好感度+" + count);
        // The cat plays action06 once, then returns to its looping idle animation after a 1.5 s
        // delay; the heart skeleton plays eat2.
        SkeletonAnimation catanim = catObj.transform.FindChild("Skeleton").GetComponent<SkeletonAnimation>();
        catanim.state.SetAnimation(0, "action06", false);
        catanim.state.AddAnimation(0, DataManager.GetInstance().GetCat(id).tujiananim, true, 1.5f);
        catanim = heart.transform.FindChild("New SkeletonRenderer").GetComponent<SkeletonAnimation>();
        catanim.state.SetAnimation(0, "eat2", false);
        if (catsave != null)
        {
            // Waits until Update has animated the display up to the saved favor and level.
            while (showfavor < catsave.favor || showlv < catsave.lv)
            {
                yield return new WaitForFixedUpdate();
            }
        }
        // In the new-cat and level-up branches, CloseThisPanel stops this coroutine through
        // StopAllCoroutines, so key control is restored right there. Only the plain case carries
        // on through the 2 s of waits below.
        if (newcat)
        {
            SoundManager.GetInstance().PlaySound(catinfo.soundname);
            nameLabel.text = catsave.name;
            CatListPanel.GetInstance().ResetCats();
            yield return new WaitForSeconds(1f);
            NoticePanel.GetInstance().Notice03(catinfo);
            CloseThisPanel();
            UIControl.CanResponseKeyControlUITV = true;
        }else if (lvup)
        {
            NoticePanel.GetInstance().Notice07(catinfo, true, lv, catsave.lv);
            CloseThisPanel();
            UIControl.CanResponseKeyControlUITV = true;
        }
        else
        {
            SoundManager.GetInstance().PlaySound(catinfo.soundname);
        }
        yield return new WaitForSeconds(1f);

        yield return new WaitForSeconds(1f);

        if (!newcat && !lvup)
        {
            CloseThisPanel();
            UIControl.CanResponseKeyControlUITV = true;
        }
    }

    /// <summary>
    /// Does nothing before Init, because feedoption is only filled there.
    /// </summary>
    public void ShowOption(bool b) {
        if (!hasInit)
        {
            return;
        }
        foreach (Transform trans in feedoption)
        {
            trans.gameObject.SetActive(b);
        }
        ShowControl(b);
    }
    /// <summary>
    /// Shows the animated favor against the level cap, while the level label is taken from the
    /// save.
    /// </summary>
    private void RefreshFavor()
    {
        favorSlider.value = (float)showfavor / (float)catinfo.favor;
        favorLabel.text = showfavor + "/" + catinfo.favor;
        lvLabel.text = "等级" + catsave.lv;
    }
    /// <summary>
    /// Uses the passed save's favor against the stored cat's cap. At or above
    /// GameManager.catmaxlevel, the number is replaced by the max-level text.
    /// </summary>
    public void RefreshFavor(CatSave catsave)
    {
        if (!hasInit)
        {
            return;
        }
        favorSlider.value = (float)catsave.favor / (float)catinfo.favor;
        if (catsave.lv < GameManager.catmaxlevel)
        {
            favorLabel.text = catsave.favor + "/" + catinfo.favor;
        }
        else
        {
            favorLabel.text = "满级";
        }
    }

    /// <summary>
    /// Toggles the control hint and the close button along with the options.
    /// </summary>
    private void ShowControl(bool b)
    {
        transform.FindChild("ControlNoteFEEDING").gameObject.SetActive(b);
        transform.FindChild("CloseBtn").gameObject.SetActive(b);
    }
    /// <summary>
    /// Called on each visit; it resets hasupdate and registers the panel with the TV-control stack
    /// unless GameManager.isGuding is set. Level 0 means the cat is not yet adopted, and the notes
    /// text changes to match.
    /// </summary>
    public void Refresh(CatInfo ci, CatNeedType cnt, CatOutside cos)
    {
        if (!hasInit)
        {
            Init();
        }
        id = ci.id;
        catoutside = cos;
        hasupdate = false;
        if (!transform.gameObject.activeSelf)
        {
            Show(true);
            if (!GameManager.isGuding)
            {
                UIControl.GetInstance().AddPanelUITV(FeedPanel.GetInstance().transform.gameObject);
            }
        }
        ShowOption(true);
        currentCatNeedList.Clear();
        catsave = DataManager.GetInstance().GetCatSave(ci.id);
        catinfo = ci;
        // The sprite name is "level" followed by the lower-cased quality.
        qualitySprite.spriteName = "level" + ci.quality.ToString().ToLower();
        qualitySprite.MakePixelPerfect();
        favorSlider.value = (float)catsave.favor / (float)ci.favor;
        if (catsave.lv < GameManager.catmaxlevel)
        {
            favorLabel.text = catsave.favor + "/" + ci.favor;
        }
        else
        {
            favorLabel.text = "满级";
        }
        if (catsave.lv == 0)
        {
            lvLabel.text = "未领养";
            nameLabel.text = "???";
            noteLabel.text = "好感度升满时领养此猫咪";
        }
        else
        {
            lvLabel.text = "等级" + catsave.lv;
            nameLabel.text = catsave.name;
            noteLabel.text = "好感度升满时提高此猫咪等级";
        }
        // The display starts at the saved values, so Update has nothing to animate until the favor
        // is added.
        showlv = catsave.lv;
        showfavor = catsave.favor;
        playcountLabel.text = "[5F412A]今日喵咪互动次数：[3E87A9]" + DataManager.GetInstance().catsavedata.account.playcatcount +
                              "[5F412A]/" + DataManager.GetInstance().getMaxPlayCatCount();
        // The previous model goes back to the pool before a new one is spawned, so only one model
        // sits in the panel.
        if (catObj && OutSide.GetInstance().pool.IsSpawned(catObj.transform))
        {
            OutSide.GetInstance().pool.Despawn(catObj.transform);
        }
        // The pool key is "Cat0" plus the id, so id 12 gives "Cat012".
        catObj = OutSide.GetInstance().pool.Spawn("Cat0" + catinfo.id).gameObject;
        catObj.transform.position = transform.FindChild("catPos").position;
        catObj.transform.parent = transform;
        catObj.transform.localScale = Vector3.one * 110;
        SkeletonAnimation catanim = catObj.transform.FindChild("Skeleton").GetComponent<SkeletonAnimation>();
        catanim.state.SetAnimation(0, catinfo.tujiananim, true);
        catanim.GetComponent<Renderer>().sortingOrder = 7;

        for (int i = 0; i < feedcontents.Length; i++)
        {
            // Slot i reads the CatNeed for the given need type and index i + 1. Its name and talk
            // line are picked at random from their lists. A ranged gain shows as "3~6". talkLabel
            // is overwritten on each pass, so the fourth option's line is the one that stays.
            CatNeed need =DataManager.GetInstance().GetCatNeed(cnt, i + 1);
            currentCatNeedList.Add(need);
            feedcontents[i].nameLabel.text = need.namelist[UnityEngine.Random.Range(0, need.namelist.Count)];
            string[] ups = need.up.Split(',');
            if (ups.Length > 1)
            {
                feedcontents[i].upLabel.text = int.Parse(ups[0]) + "~" +
                                               int.Parse(ups[1]);
            }
            else
            {
                feedcontents[i].upLabel.text = int.Parse(need.up) + string.Empty;
            }
            feedcontents[i].iconSprite.spriteName = need.NeedImage;
            feedcontents[i].iconSprite.MakePixelPerfect();
            feedcontents[i].iconSprite.transform.localScale = Vector3.one*0.7f;
            // Options with CostType.NONE hide the cost sprite and show the free text; the rest
            // show the currency sprite and the count.
            if(need.costtype == CostType.NONE)
            {
                feedcontents[i].costSprite.enabled = false;
                feedcontents[i].costLabel.text = "免费";
            }
            else
            {
                nguisprite sprite = GameManager.GetPriceTypeSprite(need.costtype);
                feedcontents[i].costSprite.atlas = GameManager.getAtlasByName(sprite.atlasname);
                feedcontents[i].costSprite.spriteName = sprite.spritename;
                feedcontents[i].costLabel.text = "X" + need.costcount;
            }
            talkLabel.text = need.talklist[UnityEngine.Random.Range(0, need.talklist.Count)];
        }
    }
}
