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

    GameObject[] stars = new GameObject[4];
    GameObject lockObject;
    UILabel countLabel;

    public void Init(Transform t)
    {
        levelname = t.FindChild("levelname").GetComponent<UILabel>();
        headicon = t.FindChild("headicon").GetComponent<UISprite>();
        lockObject = t.FindChild("lock").gameObject;
        countLabel = t.FindChild("count").GetComponent<UILabel>();
        for (int i = 1; i <= 4; i++)
        {
            stars[i - 1] = t.FindChild("stars").FindChild(i + "").gameObject;
        }
    }

    /// <summary>
    /// Lights the first count stars of the four.
    /// </summary>
    public void SetStar(int count)
    {
        for (int i = 0; i < stars.Length; i++)
        {
            stars[i].SetActive(i < count);
        }
    }

    /// <summary>
    /// A level past the record stays in the list but locked: clicking it tells the player to pass
    /// the level before.
    /// </summary>
    public void SetActive(bool b)
    {
        unlock = b;
        lockObject.SetActive(!b);
    }

    /// <summary>
    /// Shows the sweeps left today on a four-star level, the only ones that can be swept.
    /// </summary>
    public void SetLevelCount()
    {
        int id = fightlevelinfo.id;
        countLabel.gameObject.SetActive(DataManager.GetInstance().getFightLevelSave(id).lv == 4);
        countLabel.text = "扫荡次数" + DataManager.GetInstance().getCleanCount((id - 1) / 10 + 1, id) + "/5";
    }
}
