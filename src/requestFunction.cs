/// <summary>
/// Requests to the game server.
/// </summary>
public class requestFunction
{
    private static requestFunction _instance = new requestFunction();

    public static requestFunction GetInstance()
    {
        return _instance;
    }

    public void saveSelfRank()
    {
        throw new System.NotImplementedException("issue G");
    }

    public void ExchangeCode(string code)
    {
        throw new System.NotImplementedException("issue G");
    }
}
