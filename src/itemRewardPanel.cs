using UnityEngine;

/// <summary>
/// One reward item: its icon, name and count.
/// </summary>
public class itemRewardPanel : PanelBase
{
    UISprite icon;
    UILabel nameLabel;
    UILabel countLabel;

    public void Init(Transform t)
    {
        transform = t;
        icon = t.FindChild("icon").GetComponent<UISprite>();
        nameLabel = t.FindChild("name").GetComponent<UILabel>();
        countLabel = t.FindChild("count").GetComponent<UILabel>();
    }

    /// <summary>
    /// Shows the item; a cat comes alone, so its count is hidden.
    /// </summary>
    public void Refresh(nguisprite sprite, string name, int count, bool iscat)
    {
        Show(true);
        icon.atlas = GameManager.getAtlasByName(sprite.atlasname);
        icon.spriteName = sprite.spritename;
        nameLabel.text = name;
        countLabel.text = "X" + count;
        countLabel.gameObject.SetActive(!iscat);
    }
}
