/*
 * Holds one Map on a GameObject so that it can be listed in a MapCollection.
 */
using UnityEngine;

public class MapAsset : MonoBehaviour
{
    public Map asset;
}
