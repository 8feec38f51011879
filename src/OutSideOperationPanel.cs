/// <summary>
/// The outside screen's panel, parent of FeedPanel.
/// </summary>
public class OutSideOperationPanel : PanelBase
{
    private static OutSideOperationPanel _instance = new OutSideOperationPanel();

    public static OutSideOperationPanel GetInstance()
    {
        return _instance;
    }
}
