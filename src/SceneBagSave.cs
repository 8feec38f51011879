/// <summary>
/// An id together with its hasbuy value, kept as int.
/// </summary>
public class SceneBagSave
{
    public int id;
    public int hasbuy;
}
