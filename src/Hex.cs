using UnityEngine;

public enum LandType
{
    NONE = 0, ROCK_LAND, SAND_LAND, FUTILE_LAND, DIRT_LAND, GRASS_LAND
}

public enum ResourceType
{
    ENERGY = 0, WOOD, STONES, FOOD, GEMSTONES
}

/// <summary>
/// The six directions take 0 to 5; NONE is -1, outside that range.
/// </summary>
public enum HexDirection
{
    NONE = -1, LEFTUP = 0, UP, RIGHTUP, RIGHTDOWN, DOWN, LEFTDOWN
}
