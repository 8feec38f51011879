/// <summary>
/// A toy skill reduced to its id alone.
/// </summary>
public class ToySkillInfo
{
    public int id;
}
