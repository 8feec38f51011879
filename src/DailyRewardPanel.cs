/*
 * Shows the daily login rewards panel, built from its prefab under UI Root's Common node the first
 * time it is needed. Each time it opens, it sets day seven's icon and name from the account's
 * current7daycat.
 */
using UnityEngine;

/// <summary>
/// The daily login rewards; the seventh day gives the cat current7daycat.
/// </summary>
public class DailyRewardPanel : PanelBase
{
    private static DailyRewardPanel _instance = new DailyRewardPanel();

    public static DailyRewardPanel GetInstance()
    {
        // The prefab is instantiated on the first call only; later calls reuse that transform, so
        // the children Refresh7dayIcon looks up already exist.
        if (_instance.transform == null)
        {
            Transform perpath = UIControl.GetInstance().transform.FindChild("Common");
            _instance.transform = (GameObject.Instantiate(Resources.Load("Prefabs/UI/DailyRewardPanel/DailyRewardPanel"), perpath) as GameObject).transform;
        }
        return _instance;
    }

    public override void Show(bool b)
    {
        base.Show(b);
        // Refreshing on every opening makes the icon follow a current7daycat changed while the
        // panel was closed.
        if (b)
        {
            Refresh7dayIcon();
        }
    }

    public void Refresh7dayIcon()
    {
        CatInfo cat = DataManager.GetInstance().GetCat(DataManager.GetInstance().catsavedata.account.current7daycat);
        transform.FindChild("day7/icon").GetComponent<UISprite>().spriteName = cat.image;
        transform.FindChild("day7/name").GetComponent<UILabel>().text = cat.catname;
    }
}
