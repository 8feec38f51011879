/*
 * A need's static record; CatOutside shows a random line of talklist in the need bubble.
 */
using System.Collections.Generic;

public class CatNeed
{
    public int id;
    public int level;
    public CostType costtype;
    public int costcount;
    public string up;
    public List<string> namelist = new List<string>();
    public List<string> talklist = new List<string>();
    public string NeedImage;
}
