/// <summary>
/// Plain data: a fisher's id and its level.
/// </summary>
public class FisherInfo
{
    public int id;
    public int level;
}
