/// <summary>
/// The rewards screen and its red points.
/// </summary>
public class JiangliPanel : PanelBase
{
    private static JiangliPanel _instance = new JiangliPanel();
    public bool activityRedPoint;

    public static JiangliPanel GetInstance()
    {
        return _instance;
    }

    public void RefRedInfo()
    {
        throw new System.NotImplementedException("issue F");
    }
}
