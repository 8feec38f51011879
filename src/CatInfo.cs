/*
 * A cat's static record, read by Battle for its stats and by the list panels for its image and
 * name.
 */
using System.Collections.Generic;

public class CatInfo
{
    public int id;
    public CatQuality quality;
    public bool open;
    public int toyid;
    /// <summary>
    /// Starting value per personality; Battle adds floor(updatemoe[p] × moeLvAdd × (lv − 1)), e.g.
    /// 10 + floor(2 × 1 × 3) = 16 at level 4.
    /// </summary>
    public List<int> startmoe = new List<int>();
    public List<float> updatemoe = new List<float>();
    public List<int> skillList = new List<int>();
    public int favor;
    public string image;
    public string catname;
    public string tujiananim;
    public string soundname;
}
