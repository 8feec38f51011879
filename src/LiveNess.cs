/// <summary>
/// Plain data holding only an id.
/// </summary>
public class LiveNess
{
    public int id;
}
