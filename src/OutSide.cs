using UnityEngine;

/// <summary>
/// The cats outside the house: each cat of the save that has appeared or is adopted walks here with a
/// need, and a click on its need bubble opens FeedPanel. Also holds the pool of the cats' art.
/// </summary>
public class OutSide
{
    private static OutSide _instance = new OutSide();
    public PathologicalGames.SpawnPool pool;

    private Transform transform;
    private float refreshneedtimer;

    public static OutSide GetInstance()
    {
        return _instance;
    }

    /// <summary>
    /// Shows the cats outside the house; the game's start calls it.
    /// </summary>
    public void Init()
    {
        if (transform)
        {
            UIControl.GetInstance().ClosePanelUITV(transform.gameObject);
            GameObject.Destroy(transform.gameObject);
        }
        Transform perpath = UIControl.GetInstance().transform.FindChild("Common");
        GameObject go = GameObject.Instantiate(Resources.Load("Prefabs/OutSide/OutSide"), perpath) as GameObject;
        transform = go.transform;
        go.AddComponent<MonoComponent>().OnUpdate = Update;
        pool = transform.FindChild("pool").GetComponent<PathologicalGames.SpawnPool>();
        foreach (CatInfo info in DataManager.GetInstance().catdata.catsinfo)
        {
            GameObject prefab = Resources.Load("Prefabs/Cat/Cat0" + info.id) as GameObject;
            pool.prefabs["Cat0" + info.id] = prefab.transform;
        }
        AccountPanel.GetInstance().Init();
        OutSideOperationPanel.GetInstance().Init();
        Transform template = transform.FindChild("Cat");
        foreach (CatSave save in DataManager.GetInstance().catsavedata.catssave)
        {
            if (save.appear || save.lv > 0)
            {
                GameObject cat = GameObject.Instantiate(template.gameObject, transform.FindChild("Cats")) as GameObject;
                cat.name = "Cat0" + save.id;
                cat.SetActive(true);
                cat.GetComponent<CatOutside>().Init(DataManager.GetInstance().GetCat(save.id));
            }
        }
        RefreshToy();
        ChooseCatPanel.GetInstance().transform = transform;
        ChooseCatPanel.GetInstance().RefreshState();
        // The outside is the bottom of the remote's stack: it has the keys when no panel is open.
        UIControl.GetInstance().panelList.Insert(0, go);
    }

    /// <summary>
    /// A cat shows its need bubble until it is fed, and only while today's interactions are under the
    /// day's maximum.
    /// </summary>
    public void RefreshCatState()
    {
        bool canplay = DataManager.GetInstance().catsavedata.account.playcatcount < DataManager.GetInstance().getMaxPlayCatCount();
        foreach (Transform cat in transform.FindChild("Cats"))
        {
            cat.FindChild("need").gameObject.SetActive(canplay && !cat.GetComponent<CatOutside>().hasfeed);
        }
    }

    /// <summary>
    /// Fed cats want something again 60 s after the last feeding.
    /// </summary>
    public void resetrefreshneedtimer()
    {
        refreshneedtimer = 60;
    }

    private void Update(float deltatime)
    {
        if (refreshneedtimer <= 0)
        {
            return;
        }
        refreshneedtimer -= deltatime;
        if (refreshneedtimer <= 0)
        {
            foreach (Transform cat in transform.FindChild("Cats"))
            {
                CatOutside c = cat.GetComponent<CatOutside>();
                if (c.hasfeed)
                {
                    c.RandomNeed();
                }
            }
            RefreshCatState();
            ChooseCatPanel.GetInstance().RefreshState();
        }
    }

    /// <summary>
    /// The toys owned stand outside; each raises the day's interactions, so the cats' state is
    /// refreshed too.
    /// </summary>
    public void RefreshToy()
    {
        foreach (ToySave save in DataManager.GetInstance().catsavedata.toysave)
        {
            transform.FindChild("Toys/Toy0" + save.id).gameObject.SetActive(save.lv > 0);
        }
        RefreshCatState();
    }
}
