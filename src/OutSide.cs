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

    /// <summary>
    /// Shows the cats outside the house; the game's start calls it.
    /// </summary>
    public void Init()
    {
        throw new System.NotImplementedException("issue D");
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
