/*
 * Plain data holder for one map: its ids and level, a spike value, three star requirements and the
 * list of stick-man descriptions to place.
 */
using UnityEngine;
using System.Collections.Generic;

public class MapData {
    public int mapID;
    public int modeID;
    public int mapLevel;
    public int spike;
    public MapRequirement reqOne;
    public MapRequirement reqTwo;
    public MapRequirement reqThree;
    public List<StickManDesc> listPlayer;

    /// <summary>
    /// Fields are stored as passed, so the list is shared with the caller, not copied.
    /// </summary>
    public MapData(int mapID, int modeID, int mapLevel, MapRequirement reqOne, MapRequirement reqTwo, MapRequirement reqThree, List<StickManDesc> listPlayer, int spike)
    {
        this.mapID = mapID;
        this.modeID = modeID;
        this.mapLevel = mapLevel;
        this.spike = spike;
        this.reqOne = reqOne;
        this.reqTwo = reqTwo;
        this.reqThree = reqThree;
        this.listPlayer = listPlayer;
    }
}
