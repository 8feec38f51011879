/*
 * Shows the pre-battle screen for one level: it builds its view once from a prefab under the match
 * panel, fills in the level's name, stars, difficulty, rewards and both teams' moe totals, and
 * sends every button click to one handler. Refresh is the main entry point and calls Init first if
 * needed; the other refresh methods do nothing until Init has run. Refresh stores the level, its
 * remaining count (cleancount) and its reset count (resetcleancount) in fields. OnClick reads
 * those fields, writes changed counts through DataManager, and then calls Refresh again so the
 * labels and button sprites show the new state.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class MatchReadyPanel : PanelBase
{
    /// <summary>
    /// Init sets this to true just before building the view, so any later Init call returns at
    /// once. RefreshFightMember and refreshbattleMember do nothing while it is false.
    /// </summary>
    public bool hasInit = false;

    /// <summary>
    /// Holds the four star objects found under "starlight/1" to "starlight/4". SetStar switches
    /// them on or off.
    /// </summary>
    private GameObject[] starLight = new GameObject[4];
    /// <summary>
    /// Holds the pooled cat models that RefreshFightMember spawned. They are despawned at the start
    /// of the next call to RefreshFightMember.
    /// </summary>
    List<GameObject> fightCats = new List<GameObject>();
    /// <summary>
    /// Holds five anchor transforms, Pos1 to Pos5. The cat in team slot i is placed at index i.
    /// </summary>
    List<Transform> catpos = new List<Transform>();
    /// <summary>
    /// Holds four reward slots, item01 to item04. Rewards beyond the fourth are never shown.
    /// </summary>
    List<itemRewardPanel> itemList = new List<itemRewardPanel>();
    GameObject rulepanel;
    GameObject cleanPanel;
    UISprite cleanBtnSprite, startBtnSprite;
    UILabel costLabel,cleancountLabel;
    

    UILabel resetcleancountLabel;
    /// <summary>
    /// Counts how many times today this level's count has been reset with YesBtn. It sets the price
    /// shown for the next reset and is checked against the VIP limit.
    /// </summary>
    int resetcleancount = 0;

    /// <summary>
    /// Holds the remaining count for the current level, loaded by Refresh. CleanBtn and StartBtn
    /// both refuse to act while it is 0, and YesBtn sets it back to 5.
    /// </summary>
    int cleancount;
    UILabel levelnameLabel;

    UISprite[] membericonSprite = new UISprite[5];
    UISprite[] membericonBGSprite = new UISprite[5];
    UISprite[] memberqualitySprite = new UISprite[5];
    UILabel[] memberlvLabel = new UILabel[5];
    UILabel membermoetotal;

    UISprite[] themmembericonSprite = new UISprite[5];
    UISprite[] themmembericonBGSprite = new UISprite[5];
    UISprite[] themmemberqualitySprite = new UISprite[5];
    UILabel[] themmemberlvLabel = new UILabel[5];
    UILabel themmembermoetotal;

    UILabel selfPersonalLabel;
    UILabel selfpersonalValueLabel;
    UILabel themPersonalLabel;
    UILabel thempersonalValueLabel;
    UILabel personalLabel;

    UILabel nanduLabel;

    /// <summary>
    /// Holds the level most recently passed to Refresh. OnClick and refreshbattleMember read it,
    /// and it is null until the first Refresh.
    /// </summary>
    public FightLevelInfo fightlevelinfo;

    static MatchReadyPanel _instance;

    /// <summary>
    /// Creates the single shared instance the first time it is asked for. Init later attaches the
    /// instantiated prefab to it as its transform.
    /// </summary>
    public static MatchReadyPanel GetInstance()
    {
        if (_instance == null)
        {
            _instance = new MatchReadyPanel();
        }
        return _instance;
    }
    /// <summary>
    /// Returns without setting hasInit if the match panel has no transform yet, so a later call can
    /// still build the view.
    /// </summary>
    public void Init()
    {
        Debug.Log("MatchReadyPanel ~~~~~~~~~~~~ init");
        if (MatchPanel.GetInstance().transform == null)
        {
            return;
        }
        if (!hasInit)
		{
			hasInit = true;
		}
		else
		{
			return;
		}
		// Before instantiating, destroys any clone already left under the match panel so only one
		// copy of the view exists.
		if (transform == null)
		{
			Transform parent = MatchPanel.GetInstance().transform;
			if (parent.FindChild("MatchReadyPanel(Clone)"))
			{
				UnityEngine.Object.Destroy (parent.FindChild("MatchReadyPanel(Clone)").gameObject);
			}
			GameObject panelobj = Instantiate(Resources.Load("Prefabs/UI/MatchPanel/MatchReadyPanel") as GameObject,parent) as GameObject;
			panelobj.transform.localPosition = new Vector3 (-56, -5, -2000);
			panelobj.transform.localScale = new Vector3 (0.9f, 0.9f, 1);
			transform = panelobj.transform;
		}
        // Clears the list before filling it so it holds exactly the four slots, item01 to item04.
        itemList.Clear();
        for (int i=0;i<4;i++)
        {
            itemRewardPanel item = new itemRewardPanel();
            item.Init(transform.FindChild("Items").FindChild("item0" + (i + 1)));
            itemList.Add(item);
        }

        rulepanel = transform.FindChild("RulePanel").gameObject;

        cleanPanel = transform.FindChild("CleanPanel").gameObject;
        resetcleancountLabel = cleanPanel.transform.FindChild("resetcleancount").GetComponent<UILabel>();
        costLabel = cleanPanel.transform.FindChild("cost").FindChild("Label").GetComponent<UILabel>();
        // Every button goes to the same OnClick, which tells them apart by GameObject name.
        // Renaming a child in the prefab therefore silently disconnects that button.
        cleanPanel.transform.FindChild("YesBtn").GetComponent<UIEventListener>().onClick += OnClick;
        cleanPanel.transform.FindChild("NoBtn").GetComponent<UIEventListener>().onClick += OnClick;
        rulepanel.transform.FindChild("CloseBtn2").GetComponent<UIEventListener>().onClick += OnClick;
        transform.FindChild("RuleBtn").GetComponent<UIEventListener>().onClick += OnClick;
        transform.FindChild("CloseBtn").GetComponent<UIEventListener>().onClick += OnClick;
        transform.FindChild("ChangeBtn").GetComponent<UIEventListener>().onClick += OnClick;
        transform.FindChild("StartBtn").GetComponent<UIEventListener>().onClick += OnClick;
        transform.FindChild("CleanBtn").GetComponent<UIEventListener>().onClick += OnClick;
        transform.FindChild("ResetCleanBtn").GetComponent<UIEventListener>().onClick += OnClick;

        cleanBtnSprite = transform.FindChild("CleanBtn").GetComponent<UISprite>();
        startBtnSprite = transform.FindChild("StartBtn").GetComponent<UISprite>();
        cleancountLabel = transform.FindChild("CleanBtn").FindChild("cleancount").GetComponent<UILabel>();
        // The child names "1" to "4" map to starLight[0] to starLight[3].
        for (int i = 1; i <= 4; i++)
        {
            starLight[i - 1] = transform.FindChild("starlight").FindChild(i + "").gameObject;
        }

        catpos.Clear();
        for (int i = 1; i <= 5; i++)
        {
            catpos.Add(transform.FindChild("Cats").FindChild("Pos"+i));
        }

        Transform self = transform.FindChild("Self");
        Transform them = transform.FindChild("Them");

        selfPersonalLabel =self.FindChild("personal").GetComponent<UILabel>();
        selfpersonalValueLabel = self.FindChild("personalvalue").GetComponent<UILabel>();

        themPersonalLabel = them.FindChild("personal").GetComponent<UILabel>();
        thempersonalValueLabel = them.FindChild("personalvalue").GetComponent<UILabel>();

        // The loop length comes from membericonSprite, which has 5 entries. The same pass fills
        // the Self and Them widgets from Cat01 to Cat05.
        for (int i = 1; i <= membericonSprite.Length; i++)
        {
            Transform child = self.FindChild("Cat0"+i);
            membericonBGSprite[i - 1] = child.GetComponent<UISprite>();
            memberqualitySprite[i-1]=child.FindChild("Sprite").GetComponent<UISprite>();
            membericonSprite[i-1]=child.FindChild("icon").GetComponent<UISprite>();
            memberlvLabel[i-1]=child.FindChild("lvLabel").GetComponent<UILabel>();

            child = them.FindChild("Cat0" + i);
            themmembericonBGSprite[i - 1] = child.GetComponent<UISprite>();
            themmemberqualitySprite[i - 1] = child.FindChild("Sprite").GetComponent<UISprite>();
            themmembericonSprite[i - 1] = child.FindChild("icon").GetComponent<UISprite>();
            themmemberlvLabel[i - 1] = child.FindChild("lvLabel").GetComponent<UILabel>();
        }
        membermoetotal = transform.FindChild("Self").FindChild("moe").FindChild("Label").GetComponent<UILabel>();
        themmembermoetotal= transform.FindChild("Them").FindChild("moe").FindChild("Label").GetComponent<UILabel>();

        nanduLabel = transform.FindChild("Background").FindChild("nandu").GetComponent<UILabel>();
        levelnameLabel = transform.FindChild("levelname").GetComponent<UILabel>();
        personalLabel = transform.FindChild("personal").GetComponent<UILabel>();
    }

    /// <summary>
    /// Showing the panel builds it first if needed. Hiding it only forwards to the base class.
    /// </summary>
    public override void Show(bool b)
    {
        if (b)
        {
            if (!hasInit)
            {
                Init();
            }
        }
        base.Show(b);
    }
    /// <summary>
    /// Only "StartBtn" is handled. Any other name is ignored.
    /// </summary>
    public void uitvSelectBtn(string btn)
    {
        if (btn == "StartBtn")
        {
            transform.GetComponent<ControlUITV>().ChangeChooseBtn(transform.FindChild("StartBtn").GetComponent<TVBtn>());
        }
    }

    /// <summary>
    /// Replaces the 3D cat models with one per non-zero id in the first five entries of getMyCats.
    /// This requires that list to have at least five entries. The prefab name is "Cat0" plus the
    /// id, so id 3 becomes "Cat03" and id 12 becomes "Cat012".
    /// </summary>
    public void RefreshFightMember()
    {
        if (!hasInit)
        {
            return;

        }
        if (transform == null)
        {
            return;
        }
        // A model is despawned only if the pool still counts it as spawned, so models already
        // returned to the pool are not despawned twice.
        foreach (GameObject go in fightCats)
        {
            if (OutSide.GetInstance().pool.IsSpawned(go.transform))
            {
                OutSide.GetInstance().pool.Despawn(go.transform);
            }
        }

        fightCats.Clear();
        List<CatSave> listcat = DataManager.GetInstance().getMyCats();
        for (int i = 0; i < 5; i++)
        {
            if (listcat[i].id != 0)
            {
                Transform newcat = OutSide.GetInstance().pool.Spawn("Cat0" + listcat[i].id);
                newcat.position = catpos[i].position;
                newcat.parent = transform;
                // The negative x mirrors the model horizontally, and the whole vector is then
                // scaled to 80.
                newcat.localScale = new Vector3(-1,1,1)*80;
                SkeletonAnimation sa = newcat.FindChild("Skeleton").GetComponent<SkeletonAnimation>();
                sa.GetComponent<Renderer>().sortingOrder = 2;
                fightCats.Add(newcat.gameObject);
            }
        }
        // refreshbattleMember also writes this label with its own computed total, so whichever
        // method runs last decides what is shown.
        membermoetotal.text =DataManager.GetInstance().getMoeTotal()+"";
    }

    /// <summary>
    /// Called both to open the panel for a level and to redraw it after a click changes saved
    /// counts. It always hides the match panel's level list first.
    /// </summary>
    public void Refresh(FightLevelInfo info)
    {
        if (!hasInit)
        {
            Init();
        }
        MatchPanel.GetInstance().levelspanel.SetActive(false);

        // While GameManager.isGuding is true, this step skips showing the panel, registering it
        // for TV navigation and focusing StartBtn. refreshreward below still calls Show(true), so
        // the panel becomes visible anyway.
        if (!(GetInstance().transform.gameObject.activeSelf) && (!GameManager.isGuding))
        {
            Show(true);
            UIControl.GetInstance().AddPanelUITV(GetInstance().transform.gameObject, null);
            uitvSelectBtn("StartBtn");
        }

        fightlevelinfo = info;
        levelnameLabel.text = info.name;
		// The saved level value fightsave.lv sets the number of lit stars. A value of 4 also
		// changes the button states below and unlocks CleanBtn.
		FightLevelSave fightsave = DataManager.GetInstance().getFightLevelSave (info.id);
		SetStar (fightsave.lv);
        // Values 1 to 4 select the four difficulty texts. Any other value leaves the previous text
        // in place.
        switch(info.lv)
        {
            case 1: nanduLabel.text = "简单";break;
            case 2: nanduLabel.text = "普通"; break;
            case 3: nanduLabel.text = "困难"; break;
            case 4: nanduLabel.text = "大师"; break;
        }

        // Each case gives the three personality labels the same text and colour. RANDOM takes the
        // colour of Personality.NONE. An unlisted value leaves the previous text and colour.
        switch (fightlevelinfo.personality)
        {
            case Personality.BEAUTIFUL:
                selfPersonalLabel.text = themPersonalLabel.text = "美丽:"; personalLabel.text = "美丽";
                personalLabel.color = selfPersonalLabel.color = themPersonalLabel.color = GameManager.GetPersonalityColor32(Personality.BEAUTIFUL);
                break;
            case Personality.CLEVER:
                selfPersonalLabel.text = themPersonalLabel.text = "聪明:"; personalLabel.text = "聪明";
                personalLabel.color = selfPersonalLabel.color = themPersonalLabel.color = GameManager.GetPersonalityColor32(Personality.CLEVER);
                break;
            case Personality.CUTE:
                selfPersonalLabel.text = themPersonalLabel.text = "可爱:"; personalLabel.text = "可爱";
                personalLabel.color = selfPersonalLabel.color = themPersonalLabel.color = GameManager.GetPersonalityColor32(Personality.CUTE);
                break;
            case Personality.HANDSOME:
                selfPersonalLabel.text = themPersonalLabel.text = "帅气:"; personalLabel.text = "帅气";
                personalLabel.color = selfPersonalLabel.color = themPersonalLabel.color = GameManager.GetPersonalityColor32(Personality.HANDSOME);
                break;
            case Personality.MEEK:
                selfPersonalLabel.text = themPersonalLabel.text = "温顺:"; personalLabel.text = "温顺";
                personalLabel.color = selfPersonalLabel.color = themPersonalLabel.color = GameManager.GetPersonalityColor32(Personality.MEEK);
                break;
            case Personality.RANDOM:
                selfPersonalLabel.text = themPersonalLabel.text = "错误:"; personalLabel.text = "错误";
                personalLabel.color = selfPersonalLabel.color = themPersonalLabel.color = GameManager.GetPersonalityColor32(Personality.NONE);
                break;
        }

        // The player's side shows their moe for the level's personality. The opponent's value uses
        // the overload that takes the whole level info.
        selfpersonalValueLabel.text = DataManager.GetInstance().getOnePerMoeTotal(info.personality)+"";
        thempersonalValueLabel.text =DataManager.GetInstance().getOnePerMoeTotal(info)+"";

        refreshreward(info.dropList);
        refreshbattleMember();

        // The group number is ((id - 1) / 10) + 1 in integer division, so ids 1 to 10 fall in
        // group 1. For example, id 23 gives 22 / 10 + 1 = 3. OnClick uses the same expression for
        // its set calls.
        cleancount=DataManager.GetInstance().getCleanCount(((info.id - 1) / 10) + 1, info.id);
         resetcleancount = DataManager.GetInstance().getResetCleanCount(((info.id - 1) / 10) + 1, info.id);

        cleancountLabel.text = "本关扫荡次数" + cleancount + "/5";
        resetcleancountLabel.text = "今日已重置次数:"+resetcleancount+ "/"+VIPData.GetInstance().GetResetCleanCurrent();
        // The price comes from the current resetcleancount, so it is the price of the next reset.
        costLabel.text = "X"+GameManager.GetBuyCleanCountPrice(resetcleancount);

        cleancountLabel.gameObject.SetActive(true);

        // With no count left, both buttons use "anniu_3". At level value 4, both use "anniu_2".
        // Below 4, CleanBtn uses "anniu_3", StartBtn uses "anniu_2", and the count label is
        // hidden.
        if (cleancount == 0)
        {
            cleanBtnSprite.spriteName = "anniu_3";
            startBtnSprite.spriteName = "anniu_3";
        }
        else
        {
			if (fightsave.lv == 4)
			{
				cleanBtnSprite.spriteName = "anniu_2";
				startBtnSprite.spriteName = "anniu_2";
			}
			else
			{
                cleancountLabel.gameObject.SetActive(false);
				cleanBtnSprite.spriteName = "anniu_3";
				startBtnSprite.spriteName = "anniu_2";
			}
        }

		if (fightsave.lv != 4)
		{
			startBtnSprite.transform.FindChild ("Label").GetComponent<UILabel> ().text = "挑战";
		}
		else
		{
			startBtnSprite.transform.FindChild ("Label").GetComponent<UILabel> ().text = "挑战";
		}
	}

    /// <summary>
    /// Moves the Items row right as the reward count falls: 4 or more rewards add 0, 3 add 81, 2
    /// add 123, and 1 or 0 add 189. The base offset (259, -94) is then added, so 2 rewards give
    /// (382, -94). Slots past the reward count are hidden.
    /// </summary>
    public void refreshreward(List<rewardInfo> info)
    {
        Show(true);
        Vector3 pos = Vector3.zero;
        if (info.Count > 3)
        {
            pos = Vector3.right*(0);
        }
        else if (info.Count > 2)
        {
            pos = Vector3.right * 81;
        }
        else if (info.Count > 1)
        {
            pos = Vector3.right * 123;
        }
        else
        {
            pos = Vector3.right * 189;
        }
        pos = pos + new Vector3(259, -94);
        transform.FindChild("Items").transform.localPosition = pos;      
        for (int i = 0; i < itemList.Count; i++)
        {
            if (i < info.Count)
            {
                
                nguisprite sprite = GameManager.GetRewardTypeSprite(info[i].type, info[i].targetid);
                // The last argument is true only for CAT rewards.
                if (info[i].type == RewardType.CAT)
                {
                    itemList[i].Refresh(sprite, GameManager.GetRewardTypeName(info[i].type, info[i].targetid), info[i].count, true);
                }
                else
                {
                    itemList[i].Refresh(sprite, GameManager.GetRewardTypeName(info[i].type, info[i].targetid), info[i].count, false);
                }
            }
            else
            {
                itemList[i].Show(false);
            }
        }
    }

    /// <summary>
    /// Computes and shows both teams' icons and moe totals. It does nothing until Init has run and
    /// a level has been set by Refresh.
    /// </summary>
    public void refreshbattleMember()
    {
        if (!hasInit)
        {
            return;

        }
        if (fightlevelinfo != null)
        {
            // battlemember is a comma-separated list of cat ids, and 0 means an empty slot. For
            // example, "3,0,7,0,0" shows slots 1 and 3. With fewer than five entries, the icons
            // are left untouched and the total shown is 0.
            string membersstring = DataManager.GetInstance().catsavedata.account.battlemember;
            string[] membersid = membersstring.Split(',');
            int totalmoe = 0;
            if (membersid.Length >= 5)
            {
                for (int i = 0; i < 5; i++)
                {
                    // An empty or non-numeric entry among the five makes int.Parse throw, which
                    // ends the whole refresh.
                    int id = int.Parse(membersid[i]);
                    if (id != 0)
                    {
                        int addmoe = 0;
                        membericonSprite[i].transform.parent.gameObject.SetActive(true);
                        membericonSprite[i].color = Color.white;
                        CatInfo catinfo = DataManager.GetInstance().GetCat(id);
                        CatSave catsave = DataManager.GetInstance().GetCatSave(id);
                        membericonSprite[i].spriteName = catinfo.image;
                        memberlvLabel[i].text = "等级" + catsave.lv;
                        string qualityname = catinfo.quality.ToString();
                        memberqualitySprite[i].spriteName = "level" + qualityname.ToLower();
                        memberqualitySprite[i].MakePixelPerfect();
                        memberqualitySprite[i].transform.localScale = Vector3.one * 0.8f;
                        membericonBGSprite[i].spriteName = qualityname;
                        // For each attribute j, the cat adds startmoe + floor(updatemoe * moeLvAdd
                        // * (lv - 1)) + add. For example, startmoe 10, updatemoe 2, moeLvAdd 1, lv
                        // 3 and add 0 give 10 + 4 = 14, and a level 1 cat gets no growth term.
                        // updatemoe and add must be at least as long as startmoe.
                        for (int j = 0; j < catinfo.startmoe.Count; j++)
                        {
                            addmoe += catinfo.startmoe[j] + Mathf.FloorToInt(catinfo.updatemoe[j] * GameManager.moeLvAdd * (catsave.lv - 1)) + catsave.add[j];
                        }
                        CatFriendShip friendship = DataManager.GetInstance().GetCatFriendShip(catinfo, catsave.friendshiplevel);
                        // Applies the friendship bonus as a percentage and rounds down. For
                        // example, 57 with addpercent 20 gives floor(68.4) = 68. The skill moe is
                        // added after this step, so the bonus does not scale it.
                        addmoe = Mathf.FloorToInt(addmoe * (1 + friendship.addpercent * 0.01f));
                        totalmoe += addmoe;
                        totalmoe += (DataManager.GetInstance().getMoeByCatSkill(catsave, catinfo)); 
                    }
                    else
                    {
                        membericonSprite[i].transform.parent.gameObject.SetActive(false);
                    }
                }
            }
            // The multiplier applies once to the team sum, not to each cat.
            totalmoe *= GameManager.moeTotalAdd;
            membermoetotal.text = totalmoe + "";


            totalmoe = 0;
            // The opponent team comes from the level itself. A slot is shown only when its id is
            // non-zero and its lv is above 0. Its CatSave is used directly instead of being looked
            // up among the player's saves.
            List<CatSave> listcat = DataManager.GetInstance().getLevelCat(fightlevelinfo);
            for (int i = 0; i < 5; i++)
            {
                if (listcat[i].id != 0 && listcat[i].lv > 0)
                {
                    int addmoe = 0;
                    themmembericonSprite[i].transform.parent.gameObject.SetActive(true);
                    themmembericonSprite[i].color = Color.white;
                    CatInfo catinfo = DataManager.GetInstance().GetCat(listcat[i].id);
                    CatSave catsave = listcat[i];
                    themmembericonSprite[i].spriteName = catinfo.image;
                    themmemberlvLabel[i].text = "等级" + catsave.lv;
                    string qualityname = catinfo.quality.ToString();
                    themmemberqualitySprite[i].spriteName = "level" + qualityname.ToLower();
                    themmemberqualitySprite[i].MakePixelPerfect();
                    themmemberqualitySprite[i].transform.localScale = Vector3.one * 0.8f;
                    themmembericonBGSprite[i].spriteName = qualityname;
                    for (int j = 0; j < catinfo.startmoe.Count; j++)
                    {
                        addmoe += catinfo.startmoe[j] + Mathf.FloorToInt(catinfo.updatemoe[j] * GameManager.moeLvAdd * (catsave.lv - 1)) + catsave.add[j];
                    }

                    CatFriendShip friendship = DataManager.GetInstance().GetCatFriendShip(catinfo, catsave.friendshiplevel);
                    addmoe = Mathf.FloorToInt(addmoe * (1 + friendship.addpercent * 0.01f));
                    totalmoe += addmoe;
                    totalmoe += (DataManager.GetInstance().getMoeByCatSkill(catsave, catinfo));
                }
                else
                {
                    themmembericonSprite[i].transform.parent.gameObject.SetActive(false);
                }
            }
            totalmoe *= GameManager.moeTotalAdd;
            themmembermoetotal.text = totalmoe + "";
        }
    }
    /// <summary>
    /// Lights the first count stars. For example, count 2 lights stars 0 and 1 and switches off 2
    /// and 3. A count of 4 or more lights all four, and 0 or less lights none.
    /// </summary>
    void SetStar(int count)
    {
        for (int i = 0; i < starLight.Length; i++)
        {
            if (i < count)
            {
                starLight[i].SetActive(true);
            }
            else
            {
                starLight[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// This is the confirm callback that Notice04 receives. It refreshes one pair of card timers
    /// depending on the code in myShopList[0][0], opens PayPanel with the music switched, and
    /// preselects the item whose index is parsed from myShopList[1][0].
    /// </summary>
    void PayYes()
    {
        if(GSDKpay.GetInstance().myShopList[0][0]=="001")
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
        SoundManager.GetInstance().SetBackgroundMusic("shopAndEggs", 1f);
        PayPanel.GetInstance().ChoosePayItem(int.Parse(GSDKpay.GetInstance().myShopList[1][0]));
    }
	/// <summary>
	/// Each branch tests a different name, so one click runs at most one branch even though they
	/// are separate if statements.
	/// </summary>
	void OnClick(GameObject obj)
	{
        if (obj.name == "CleanBtn")
        {
			
			// CleanBtn works only on levels whose saved value has reached 4, unless testmode is
			// on.
			FightLevelSave fightsave = DataManager.GetInstance().getFightLevelSave (fightlevelinfo.id);
			if (fightsave.lv < 4 && !GameManager.testmode)
			{
				NoticePanel.GetInstance().Notice01 ("通过大师难度后开启");
				return;
			}

            // canuse is the remaining allowance for today from DataManager. It is checked only
            // when the saved level value is above 3, so in testmode a lower level skips this
            // check.
            int canuse=DataManager.GetInstance().getCleanCanUseCountToday();
            if (cleancount > 0)
            {
                //购买月卡才能扫荡
                if (!VIPData.GetInstance().isMonthCardOrSuperCard())
                {
                    if (!GSDKpay.isOperator)
                    {
                        NoticePanel.GetInstance().Notice04(PayYes, null, "购买月卡开启此功能，是否立即前往", CostType.FREE, 0);
                    }
                    else
                    {
                        NoticePanel.GetInstance().Notice04(PayYes, null, "购买周卡开启此功能，是否立即前往", CostType.FREE, 0);
                    }
                    return;
                }
                
                if (fightsave.lv > 3)
                {
                    if (canuse <= 0)
                    {
                        NoticePanel.GetInstance().Notice01("今日扫荡次数已用完，提升VIP等级可提高次数");
                        return;
                    }
                }
                // All remaining runs are cashed in at once: cleancount runs (5 in testmode) are
                // rewarded, each reward is granted, and the count is then set to 0. Refresh
                // redraws the panel so both buttons switch to their empty state.
                List<rewardInfo> reward = DataManager.GetInstance().getCleanReward(fightlevelinfo, (GameManager.testmode?5:cleancount));
                foreach (rewardInfo info in reward)
                {
                    DataManager.GetInstance().GetReward(info.type, info.targetid, info.count);
                }
                NoticeRewardPanel.GetInstance().refresh(reward,"扫荡奖励");
                DataManager.GetInstance().setCleanCount(((fightlevelinfo.id - 1) / 10) + 1, fightlevelinfo.id, 0);
                Refresh(fightlevelinfo);
            }
            else
            {
                NoticePanel.GetInstance().Notice01("本关今日扫荡次数已用完");
            }
        }
        // YesBtn confirms a reset. Once the reset count reaches today's VIP limit, it refuses
        // unless testmode is on, and the message depends on whether vip is below 15.
        if (obj.name == "YesBtn")
        {
            if (resetcleancount >=VIPData.GetInstance().GetResetCleanCurrent()&&!GameManager.testmode)
            {
                if (DataManager.GetInstance().catsavedata.account.vip < 15)
                {
                    NoticePanel.GetInstance().Notice01("今日重置次数已达上限,提升VIP等级可增加次数");
                }
                else
                {
                    NoticePanel.GetInstance().Notice01("今日重置次数已达上限");
                }
                return;
            }
            if (GameManager.IsMoneyEnough(CostType.GOLDFISH, GameManager.GetBuyCleanCountPrice(resetcleancount), true))
            {
                // A reset sets the count back to 5 and increments the reset count. Refresh then
                // reloads both values, so the cost label shows the higher price of the following
                // reset.
                DataManager.GetInstance().setCleanCount(((fightlevelinfo.id-1) / 10) + 1, fightlevelinfo.id, 5);
                DataManager.GetInstance().setResetCleanCount(((fightlevelinfo.id - 1) / 10) + 1, fightlevelinfo.id, resetcleancount+1);
                Refresh(fightlevelinfo);
                NoticePanel.GetInstance().Notice01("重置挑战次数成功");
                cleanPanel.SetActive(false);
                UIControl.GetInstance().ClosePanelUITV(cleanPanel);
            }
            else
            {
                NoticePanel.GetInstance().Notice01("金鱼干不足");
            }
        }
        if (obj.name == "NoBtn")
        {
            cleanPanel.SetActive(false);
            UIControl.GetInstance().ClosePanelUITV(cleanPanel);
        }

        // ResetCleanBtn only opens the reset popup. YesBtn and NoBtn close it.
        if(obj.name=="ResetCleanBtn")
        {
            cleanPanel.SetActive(true);
            UIControl.GetInstance().AddPanelUITV(cleanPanel, null);
        }
		// Before hiding this panel, CloseBtn restores the level list and has MatchPanel redraw its
		// button states.
		if (obj.name == "CloseBtn")
		{
            MatchPanel.GetInstance().levelspanel.SetActive(true);
            MatchPanel.GetInstance().RefreshBtnState();
            MatchPanel.GetInstance().refreshClean();
            Show(false);
            UIControl.GetInstance().ClosePanelUITV(GetInstance().transform.gameObject);
        }
        if (obj.name == "RuleBtn")
        {
            rulepanel.SetActive(true);
            UIControl.GetInstance().AddPanelUITV(rulepanel, null);
        }
        if (obj.name == "CloseBtn2")
        {
            rulepanel.SetActive(false);
            UIControl.GetInstance().ClosePanelUITV(rulepanel);
        }
		// Opens the team list on tab 0, registers it for TV navigation, and moves focus to its
		// button index 1.
		if (obj.name=="ChangeBtn")
		{
            CatListPanel.GetInstance().Show(true);
            CatListPanel.GetInstance().OpenPanel(0);
            UIControl.GetInstance().AddPanelUITV(CatListPanel.GetInstance().transform.gameObject, null);
            CatListPanel.GetInstance().transform.GetComponent<ControlUITV>().DefaultUITV.ChangeChooseBtn(1);
        }
		// A fight starts only if the level id is non-zero, some count remains, the team has at
		// least one cat and, at level value 4, today's allowance is not used up.
		if (obj.name == "StartBtn")
		{
            if (fightlevelinfo.id != 0)
            {
                int canuse=DataManager.GetInstance().getCleanCanUseCountToday();
                if (cleancount > 0)
                {
                    if (DataManager.GetInstance().getMyCatsCount() > 0)
                    {
                       
                        FightLevelSave fightsave = DataManager.GetInstance().getFightLevelSave(fightlevelinfo.id);
                        if (fightsave.lv > 3)
                        {
                            if (canuse <= 0)
                            {
                                NoticePanel.GetInstance().Notice01("今日扫荡次数已用完，提升VIP等级可提高次数");
                                return;
                            }
                        }
                        List<CatSave> catlist = DataManager.GetInstance().getLevelCat(fightlevelinfo);
                        Personality personality = fightlevelinfo.personality;
                        if (personality == Personality.RANDOM)
                        {
                            // The integer form of Random.Range excludes its maximum, so a RANDOM
                            // level fights with one of the values 1 to 5.
                            personality = (Personality)UnityEngine.Random.Range(1, 6);
                        }
                        Battle.GetInstance().StartFight(DataManager.GetInstance().getMyCats(), catlist, personality, fightlevelinfo);

                        // The count is spent only after StartFight has been called, and only for
                        // levels above value 3. Lower levels keep their count unchanged.
                        if (fightsave.lv > 3)
                        {
                            DataManager.GetInstance().setCleanCount(((fightlevelinfo.id - 1) / 10) + 1, fightlevelinfo.id, cleancount - 1);
                        }
                        Refresh(fightlevelinfo);
                    }
                    else
                    {
                        NoticePanel.GetInstance().Notice01("请先在队伍上阵喵咪");
                    }
                }
                else
                {
                    NoticePanel.GetInstance().Notice01("本关今日扫荡次数已用完");
                }
            }
            else
            {
                Debug.LogError("关卡数据少了");
            }
        }
	}
}
