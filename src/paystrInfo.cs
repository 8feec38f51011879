/// <summary>
/// Groups an order id, a prop id, a count and a hasSendMessage flag.
/// </summary>
public struct paystrInfo
{
    public string orderid;
    public string propid;
    public int count;
    public bool hasSendMessage;
}
