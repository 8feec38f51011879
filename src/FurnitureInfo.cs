/// <summary>
/// Plain data: a furniture id with its price.
/// </summary>
public class FurnitureInfo
{
    public int id;
    public int price;
}
