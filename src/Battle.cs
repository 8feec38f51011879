using System.Collections.Generic;

/// <summary>
/// The fight of a match level.
/// </summary>
public class Battle
{
    private static Battle _instance = new Battle();

    public static Battle GetInstance()
    {
        return _instance;
    }

    public void StartFight(List<CatSave> mine, List<CatSave> them, Personality personality, FightLevelInfo level)
    {
        throw new System.NotImplementedException("issue E");
    }
}
