/// <summary>
/// One achievement record of the static CatData tables, holding only its id.
/// </summary>
public class Achievement
{
    public int id;
}
