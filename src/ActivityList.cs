/*
 * An activity record: its name, kind, id and status, its conditions, its reward lists, and start
 * and end times held as strings.
 */
using System.Collections.Generic;

public struct ActivityList
{
    public string name;
    public int type;
    public int id;
    public int status;
    public List<int> conditions;
    public List<List<rewardInfo>> rewardList;
    public string start_time;
    public string end_time;
}
