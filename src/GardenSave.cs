/*
 * Saved garden slot: its id, the tree id, and the start time as a DateTime.
 */
using System;

public class GardenSave
{
    public int id;
    public int treeid;
    public DateTime starttime;
}
