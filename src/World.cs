/*
 * Owns the hexes as direct children of this object. The loaders clear them, create one hex per
 * coordinate or saved MapHex, and then link neighbours. CreateMap does the reverse: it saves the
 * current hexes into a new MapAsset. The hexes property is enumerated fresh on each use, so it
 * always reflects the current children.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class World : MonoBehaviour
{
    public GameObject hexPrefab;

    // ---------------------------
    // map collection reference
    private MapCollection _mapCollection;
    /// <summary>
    /// Looked up on first use and cached; the lookup is repeated while it gives null.
    /// </summary>
    public MapCollection mapCollection {
        get {
            if (_mapCollection == null) {
                _mapCollection = Hierarchy.GetComponentWithTag<MapCollection>();
            }
            return _mapCollection;
        }
    }

    // ---------------------------
    // hexes enum
    public IEnumerable<Hex> hexes {
        // Lazily walks the direct children only, skipping any without a Hex. Every Count or
        // foreach walks them again.
        get {
            foreach (Transform child in transform) {
                var hex = child.GetComponent<Hex>();
                if (hex == null) {
                    continue;
                }
                yield return hex;
            }
        }
    }

    // ---------------------------
    // testing
    [SerializeField]
    string loadMapName;
    [SerializeField]
    int hexagonSize = 2;
    [SerializeField]
    int triangleSize = 2;
    [SerializeField]
    int parallelogramSize = 2;
    public string startingBlueprintName = "Townhouse";

    [ContextMenu("Load Hexagon")]
    void LoadHexagon()
    {
        LoadShape(HexShape.GetHexagon(hexagonSize));
    }

    [ContextMenu("Load Triangle")]
    void LoadTriangle()
    {
        LoadShape(HexShape.GetTriangle(triangleSize));
    }

    [ContextMenu("Load Parallelogram")]
    void LoadParallelogram()
    {
        // Example: size 2 gives q1 = 1 and q2 = 1, a -1..1 square of 9 cells; size 3 gives q1 = 1
        // and q2 = 2, a -2..1 square of 16 cells.
        var q1 = parallelogramSize / 2;
        var q2 = parallelogramSize - q1;
        LoadShape(HexShape.GetParallelogram(-q2, q1, -q2, q1));
    }

    [ContextMenu("Load Map")]
    void LoadMapFromLoadMapName()
    {
        // Takes the first asset whose Map name matches; with no match, nothing is loaded or
        // cleared.
        var mapAsset = mapCollection.mapAssets.Where(m => m.asset.name == loadMapName).FirstOrDefault();
        if (mapAsset != null) {
            LoadMap(mapAsset.asset);
        }
    }

    [ContextMenu("Clear")]
    void Clear()
    {
        // Goes backwards because DestroyImmediate removes the child at once and shifts the later
        // indices. Removing it immediately also keeps old hexes out of the enumeration right after
        // Clear.
        for (int i = transform.childCount - 1; i >= 0; i--) {
            var child = transform.GetChild(i);
            DestroyImmediate(child.gameObject);
        }
    }

    void LoadShape(HexShape shape)
    {
        // All hexes must exist before ConnectAll, since neighbours are found among the current
        // children.
        Clear();
        foreach (var coordinate in shape.coordinates) {
            var hex = CreateHex();
            hex.coordinate = coordinate;
        }
        ConnectAll();
    }

    public void LoadMap(Map map)
    {
        Clear();
        // The GameObject takes the map id, which CreateMap later reuses as both id and name.
        gameObject.name = map.id;
        foreach (var mapHex in map.mapHexes) {
            var hex = CreateHex();
            mapHex.ApplyTo(hex);
        }
        ConnectAll();
    }

    Hex CreateHex()
    {
        // hexPrefab must carry a Hex on its root; otherwise null is returned and the caller's
        // first use of it fails.
        var go = Instantiate(hexPrefab);
        go.transform.parent = transform;
        go.name = hexPrefab.name;
        return go.GetComponent<Hex>();
    }

    /// <summary>
    /// Compares every pair of hexes, so 19 hexes cost 361 checks. For each pair at distance 1, the
    /// index of the direction equal to their coordinate difference becomes that hex's neighbour
    /// slot.
    /// </summary>
    private void ConnectAll()
    {
        foreach (var hex in hexes) {
            foreach (var otherHex in hexes) {
                var dist = hex.coordinate.Distance(otherHex.coordinate);
                if (Mathf.Approximately(dist, 1f)) {
                    for (int i = 0; i < AxialCoordinate.directions.Length; i++) {
                        var direction = AxialCoordinate.directions[i];
                        var diff = otherHex.coordinate - hex.coordinate;
                        if (diff == direction) {
                            hex.neighbors[i] = otherHex;
                            break;
                        }
                    }
                }
            }
        }
    }

    [ContextMenu("Create Map")]
    void CreateMap()
    {
        // numberOfPlayers counts hexes whose blueprint is the starting one; three such hexes make
        // a three-player map.
        var map = new Map(gameObject.name);
        map.name = gameObject.name;
        foreach (Transform child in transform) {
            var hex = child.GetComponent<Hex>();
            if (hex == null) {
                continue;
            }
            var mapHex = new MapHex(hex);
            map.mapHexes.Add(mapHex);
            if (mapHex.blueprintName == startingBlueprintName) {
                map.numberOfPlayers += 1;
            }
        }
        // The new holder is named after this object and is left in the scene carrying the map.
        var go = new GameObject(name);
        var asset = go.AddComponent<MapAsset>();
        asset.asset = map;
    }

    public Hex[] GetStartingPositions()
    {
        // Searches all active descendants, unlike hexes, which looks only at direct children.
        return GetComponentsInChildren<Hex>().Where(hex => hex.blueprintName == startingBlueprintName).ToArray();
    }

    public Hex FindHexAt(AxialCoordinate coordinate)
    {
        // Linear search that returns the first hex at that coordinate, or null.
        return hexes.Where(hex => hex.coordinate.Equals(coordinate)).FirstOrDefault();
    }
}
