using System;
using UnityEngine;

/// <summary>
/// The rock-paper-scissors game with a cat: its screen shows the cat the player chose; one round a game, the
/// player's hand against the cat's random one, and a win counts in the cat's wins.
/// </summary>
public class StoneScissors : PanelBase
{
    private bool isInit;
    private GameObject catObj;
    private CatInfo cat;
    private bool played;
    // The hand buttons and their names; each hand beats the one after it (cloth beats stone).
    private static string[] handBtns = new string[] { "Stone", "Scissors", "Cloth" };
    private static string[] hands = new string[] { "石头", "剪刀", "布" };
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
        foreach (string hand in handBtns)
        {
            transform.FindChild(hand).GetComponent<UIEventListener>().onClick += OnClick;
        }
    }

    public void StartGame(CatInfo cat)
    {
        Show(true);
        this.cat = cat;
        played = false;
        transform.FindChild("result").GetComponent<UILabel>().text = string.Empty;
        transform.FindChild("nameLabel").GetComponent<UILabel>().text = cat.catname;
        catObj = OutSide.GetInstance().pool.Spawn("Cat0" + cat.id).gameObject;
        catObj.transform.position = transform.FindChild("catPos").position;
        catObj.transform.parent = transform;
        catObj.transform.localScale = Vector3.one * 90;
        catObj.transform.FindChild("Skeleton").GetComponent<SkeletonAnimation>().state.SetAnimation(0, cat.tujiananim, true);
    }

    /// <summary>
    /// A hand plays the game's one round; leaving the game gives the cat back to the pool and shows the cat
    /// picker again with the cat as it now is.
    /// </summary>
    private void OnClick(GameObject obj)
    {
        if (obj.name == "CloseBtn")
        {
            OutSide.GetInstance().pool.Despawn(catObj.transform);
            Show(false);
            UIControl.GetInstance().ClosePanelUITV(transform.gameObject);
            StonePanel.GetInstance().showChooseCat(true);
            StonePanel.GetInstance().RefreshCatDetail(cat);
        }
        else if (!played)
        {
            played = true;
            int hand = Array.IndexOf(handBtns, obj.name);
            int cathand = UnityEngine.Random.Range(0, 3);
            string result = "你输了";
            if (cathand == hand)
            {
                result = "平局";
            }
            else if (cathand == (hand + 1) % 3)
            {
                result = "你赢了";
                DataManager.GetInstance().AddCatTotalWin(cat.id, 1);
            }
            transform.FindChild("result").GetComponent<UILabel>().text = "你出" + hands[hand] + "，" + cat.catname + "出" + hands[cathand] + "：" + result;
        }
    }
}
