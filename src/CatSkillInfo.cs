/// <summary>
/// A cat skill's static record: its id, its numeric values and two note strings.
/// </summary>
public class CatSkillInfo
{
    public int id;
    public int addall;
    public int beautiful;
    public int handsome;
    public int cute;
    public int clever;
    public int meek;
    public int addrandom;
    public int nomagic;
    public int add;
    public int targetnum;
    public string note1;
    public string note2;
}
