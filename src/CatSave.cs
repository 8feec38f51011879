using System.Collections.Generic;

public class CatSave
{
    public int id;
    public int lv;
    public string name;
    public int favor;
    public int friendshiplevel;
    public List<int> skillslevel = new List<int>();
    public List<int> add = new List<int>();
    public List<int> wintotal = new List<int>();
    public List<int> gametotal = new List<int>();
    public bool appear;

    /// <summary>
    /// The add slots joined with commas, as the AddTotal column of the Cat table holds them.
    /// </summary>
    public string getAddTotal()
    {
        string addtotal = string.Empty;
        for (int i = 0; i < add.Count; i++)
        {
            addtotal = addtotal + add[i] + ",";
        }
        if (addtotal.Length > 0)
        {
            addtotal = addtotal.Remove(addtotal.Length - 1, 1);
        }
        return addtotal;
    }
}
