/// <summary>
/// Plain data holding only an id.
/// </summary>
public class Mystery
{
    public int id;
}
