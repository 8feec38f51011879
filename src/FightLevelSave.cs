/// <summary>
/// Saved id, lv and personality of a fight level, without the lists that FightLevelInfo carries.
/// </summary>
public class FightLevelSave
{
    public int id;
    public int lv;
    public Personality personality;
}
