using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The list of cats, where the team sent to the match (account.battlemember, five slots, 0 for an
/// empty one) is chosen.
/// </summary>
public class CatListPanel : PanelBase
{
    private static CatListPanel _instance = new CatListPanel();
    /// <summary>
    /// The team slot a chosen cat takes when the team is full.
    /// </summary>
    int slot = 0;
    Transform grid;

    public static CatListPanel GetInstance()
    {
        return _instance;
    }

    public void Init()
    {
        Transform parent = UIControl.GetInstance().transform.FindChild("Common");
        GameObject panelobj = Instantiate(Resources.Load("Prefabs/UI/CatListPanel/CatListPanel") as GameObject, parent) as GameObject;
        panelobj.transform.localPosition = new Vector3(0, 0, -2500);
        transform = panelobj.transform;
        transform.FindChild("CloseBtn").GetComponent<UIEventListener>().onClick += OnClick;
        for (int i = 1; i <= 5; i++)
        {
            transform.FindChild("Team/Cat0" + i).GetComponent<UIEventListener>().onClick += OnClick;
        }
        grid = transform.FindChild("Scroll View/UIGrid");
    }

    public override void Show(bool b)
    {
        if (b && transform == null)
        {
            Init();
        }
        base.Show(b);
    }

    /// <summary>
    /// Shows the cats as they are now and the team, with slot index chosen.
    /// </summary>
    public void OpenPanel(int index)
    {
        slot = index;
        ResetCats();
    }

    /// <summary>
    /// Builds the list again from the adopted cats (level above 0), as a new cat joins it.
    /// </summary>
    public void ResetCats()
    {
        if (transform == null)
        {
            return;
        }
        foreach (Transform old in grid)
        {
            Destroy(old.gameObject);
        }
        List<CatSave> savelist = new List<CatSave>();
        foreach (CatSave save in DataManager.GetInstance().catsavedata.catssave)
        {
            if (save.lv > 0)
            {
                savelist.Add(save);
            }
        }
        GameManager.SortCat(savelist);
        GameObject prefab = Resources.Load("Prefabs/UI/CatListPanel/CatItem") as GameObject;
        for (int i = 0; i < savelist.Count; i++)
        {
            GameObject go = Instantiate(prefab, grid) as GameObject;
            go.name = "Cat" + savelist[i].id;
            go.transform.localPosition = new Vector3(-300 + 150 * (i % 5), 100 - 150 * (i / 5), 0);
            go.GetComponent<UISprite>().spriteName = DataManager.GetInstance().GetCat(savelist[i].id).image;
            go.transform.FindChild("name").GetComponent<UILabel>().text = savelist[i].name;
            go.transform.FindChild("lv").GetComponent<UILabel>().text = "等级" + savelist[i].lv;
            go.GetComponent<UIEventListener>().onClick += OnClick;
        }
        RefreshTeam();
    }

    void RefreshTeam()
    {
        string[] members = DataManager.GetInstance().catsavedata.account.battlemember.Split(',');
        for (int i = 0; i < 5; i++)
        {
            Transform cat = transform.FindChild("Team/Cat0" + (i + 1));
            int id = int.Parse(members[i]);
            cat.GetComponent<UISprite>().spriteName = id == 0 ? "" : DataManager.GetInstance().GetCat(id).image;
            cat.FindChild("Label").GetComponent<UILabel>().text = id == 0 ? "空位" : DataManager.GetInstance().GetCatSave(id).name;
            cat.FindChild("choose").gameObject.SetActive(i == slot);
        }
        foreach (Transform item in grid)
        {
            item.FindChild("battle").gameObject.SetActive(DataManager.GetInstance().isOnBattle(int.Parse(item.name.Substring(3))));
        }
        transform.FindChild("moe/Label").GetComponent<UILabel>().text = DataManager.GetInstance().getMoeTotal() + "";
    }

    /// <summary>
    /// A cat of the team leaves it; another joins in the first empty slot, or in the chosen slot
    /// when the team is full.
    /// </summary>
    void ChooseCat(int id)
    {
        if (DataManager.GetInstance().isOnBattle(id))
        {
            DataManager.GetInstance().DownBattleMember(id);
        }
        else
        {
            string[] members = DataManager.GetInstance().catsavedata.account.battlemember.Split(',');
            int place = System.Array.IndexOf(members, "0");
            members[place < 0 ? slot : place] = id + "";
            DataManager.GetInstance().SetBattleMember(string.Join(",", members));
        }
        RefreshTeam();
    }

    void OnClick(GameObject obj)
    {
        if (obj.name == "CloseBtn")
        {
            Show(false);
            UIControl.GetInstance().ClosePanelUITV(transform.gameObject);
            // The level that opened this list shows the new team's power.
            MatchReadyPanel.GetInstance().Refresh(MatchReadyPanel.GetInstance().fightlevelinfo);
            return;
        }
        for (int i = 1; i <= 5; i++)
        {
            if (obj.name == "Cat0" + i)
            {
                slot = i - 1;
                RefreshTeam();
                return;
            }
        }
        ChooseCat(int.Parse(obj.name.Substring(3)));
    }
}
