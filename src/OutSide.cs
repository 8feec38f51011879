/// <summary>
/// The cats outside the house.
/// </summary>
public class OutSide
{
    private static OutSide _instance = new OutSide();
    public PathologicalGames.SpawnPool pool;

    public static OutSide GetInstance()
    {
        return _instance;
    }

    public void RefreshCatState()
    {
        throw new System.NotImplementedException("issue D");
    }

    public void resetrefreshneedtimer()
    {
        throw new System.NotImplementedException("issue D");
    }

    public void RefreshToy()
    {
        throw new System.NotImplementedException("issue D");
    }
}
