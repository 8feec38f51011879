/// <summary>
/// Half-open range: isIn holds for x1 &lt;= value &lt; x2, so x1 3 and x2 5 take 3 and 4.
/// </summary>
public struct randomInterval
{
    public int x1;
    public int x2;

    public bool isIn(int value)
    {
        return x1 <= value && value < x2;
    }
}
