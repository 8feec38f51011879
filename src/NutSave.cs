/// <summary>
/// Pairs an id with a count in one record.
/// </summary>
public class NutSave
{
    public int id;
    public int count;
}
