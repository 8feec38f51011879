/// <summary>
/// The toys owned.
/// </summary>
public class ToyPanel : PanelBase
{
    private static ToyPanel _instance = new ToyPanel();

    public static ToyPanel GetInstance()
    {
        return _instance;
    }

    public void ResetToys()
    {
        throw new System.NotImplementedException("issue F");
    }
}
