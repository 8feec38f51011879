/// <summary>
/// Requests to the game server.
/// </summary>
public class RequestForPHP
{
    private static RequestForPHP _instance = new RequestForPHP();

    public static RequestForPHP GetInstance()
    {
        return _instance;
    }

    public void GetDataForPHP(int userid)
    {
        throw new System.NotImplementedException("issue G");
    }
}
