/*
 * Turns on every GameObject in the gameObjects array when this component awakes, in array order.
 */
using UnityEngine;

public class ActivateOnAwake : MonoBehaviour {
    public GameObject[] gameObjects;

    protected void Awake() {
        foreach (GameObject go in gameObjects) {
            go.SetActive(true);
        }
    }
}
