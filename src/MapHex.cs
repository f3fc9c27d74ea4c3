/*
 * Holds one hex's saved state: coordinate, land types and blueprint name. The constructor copies
 * them from a Hex and ApplyTo writes them back.
 */
using System;
using UnityEngine;

[Serializable]
public class MapHex
{
    public AxialCoordinate coordinate;
    public LandType fillLandType;
    public LandType edgeLandType;
    public string blueprintName;

    public MapHex(Hex hex)
    {
        this.coordinate = hex.coordinate;
        this.fillLandType = hex.fillLandType;
        this.edgeLandType = hex.edgeLandType;
        this.blueprintName = hex.blueprintName;
    }

    /// <summary>
    /// Setting coordinate also moves the hex, and setting blueprintName rebuilds the blueprint
    /// child unless the name is unchanged.
    /// </summary>
    public void ApplyTo(Hex hex)
    {
        hex.coordinate = coordinate;
        hex.fillLandType = fillLandType;
        hex.edgeLandType = edgeLandType;
        hex.blueprintName = blueprintName;
    }
}
