/*
 * Builds lists of axial coordinates for three shapes, which World's test loaders turn into hexes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[Serializable]
public class HexShape {
    public List<AxialCoordinate> coordinates = new List<AxialCoordinate>();

    /// <summary>
    /// Both ranges are inclusive, so q1 = q2 = 0 and r1 = 0, r2 = 2 give 3 coordinates; a reversed
    /// range gives none.
    /// </summary>
    public static HexShape GetParallelogram(int q1, int q2, int r1, int r2)
    {
        var shape = new HexShape();
        for (int q = q1; q <= q2; q++) {
            for (int r = r1; r <= r2; r++) {
                shape.coordinates.Add(new AxialCoordinate(q, r));
            }
        }
        return shape;
    }

    /// <summary>
    /// Row q holds size - q + 1 cells, so size 2 gives 3 + 2 + 1 = 6 coordinates.
    /// </summary>
    public static HexShape GetTriangle(int size)
    {
        var shape = new HexShape();
        for (int q = 0; q <= size; q++) {
            for (int r = 0; r <= size - q; r++) {
                shape.coordinates.Add(new AxialCoordinate(q, r));
            }
        }
        return shape;
    }

    /// <summary>
    /// The r bounds keep |q + r| within radius, which gives 3 * radius * (radius + 1) + 1 cells;
    /// radius 2 gives 19.
    /// </summary>
    public static HexShape GetHexagon(int radius)
    {
        var shape = new HexShape();
        for (int q = -radius; q <= radius; q++) {
            var r1 = Mathf.Max(-radius, -q - radius);
            var r2 = Mathf.Min(radius, -q + radius);
            for (int r = r1; r <= r2; r++) {
                shape.coordinates.Add(new AxialCoordinate(q, r));
            }
        }
        return shape;
    }
}
