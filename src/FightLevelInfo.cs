/*
 * Plain data for a fight level: its id, lv, name and personality, plus lists of drops, cats, int
 * levels, friendship levels and skill-level strings, each created empty so entries can be added
 * without a null check.
 */
using System.Collections.Generic;

public class FightLevelInfo
{
    public int id;
    public int lv;
    public string name;
    public Personality personality;
    public List<rewardInfo> dropList = new List<rewardInfo>();
    public List<CatInfo> catList = new List<CatInfo>();
    public List<int> level = new List<int>();
    public List<int> friendshiplevel = new List<int>();
    public List<string> skilllvList = new List<string>();
}
