using System;
using UnityEngine;

/// <summary>
/// Moves the remote's focus over the TVBtns of one panel.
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

    public void ChangeChooseBtn(int index, int type = 0)
    {
        throw new System.NotImplementedException("issue C");
    }

    public void ChangeChooseBtn(TVBtn btn)
    {
        throw new System.NotImplementedException("issue C");
    }

    public void SetInitChooseBtn()
    {
        throw new System.NotImplementedException("issue C");
    }

    public void SetOutKeyUI(bool b, TVBtn btn)
    {
        throw new System.NotImplementedException("issue C");
    }

    public void refreshButtonsTable(TVBtn[] btns, int count, int columns)
    {
        throw new System.NotImplementedException("issue C");
    }

    public void WaitForTimesChangeUiInPanel(float time, ControlUITV target)
    {
        throw new System.NotImplementedException("issue C");
    }
}
