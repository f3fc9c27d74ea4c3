/*
 * World searches these map holders by Map name when loading by name.
 */
using UnityEngine;
using System.Collections.Generic;

public class MapCollection : MonoBehaviour {
    public List<MapAsset> mapAssets;
}
