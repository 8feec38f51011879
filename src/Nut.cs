/// <summary>
/// Holds a nut's id, its cat quality and its personality.
/// </summary>
public class Nut
{
    public int id;
    public CatQuality quality;
    public NutPersonality personality;
}
