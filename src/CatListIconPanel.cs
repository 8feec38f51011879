using UnityEngine;

/// <summary>
/// One cat icon of StonePanel's cat list.
/// </summary>
public class CatListIconPanel : PanelBase
{
    public CatInfo catinfo;

    private UISprite icon;
    private UISprite quality;
    private UILabel nameLabel;
    private UILabel lvLabel;

    public void Init()
    {
        icon = transform.FindChild("icon").GetComponent<UISprite>();
        quality = transform.FindChild("quality").GetComponent<UISprite>();
        nameLabel = transform.FindChild("nameLabel").GetComponent<UILabel>();
        lvLabel = transform.FindChild("lvLabel").GetComponent<UILabel>();
    }

    /// <summary>
    /// The icon shows the cat of the save and is shown when b is true.
    /// </summary>
    public void Reset(CatSave save, bool b)
    {
        catinfo = DataManager.GetInstance().GetCat(save.id);
        icon.spriteName = catinfo.image;
        quality.spriteName = "level" + catinfo.quality.ToString().ToLower();
        nameLabel.text = save.name;
        lvLabel.text = "等级" + save.lv;
        Show(b);
    }
}
