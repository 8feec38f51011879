/// <summary>
/// Saved furniture id together with its lv.
/// </summary>
public class FurnitureSave
{
    public int id;
    public int lv;
}
