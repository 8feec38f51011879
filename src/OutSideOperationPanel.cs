/*
 * Builds the outside operation panel's view once under the UI root's Common node and keeps its
 * transform for PanelBase's Show.
 */
using UnityEngine;

/// <summary>
/// The outside screen's panel, parent of FeedPanel.
/// </summary>
public class OutSideOperationPanel : PanelBase
{
    private bool isInit;
    private static OutSideOperationPanel _instance = new OutSideOperationPanel();

    public static OutSideOperationPanel GetInstance()
    {
        return _instance;
    }

    public void Init()
    {
        if (isInit)
        {
            return;
        }
        // The flag, not the transform, guards the build, so a second Init does nothing.
        isInit = true;
        Transform perpath = UIControl.GetInstance().transform.FindChild("Common");
        GameObject go = GameObject.Instantiate(Resources.Load("Prefabs/UI/OutSideOperation/OutSideOperationPanel"), perpath) as GameObject;
        go.transform.localScale = new Vector3(1, 1, 1);
        transform = go.transform;
    }
}
