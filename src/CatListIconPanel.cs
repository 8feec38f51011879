/// <summary>
/// One cat icon of StonePanel's cat list.
/// </summary>
public class CatListIconPanel : PanelBase
{
    public CatInfo catinfo;

    public void Init()
    {
        throw new System.NotImplementedException("issue D");
    }

    public void Reset(CatSave save, bool b)
    {
        throw new System.NotImplementedException("issue D");
    }
}
