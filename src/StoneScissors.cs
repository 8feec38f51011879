/// <summary>
/// The rock-paper-scissors game with a cat.
/// </summary>
public class StoneScissors : PanelBase
{
    private static StoneScissors _instance = new StoneScissors();

    public static StoneScissors GetInstance()
    {
        return _instance;
    }

    public void Init()
    {
        throw new System.NotImplementedException("issue D");
    }

    public void StartGame(CatInfo cat)
    {
        throw new System.NotImplementedException("issue D");
    }
}
