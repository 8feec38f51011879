/// <summary>
/// Plain data: a gardener's id, level and sleep value.
/// </summary>
public class GardenerInfo
{
    public int id;
    public int level;
    public int sleep;
}
