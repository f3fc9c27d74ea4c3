/*
 * Component that lets one BlueprintDescription be edited and stored on a GameObject.
 */
using UnityEngine;

public class BlueprintDescriptionAsset : MonoBehaviour {
	public BlueprintDescription asset;
}
