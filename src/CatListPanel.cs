/// <summary>
/// The list of cats.
/// </summary>
public class CatListPanel : PanelBase
{
    private static CatListPanel _instance = new CatListPanel();

    public static CatListPanel GetInstance()
    {
        return _instance;
    }

    public void ResetCats()
    {
        throw new System.NotImplementedException("issue E");
    }

    public void OpenPanel(int index)
    {
        throw new System.NotImplementedException("issue E");
    }
}
