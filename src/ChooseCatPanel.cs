/// <summary>
/// Choosing a cat outside.
/// </summary>
public class ChooseCatPanel : PanelBase
{
    private static ChooseCatPanel _instance = new ChooseCatPanel();

    public static ChooseCatPanel GetInstance()
    {
        return _instance;
    }

    public void RefreshState()
    {
        throw new System.NotImplementedException("issue D");
    }
}
