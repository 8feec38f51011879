/// <summary>
/// Pairs a step number with the text of its tip.
/// </summary>
public class TipInfo
{
    public int step;
    public string tip;
}
