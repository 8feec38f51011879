/*
 * Holds an id and three int lists, each starting empty rather than null.
 */
using System.Collections.Generic;

public class TreeInfo
{
    public int id;
    public List<int> randomcount = new List<int>();
    public List<int> randPersonality = new List<int>();
    public List<int> randQuality = new List<int>();
}
