/// <summary>
/// The rewards for the stars of a chapter.
/// </summary>
public class xingxingRewardPanel : PanelBase
{
    private static xingxingRewardPanel _instance = new xingxingRewardPanel();
    public static int[] needNum = new int[3];

    public static xingxingRewardPanel GetInstance()
    {
        return _instance;
    }

    public void Refresh(int biglv)
    {
        throw new System.NotImplementedException("issue E");
    }
}
