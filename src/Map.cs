/*
 * Holds serializable map data: the id, the display name, the player count, the resource level, a
 * preview sprite and the list of hexes that World saves and loads.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Map
{
    public string id;
    public string name;
    public int numberOfPlayers;
    public ResourceAvailability resourceAvailability;
    public Sprite sprite;
    public List<MapHex> mapHexes = new List<MapHex>();

    public Map(string id)
    {
        this.id = id;
    }

    public enum ResourceAvailability
    {
        LOW = -1, MEDIUM = 0, HIGH = 1
    }
}
