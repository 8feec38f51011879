using UnityEngine;

/// <summary>
/// One reward item: its icon, name and count.
/// </summary>
public class itemRewardPanel : PanelBase
{
    public void Init(Transform t)
    {
        throw new System.NotImplementedException("issue E");
    }

    public void Refresh(nguisprite sprite, string name, int count, bool iscat)
    {
        throw new System.NotImplementedException("issue E");
    }
}
