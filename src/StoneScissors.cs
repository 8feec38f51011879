using UnityEngine;

/// <summary>
/// The rock-paper-scissors game with a cat: its screen shows the cat the player chose.
/// </summary>
public class StoneScissors : PanelBase
{
    private bool isInit;
    private GameObject catObj;
    private static StoneScissors _instance = new StoneScissors();

    public static StoneScissors GetInstance()
    {
        return _instance;
    }

    public void Init()
    {
        if (isInit)
        {
            return;
        }
        isInit = true;
        Transform perpath = StonePanel.GetInstance().transform;
        GameObject go = GameObject.Instantiate(Resources.Load("Prefabs/UI/GamePanel/StoneScissors"), perpath) as GameObject;
        go.transform.localPosition = new Vector3(0, 0, -1200);
        go.transform.localScale = new Vector3(1, 1, 1);
        transform = go.transform;
        transform.FindChild("CloseBtn").GetComponent<UIEventListener>().onClick += OnClick;
    }

    public void StartGame(CatInfo cat)
    {
        Show(true);
        transform.FindChild("nameLabel").GetComponent<UILabel>().text = cat.catname;
        catObj = OutSide.GetInstance().pool.Spawn("Cat0" + cat.id).gameObject;
        catObj.transform.position = transform.FindChild("catPos").position;
        catObj.transform.parent = transform;
        catObj.transform.localScale = Vector3.one * 90;
        catObj.transform.FindChild("Skeleton").GetComponent<SkeletonAnimation>().state.SetAnimation(0, cat.tujiananim, true);
    }

    /// <summary>
    /// Leaving the game gives the cat back to the pool and shows the cat picker again.
    /// </summary>
    private void OnClick(GameObject obj)
    {
        OutSide.GetInstance().pool.Despawn(catObj.transform);
        Show(false);
        UIControl.GetInstance().ClosePanelUITV(transform.gameObject);
        StonePanel.GetInstance().showChooseCat(true);
    }
}
