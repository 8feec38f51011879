using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Choosing a cat outside with the remote: its view is OutSide's, whose need bubbles are the buttons.
/// </summary>
public class ChooseCatPanel : PanelBase
{
    private static ChooseCatPanel _instance = new ChooseCatPanel();

    public static ChooseCatPanel GetInstance()
    {
        return _instance;
    }

    /// <summary>
    /// The remote moves over the need bubbles that show, so a cat that was fed can no longer be chosen.
    /// </summary>
    public void RefreshState()
    {
        List<TVBtn> btns = new List<TVBtn>();
        foreach (Transform cat in transform.FindChild("Cats"))
        {
            Transform need = cat.FindChild("need");
            if (need.gameObject.activeSelf)
            {
                btns.Add(need.GetComponent<TVBtn>());
            }
        }
        transform.GetComponent<ControlUITV>().refreshButtonsTable(btns.ToArray(), btns.Count, 4);
    }
}
