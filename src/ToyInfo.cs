/// <summary>
/// A toy's id, quality and price, each kept as int.
/// </summary>
public class ToyInfo
{
    public int id;
    public int quality;
    public int price;
}
