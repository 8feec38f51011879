using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Moves the remote's focus over the TVBtns of one panel. The buttons sit in a table (refreshButtonsTable), else
/// they are the TVBtns under it in view order, one column; UIControl hands it the keys when its panel is on top.
/// </summary>
public class ControlUITV : MonoBehaviour
{
    public enum enterKey
    {
        Back,
        Enter,
        Up,
        Down,
        Left,
        Right,
    }

    public TVBtn nowBtn;
    public Action updata;
    public ControlUITV DefaultUITV;
    public ControlUITV downControl;

    private TVBtn[] btns;
    private int count;
    private int columns = 1;
    private bool hasTable;
    private bool outKey;

    void Awake()
    {
        // The region that has the remote when the panel opens: itself unless a panel sets another.
        if (DefaultUITV == null)
        {
            DefaultUITV = this;
        }
    }

    void Update()
    {
        if (updata != null)
        {
            updata();
        }
    }

    /// <summary>
    /// Focuses the index-th button (from 1) of the table; type 1 only moves the focus, without tvonchoose.
    /// </summary>
    public void ChangeChooseBtn(int index, int type = 0)
    {
        RefreshTable();
        if (type == 1)
        {
            nowBtn = btns[index - 1];
            nowBtn.myControlUITV = this;
        }
        else
        {
            ChangeChooseBtn(btns[index - 1]);
        }
    }

    public void ChangeChooseBtn(TVBtn btn)
    {
        nowBtn = btn;
        btn.myControlUITV = this;
        if (btn.tvonchoose != null)
        {
            btn.tvonchoose(btn);
        }
    }

    /// <summary>
    /// The focus goes back to the first shown button.
    /// </summary>
    public void SetInitChooseBtn()
    {
        RefreshTable();
        nowBtn = null;
        for (int i = 0; i < count; i++)
        {
            if (IsShown(btns[i]))
            {
                ChangeChooseBtn(btns[i]);
                return;
            }
        }
    }

    /// <summary>
    /// While the keys are out (b true, e.g. typing in an input) the focus does not take them; btn, when given, gets
    /// the focus.
    /// </summary>
    public void SetOutKeyUI(bool b, TVBtn btn)
    {
        outKey = b;
        if (btn != null)
        {
            ChangeChooseBtn(btn);
        }
    }

    public void refreshButtonsTable(TVBtn[] btns, int count, int columns)
    {
        this.btns = btns;
        this.count = count;
        this.columns = columns;
        hasTable = true;
        for (int i = 0; i < count; i++)
        {
            btns[i].myControlUITV = this;
        }
    }

    /// <summary>
    /// After the time, target takes the remote (it goes on top of UIControl's stack) with its first button.
    /// </summary>
    public void WaitForTimesChangeUiInPanel(float time, ControlUITV target)
    {
        StartCoroutine(ChangeUi(time, target));
    }

    IEnumerator ChangeUi(float time, ControlUITV target)
    {
        yield return new WaitForSeconds(time);
        UIControl.GetInstance().AddPanelUITV(target.gameObject);
        target.SetInitChooseBtn();
    }

    /// <summary>
    /// A key of the remote: the arrows move the focus across the table, Enter clicks the focused button. With no
    /// shown button focused, a key first focuses the first one.
    /// </summary>
    public void OnKey(enterKey key)
    {
        if (outKey)
        {
            return;
        }
        RefreshTable();
        if (!IsShown(nowBtn))
        {
            SetInitChooseBtn();
            return;
        }
        switch (key)
        {
            case enterKey.Up:
                Move(-1, 0);
                break;
            case enterKey.Down:
                Move(1, 0);
                break;
            case enterKey.Left:
                Move(0, -1);
                break;
            case enterKey.Right:
                Move(0, 1);
                break;
            case enterKey.Enter:
                if (nowBtn.tvonclick != null)
                {
                    nowBtn.tvonclick(nowBtn);
                }
                else if (nowBtn.GetComponent<UIEventListener>() != null && nowBtn.GetComponent<UIEventListener>().onClick != null)
                {
                    nowBtn.GetComponent<UIEventListener>().onClick(nowBtn.gameObject);
                }
                break;
        }
    }

    /// <summary>
    /// Steps by rows and columns to the next shown button; at an edge it wraps round when the focused button
    /// canEndToEnd, else stays. A focused button outside the table gives the focus to the first one.
    /// </summary>
    private void Move(int dr, int dc)
    {
        int index = Array.IndexOf(btns, nowBtn, 0, count);
        if (index < 0)
        {
            SetInitChooseBtn();
            return;
        }
        int rows = (count + columns - 1) / columns;
        int r = index / columns;
        int c = index % columns;
        for (int n = 0; n < rows + columns; n++)
        {
            r += dr;
            c += dc;
            if (r < 0 || r >= rows || c < 0 || c >= columns)
            {
                if (!nowBtn.canEndToEnd)
                {
                    return;
                }
                r = (r + rows) % rows;
                c = (c + columns) % columns;
            }
            int i = r * columns + c;
            if (i < count && IsShown(btns[i]))
            {
                ChangeChooseBtn(btns[i]);
                return;
            }
        }
    }

    private void RefreshTable()
    {
        if (hasTable)
        {
            return;
        }
        List<TVBtn> list = new List<TVBtn>();
        AddButtons(transform, list);
        btns = list.ToArray();
        count = btns.Length;
        columns = 1;
        for (int i = 0; i < count; i++)
        {
            btns[i].myControlUITV = this;
        }
    }

    private void AddButtons(Transform parent, List<TVBtn> list)
    {
        foreach (Transform child in parent)
        {
            if (child.GetComponent<TVBtn>() != null)
            {
                list.Add(child.GetComponent<TVBtn>());
            }
            AddButtons(child, list);
        }
    }

    private bool IsShown(TVBtn btn)
    {
        return btn && btn.gameObject.activeInHierarchy;
    }
}
