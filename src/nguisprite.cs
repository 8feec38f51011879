/// <summary>
/// Pairs an atlas name with a sprite name; both start as null.
/// </summary>
public struct nguisprite
{
    public string atlasname;
    public string spritename;
}
