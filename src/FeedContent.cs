/// <summary>
/// Holds five NGUI widgets: labels for a name and an up value, a cost sprite with its label, and an
/// icon sprite.
/// </summary>
public struct FeedContent
{
    public UILabel nameLabel;
    public UILabel upLabel;
    public UISprite costSprite;
    public UILabel costLabel;
    public UISprite iconSprite;
}
