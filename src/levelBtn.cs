using UnityEngine;

/// <summary>
/// One level button of MatchPanel's level list.
/// </summary>
public class levelBtn
{
    public FightLevelInfo fightlevelinfo;
    public UILabel levelname;
    public UISprite headicon;
    public bool unlock;

    public void Init(Transform t)
    {
        throw new System.NotImplementedException("issue E");
    }

    public void SetStar(int count)
    {
        throw new System.NotImplementedException("issue E");
    }

    public void SetActive(bool b)
    {
        throw new System.NotImplementedException("issue E");
    }

    public void SetLevelCount()
    {
        throw new System.NotImplementedException("issue E");
    }
}
