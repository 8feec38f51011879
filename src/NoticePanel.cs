using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The message boxes: each notice is a node of the view (Notice01 ...) that is shown, goes on UIControl's stack
/// and comes off when its button closes it.
/// </summary>
public class NoticePanel : PanelBase
{
    private static NoticePanel _instance = new NoticePanel();
    public List<noticecatlist> noticeList = new List<noticecatlist>();
    private Action yesAction;
    private Action noAction;

    public static NoticePanel GetInstance()
    {
        return _instance;
    }

    public void Init()
    {
        if (transform != null)
        {
            return;
        }
        Transform parent = UIControl.GetInstance().transform.FindChild("Common");
        if (parent.FindChild("NoticePanel(Clone)"))
        {
            GameObject.Destroy(parent.FindChild("NoticePanel(Clone)").gameObject);
        }
        GameObject go = Instantiate(Resources.Load("Prefabs/UI/Notice/NoticePanel") as GameObject, parent) as GameObject;
        transform = go.transform;
        foreach (Transform notice in transform)
        {
            foreach (Transform btn in notice)
            {
                if (btn.GetComponent<UIEventListener>() != null)
                {
                    btn.GetComponent<UIEventListener>().onClick += OnClick;
                }
            }
        }
        // Yes and No sit side by side.
        TVBtn[] yesno = { transform.FindChild("Notice04/YesBtn").GetComponent<TVBtn>(), transform.FindChild("Notice04/NoBtn").GetComponent<TVBtn>() };
        transform.FindChild("Notice04").GetComponent<ControlUITV>().refreshButtonsTable(yesno, 2, 2);
    }

    private void ShowNotice(string name, string msg, string btn)
    {
        Init();
        transform.gameObject.SetActive(true);
        Transform notice = transform.FindChild(name);
        notice.FindChild("Label").GetComponent<UILabel>().text = msg;
        notice.gameObject.SetActive(true);
        UIControl.GetInstance().AddPanelUITV(notice.gameObject, notice.FindChild(btn).GetComponent<TVBtn>());
    }

    public void Notice01(string msg)
    {
        ShowNotice("Notice01", msg, "OKBtn");
    }

    public void Notice02(string msg)
    {
        ShowNotice("Notice02", msg, "OKBtn");
    }

    /// <summary>
    /// A newly adopted cat; b plays the cat's sound (the feeding panel plays it itself).
    /// </summary>
    public void Notice03(CatInfo cat, bool b = false)
    {
        if (b)
        {
            SoundManager.GetInstance().PlaySound(cat.soundname);
        }
        ShowNotice("Notice03", "恭喜你领养了新猫咪：" + cat.catname, "OKBtn");
    }

    /// <summary>
    /// A question with its cost (shown unless FREE or NONE); Yes closes and runs yes, No closes and runs no.
    /// </summary>
    public void Notice04(Action yes, Action no, string msg, CostType type, int cost = 0)
    {
        yesAction = yes;
        noAction = no;
        ShowNotice("Notice04", msg, "YesBtn");
        Transform costnode = transform.FindChild("Notice04/cost");
        costnode.gameObject.SetActive(type != CostType.FREE && type != CostType.NONE);
        if (costnode.gameObject.activeSelf)
        {
            nguisprite sprite = GameManager.GetPriceTypeSprite(type);
            costnode.GetComponent<UISprite>().atlas = GameManager.getAtlasByName(sprite.atlasname);
            costnode.GetComponent<UISprite>().spriteName = sprite.spritename;
            costnode.FindChild("Label").GetComponent<UILabel>().text = "X" + cost;
        }
    }

    public void Notice04(Action<int> yes, int arg, Action no, string msg, CostType type, int cost)
    {
        Notice04(delegate { yes(arg); }, no, msg, type, cost);
    }

    public void Notice07(CatInfo cat, bool b, int oldlv, int newlv)
    {
        if (b)
        {
            SoundManager.GetInstance().PlaySound(cat.soundname);
        }
        ShowNotice("Notice07", cat.catname + "升级了！等级 " + oldlv + " → " + newlv, "OKBtn");
    }

    /// <summary>
    /// Called each frame by UIControl: when no notice is shown, the next queued cat notice is.
    /// </summary>
    public void ShowNoticeList()
    {
        if (noticeList.Count == 0)
        {
            return;
        }
        if (transform != null)
        {
            foreach (Transform notice in transform)
            {
                if (notice.gameObject.activeSelf)
                {
                    return;
                }
            }
        }
        noticecatlist list = noticeList[0];
        noticeList.RemoveAt(0);
        if (list.levelup)
        {
            Notice07(list.c, true, list.oldlv, list.newlv);
        }
        else
        {
            Notice03(list.c, true);
        }
    }

    /// <summary>
    /// Any button closes its notice first, so a notice the action opens stays; YesBtn then runs yes, NoBtn no.
    /// </summary>
    private void OnClick(GameObject obj)
    {
        GameObject notice = obj.transform.parent.gameObject;
        notice.SetActive(false);
        UIControl.GetInstance().ClosePanelUITV(notice);
        Action action = null;
        if (obj.name == "YesBtn")
        {
            action = yesAction;
        }
        else if (obj.name == "NoBtn")
        {
            action = noAction;
        }
        if (action != null)
        {
            action();
        }
    }
}
