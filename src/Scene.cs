/// <summary>
/// A scene reduced to its id alone.
/// </summary>
public class Scene
{
    public int id;
}
