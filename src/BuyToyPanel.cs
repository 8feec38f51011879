/// <summary>
/// The toy shop.
/// </summary>
public class BuyToyPanel : PanelBase
{
    private static BuyToyPanel _instance = new BuyToyPanel();

    public static BuyToyPanel GetInstance()
    {
        return _instance;
    }

    public void ResetToy(bool b)
    {
        throw new System.NotImplementedException("issue F");
    }
}
