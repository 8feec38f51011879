/// <summary>
/// An id plus five strings: appeartime, starttime, cat, two skills.
/// </summary>
public class SendSave
{
    public int id;
    public string appeartime;
    public string starttime;
    public string cat;
    public string skill1;
    public string skill2;
}
