/// <summary>
/// Holds a CatInfo with an old and a new level and a levelup flag.
/// </summary>
public class noticecatlist
{
    public bool levelup;
    public CatInfo c;
    public int oldlv;
    public int newlv;
}
