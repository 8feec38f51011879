/*
 * Builds and runs a single settings panel. On first use it loads the panel prefab under the UI
 * root's "Common" node and attaches click handlers for the close, sound, music, change-avatar and
 * code-exchange buttons. It copies the sound and music settings and the account data from
 * DataManager into sprites and labels. A separate avatar-choice panel is created only when needed,
 * and its grid cells are kept in headiconlist in the same index order as catsavedata.catssave.
 * TV-remote input drives the text field: tvonclick sets a flag, update selects the field once the
 * confirm key is released, and onGetkey deselects it and moves focus to the exchange button.
 */
using GSDKUnityLib;
using LitJson;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SettingPanel : PanelBase {
    private UIButton closebtn;
    private UISprite soundbtn;
    private UISprite musicbtn;
    private UISprite exchangeBtn;
    /// <summary>
    /// Follows UIInput.isSelected of the code field and is updated only by oninputbtn while the
    /// panel is active.
    /// </summary>
    private bool isopenInput;
    /// <summary>
    /// Set by tvonclick, cleared by update when the confirm key is released, and reset by
    /// Show(true).
    /// </summary>
    private bool waitEnterKeyUp;
    private MonoComponent mono;
    private Transform ChooseCatPhotoPanel;
    private List<UISprite> headiconlist = new List<UISprite>();
    /// <summary>
    /// Because this field is set eagerly, GetInstance returns this same object from the very first
    /// call.
    /// </summary>
    private static SettingPanel _instance = new SettingPanel();
    private bool isinit;
    private GameObject inputbtn;
    public static SettingPanel GetInstance() {
        if (_instance == null)
            _instance = new SettingPanel();
        return _instance;
    }

    /// <summary>
    /// The isinit guard means a second call returns before any listener is attached, so click
    /// handlers are never added twice.
    /// </summary>
    public void Init() {
        if (!isinit)
        {
            isinit = true;
        }
        else {
            return;
        }
        // A prefab is instantiated only when the inherited transform is unset. Any existing clone
        // under "Common" is destroyed first, so only one copy of the panel remains.
        if (transform == null)
        {
            var par = UIControl.GetInstance().transform.FindChild("Common");
            if (par.FindChild("SettingPanel(Clone)"))
            {
                GameObject.Destroy(par.FindChild("SettingPanel(Clone)").gameObject);
            }
            var SettingPanel = GameObject.Instantiate(Resources.Load("Prefabs/UI/SettingPanel/SettingPanel") as GameObject, par) as GameObject;
            SettingPanel.transform.localPosition = new Vector3(0, -23f, 0);
            SettingPanel.transform.localScale = new Vector3(1f, 1f, 1f);
            transform = SettingPanel.transform;
        }

        // The added component calls update once per frame; update polls for the confirm-key
        // release that tvonclick waits on.
        mono = transform.gameObject.AddComponent<MonoComponent>();
        mono.OnUpdate = update;

        closebtn = transform.FindChild("CloseBtn").GetComponent<UIButton>();
        closebtn.GetComponent<UIEventListener>().onClick += OnClick;
        soundbtn = transform.FindChild("move/SoundBtn").GetComponent<UISprite>();
        musicbtn = transform.FindChild("move/MusicBtn").GetComponent<UISprite>();
        transform.FindChild("move/ChangeBtn").GetComponent<UIEventListener>().onClick += OnClick;
        exchangeBtn = transform.FindChild("move/Btn").GetComponent<UISprite>();
        exchangeBtn.GetComponent<UIEventListener>().onClick += OnClick;
        musicbtn.GetComponent<UIEventListener>().onClick += OnClick;
        soundbtn.GetComponent<UIEventListener>().onClick += OnClick;
        inputbtn = transform.FindChild("move/Jihuoma").gameObject;
        // There are three input hooks: a remote click on the field calls tvonclick, every text
        // change calls inputonchange, and ControlUITV's updata callback calls oninputbtn.
        inputbtn.GetComponent<TVBtn>().tvonclick = tvonclick;
        EventDelegate.Add(inputbtn.GetComponent<UIInput>().onChange, inputonchange);
        GetInstance().transform.GetComponent<ControlUITV>().updata = oninputbtn;
        RefShow();

        // On the internal-network platform, the code label, the input field, the exchange button
        // and the user ID are all hidden.
        if (GameManager.IsInternalNetworkPlatform)
        {
            transform.FindChild("move/Background/Label (1)").gameObject.SetActive(false);
            transform.FindChild("move/Jihuoma").gameObject.SetActive(false);
            transform.FindChild("move/Btn").gameObject.SetActive(false);
            transform.FindChild("move/userID").gameObject.SetActive(false);
        }
    }

    public override void Show(bool b)
    {
        // Show(true) runs Init lazily. It also clears waitEnterKeyUp, so a flag left over from the
        // last opening cannot select the field on the next key release.
        if (b && !isinit) {
            Init();
        }
        base.Show(b);
        if (b) {
            waitEnterKeyUp = false;
            refreshUserId();
        }
    }


    private void InitChooseCatPanel() {
        // The panel is built once and reused until CloseBtn2 destroys it and sets this reference
        // back to null.
        if (ChooseCatPhotoPanel != null) return;

        if (transform.FindChild("ChooseCat(Clone)")) {
            GameObject.Destroy(transform.FindChild("ChooseCat(Clone)").gameObject);
        }
        var ChooseCatPhoto = GameObject.Instantiate(Resources.Load("Prefabs/UI/SettingPanel/ChooseCat") as GameObject, transform) as GameObject;
        ChooseCatPhoto.transform.localPosition = new Vector3(0, 0, -1227);
        ChooseCatPhoto.transform.localScale = new Vector3(1f, 1f, 1f);
        ChooseCatPhotoPanel = ChooseCatPhoto.transform;

        var cells = ChooseCatPhotoPanel.FindChild("Scroll View").FindChild("UIGrid");
        var cellIndex = 0;
        var height_start = -30f;
        headiconlist.Clear();
        foreach (Transform cell in cells)
        {
            // Cells are laid out six per row using integer division, and only y changes. For
            // example, cells 0–5 get y = -30, cells 6–11 get y = -130, and cell 13 gets y = -230.
            cell.localPosition = new Vector3(cell.localPosition.x, height_start - (100) * (cellIndex / 6), cell.localPosition.z);
            cellIndex++;
            // The order of headiconlist is the UIGrid child order. Both showList and OnClick map
            // position i to catssave[i].
            headiconlist.Add(cell.GetComponent<UISprite>());
            cell.GetComponent<TVBtn>().isScrollViewBTN = true;
            cell.GetComponent<TVBtn>().canEndToEnd = false;
            cell.GetComponent<UIEventListener>().onClick += OnClick;
        }

        ChooseCatPhotoPanel.FindChild("CloseBtn2").GetComponent<UIEventListener>().onClick += OnClick;
    }

    /// <summary>
    /// Removes line feeds, carriage returns and spaces each time the text changes, so "AB C\n"
    /// becomes "ABC". Running it again on the cleaned text changes nothing.
    /// </summary>
    void inputonchange()
    {
        var value = inputbtn.GetComponent<UIInput>().value;
        value = value.Replace("\n", string.Empty);
        value = value.Replace("\r", string.Empty);
        value = value.Replace(" ", string.Empty);
        inputbtn.GetComponent<UIInput>().value = value;
    }


    public void oninputbtn()
    {
        if (GetInstance().transform == null || !GetInstance().transform.gameObject.activeInHierarchy)
        {
            return;
        }
        // Copies the field's selection state only when it differs from the stored value.
        if (isopenInput != inputbtn.GetComponent<UIInput>().isSelected)
        {
            isopenInput = inputbtn.GetComponent<UIInput>().isSelected;
        }
    }

    public void onGetkey(ControlUITV.enterKey key)
    {
        // Back and Enter are handled the same way. If focus is on the exchange button, an OnClick
        // message is sent to that object first. Then the field is deselected, the out-key UI is
        // turned off, and focus moves to exchangeBtn.
        if (key== ControlUITV.enterKey.Back ||  key ==ControlUITV.enterKey.Enter)
        {
            if (transform.GetComponent<ControlUITV>().nowBtn.gameObject.name == "Btn")
            {
                transform.GetComponent<ControlUITV>().nowBtn.gameObject.SendMessage("OnClick");
            }
            inputbtn.GetComponent<UIInput>().isSelected = false;
            GetInstance().transform.GetComponent<ControlUITV>().SetOutKeyUI(false, null);
            transform.GetComponent<ControlUITV>().ChangeChooseBtn(exchangeBtn.transform.GetComponent<TVBtn>());

        }
    }

    void update(float t)
    {
        // Waiting for the key-up means the press that triggered tvonclick is already over before
        // the field is cleared and selected.
        if (waitEnterKeyUp)
        {
            if (Input.GetKeyUp(KeyCode.Return) ||
                                Input.GetKeyUp(GameManager.DPAD_CENTER) ||
                                Input.GetKeyUp(KeyCode.JoystickButton0)
                    )
            {
                waitEnterKeyUp = false;
                inputbtn.GetComponent<UIInput>().value = null;
                inputbtn.GetComponent<UIInput>().isSelected = true;
            }
        }
    }

    public void tvonclick(System.Object obj)
    {
        // Sets the flag only when the field is not selected yet, so clicking a field that is
        // already active does not clear its text.
        if (!inputbtn.GetComponent<UIInput>().isSelected)
        {
            waitEnterKeyUp = true;
        }
    }


    /// <summary>
    /// A stored value of exactly 1 means on; any other value means off. Each button gets the
    /// "chongzhi" or "anniou" sprite and a matching label. The same flags are then copied into
    /// SoundManager, and background music playback is applied.
    /// </summary>
    public void RetSoundMusic()
    {
        if (DataManager.GetInstance().GetSoundOn() == 1)
        {
            soundbtn.spriteName = "chongzhi";
            soundbtn.transform.FindChild("Label").GetComponent<UILabel>().text = "已开启";
        }
        else
        {
            soundbtn.spriteName = "anniou";
            soundbtn.transform.FindChild("Label").GetComponent<UILabel>().text = "已关闭";
        }
        if (DataManager.GetInstance().GetMusicOn() == 1)
        {
            musicbtn.spriteName = "chongzhi";
            musicbtn.transform.FindChild("Label").GetComponent<UILabel>().text = "已开启";
        }
        else
        {
            musicbtn.spriteName = "anniou";
            musicbtn.transform.FindChild("Label").GetComponent<UILabel>().text = "已关闭";
        }

	    SoundManager.openBackgroundMusic = DataManager.GetInstance().GetMusicOn() == 1;
	    SoundManager.openGameSound = DataManager.GetInstance().GetSoundOn() == 1;
	    SoundManager.GetInstance().SetPlayBackgroundMusic(SoundManager.openBackgroundMusic);
    }

    public void RefShow()
    {
        RetSoundMusic();
        // The avatar sprite name comes straight from the saved account's headicon string.
        transform.FindChild("move/headicon").GetComponent<UISprite>().spriteName = DataManager.GetInstance().catsavedata.account.headicon;
        refreshUserId();
    }

    public void refreshUserId()
    {
        // A user ID of 0 shows an empty label; any other value shows the prefixed number.
        if (DataManager.GetInstance().catsavedata.account.userid == 0)
        {
            transform.FindChild("move/userID").GetComponent<UILabel>().text = string.Empty;
        }
        else
        {
            transform.FindChild("move/userID").GetComponent<UILabel>().text = "帐号ID:"+DataManager.GetInstance().catsavedata.account.userid + "";
        }
    }

    /// <summary>
    /// Builds the choice panel if needed, shows it, and then restyles every cell from the save data
    /// at the same index.
    /// </summary>
    private void showList() {
        if (ChooseCatPhotoPanel == null)
        {
            InitChooseCatPanel();
        }
        ChooseCatPhotoPanel.gameObject.SetActive(true);

        for (var i = 0; i < headiconlist.Count; i++) {
            var catsInfo = DataManager.GetInstance().catsavedata.catssave;
            var cat = DataManager.GetInstance().GetCat(catsInfo[i].id);
            // An adopted cat (lv > 0) is shown in full colour, with its "duihao" mark only when
            // its image equals the current headicon. A cat that has appeared but is not adopted is
            // shown in grey. A cat that has not appeared shows the "jingqingqidai" sprite and
            // keeps its previous colour.
            if (catsInfo[i].lv > 0)
            {
                headiconlist[i].spriteName = cat.image;
                headiconlist[i].color = Color.white;
                if (DataManager.GetInstance().catsavedata.account.headicon == cat.image)
                {
                    headiconlist[i].transform.FindChild("duihao").gameObject.SetActive(true);
                }
                else
                {
                    headiconlist[i].transform.FindChild("duihao").gameObject.SetActive(false);
                }
            }
            else
            {
                headiconlist[i].transform.FindChild("duihao").gameObject.SetActive(false);
                if (catsInfo[i].appear)
                {
                    headiconlist[i].spriteName = cat.image;
                    headiconlist[i].color = Color.grey;
                }
                else
                {
                    headiconlist[i].spriteName = "jingqingqidai";
                }
            }
        }
    }

    /// <summary>
    /// One handler serves every button. The blocks below are separate ifs that match on obj.name,
    /// so a click runs the avatar check and then any block whose name matches.
    /// </summary>
    void OnClick(GameObject obj)
    {
        if (ChooseCatPhotoPanel != null && ChooseCatPhotoPanel.gameObject.activeSelf) {
            // headIndex is 1-based: clicking the third cell gives headIndex 3 and reads
            // catssave[2]. If catssave has fewer entries than that, the method returns.
            int headIndex = 1;
            foreach (var headicon in headiconlist) {
                if (obj == headicon.gameObject)
                {
                    if (DataManager.GetInstance().catsavedata.catssave.Count < headIndex) return;
                    var catsInfo = DataManager.GetInstance().catsavedata.catssave[headIndex - 1];
                    var cat = DataManager.GetInstance().GetCat(catsInfo.id);
                    if (catsInfo.lv > 0)
                    {
                        // After the head is saved, the account panel, the check marks in this list
                        // and this panel's avatar are all refreshed.
                        DataManager.GetInstance().SetHeadName(cat.image);
                        AccountPanel.GetInstance().RefHeadIcon();
                        showList();
                        RefShow();
                    }
                    else
                    {
                        // Clicking a cat that is not adopted only shows a notice and changes
                        // nothing.
                        NoticePanel.GetInstance().Notice01("尚未领养");
                    }
                    break;
                }
                headIndex++;
            }
        }

        if (obj.name == "CloseBtn") {
            Show(false);
            UIControl.GetInstance().ClosePanelUITV(GetInstance().transform.gameObject);
        }

        // Destroying the panel and setting the reference to null makes the next ChangeBtn click
        // rebuild it, which also refills headiconlist.
        if (obj.name == "CloseBtn2" && ChooseCatPhotoPanel != null)
        {
            ChooseCatPhotoPanel.gameObject.SetActive(false);
            UIControl.GetInstance().ClosePanelUITV(ChooseCatPhotoPanel.gameObject);
            GameObject.Destroy(ChooseCatPhotoPanel.gameObject);
            ChooseCatPhotoPanel = null;
        }

        if (obj.name == "ChangeBtn")
        {
            if (ChooseCatPhotoPanel == null)
            {
                InitChooseCatPanel();
            }
            showList();
            // The choice panel is registered with UIControl for TV navigation each time it is
            // opened.
            UIControl.GetInstance().AddPanelUITV(ChooseCatPhotoPanel.gameObject, null);
        }

        if (obj.name == "SoundBtn")
        {
            DataManager.GetInstance().SetSoundOn();
            RetSoundMusic();
        }
        if (obj.name == "MusicBtn")
        {
            DataManager.GetInstance().SetMusicOn();
            RetSoundMusic();
        }
        // Line feeds are removed before the text is checked. The exact texts "paytestopen" and
        // "paytestclose" switch PayPanel's test item. Any text containing "getphpdata#" asks for
        // the user ID after the first '#': for example, "getphpdata#42" requests 42. These special
        // texts return early and are never sent as codes.
        if (obj.name == "Btn") {
            inputbtn.GetComponent<UIInput>().value = inputbtn.GetComponent<UIInput>().value.Replace("\n", string.Empty);
            UnityEngine.Debug.Log("inputbtn.GetComponent<UIInput>().value !!!!!!!! " + inputbtn.GetComponent<UIInput>().value);

            string inputBoxText = inputbtn.GetComponent<UIInput>().value;
            if (inputBoxText != null && inputBoxText != string.Empty)
            {
                if (inputBoxText == "paytestopen")
                {
                    Debug.Log("开启支付测试");
                    PayPanel.GetInstance().setPayTestItem(true);
                    return;
                }
                else if (inputBoxText == "paytestclose")
                {
                    Debug.Log("关闭支付测试");
                    PayPanel.GetInstance().setPayTestItem(false);
                    return;
                }
                else
                    if (inputBoxText.Contains("getphpdata#"))
                {
                    string[] strs = inputBoxText.Split('#');
                    if (strs.Length > 1)
                    {
                        int useid = 0;
                        // A non-numeric ID, including the empty one in "getphpdata#", returns
                        // without sending a request.
                        if (!Int32.TryParse(strs[1], out useid))
                        {
                            return;
                        }
                        Debug.Log("getphpdata for userid:" + useid);
                        RequestForPHP.GetInstance().GetDataForPHP(useid);
                        return;
                    }
                }
            }

            // Empty input shows a prompt; any other text is sent to ExchangeCode as it is.
            if (inputBoxText == null || inputBoxText == string.Empty)
            {
                NoticePanel.GetInstance().Notice01("请输入激活码");
            }
            else {
                requestFunction.GetInstance().ExchangeCode(inputBoxText);
            }
        }
    }
}
