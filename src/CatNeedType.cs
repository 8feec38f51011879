/// <summary>
/// The three needs; CatOutside rolls one from FOOD through SHOWER inclusive.
/// </summary>
public enum CatNeedType
{
    FOOD = 1,
    SHIT = 2,
    SHOWER = 3,
}
