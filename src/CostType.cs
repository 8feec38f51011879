/// <summary>
/// What a cost is paid in; CatNeed.costtype holds one, with NONE as 0.
/// </summary>
public enum CostType
{
    NONE = 0,
    FREE = 1,
    GOLDFISH = 2,
    SILVERFISH = 3,
    CAN = 4,
    HP = 5,
}
