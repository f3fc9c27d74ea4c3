/*
 * Returns the first component of type T on any GameObject carrying the given tag, or null if none
 * has one; the tag defaults to the type's own name.
 */
using UnityEngine;

public class Hierarchy : MonoBehaviour {

    public static T GetComponentWithTag<T>() where T : Component {
        return GetComponentWithTag<T>(typeof(T).Name);
    }

    public static T GetComponentWithTag<T>(string tag) where T : Component {
        foreach (GameObject go in GameObject.FindGameObjectsWithTag(tag)) {
            T component = go.GetComponent<T>();
            if (component != null) {
                return component;
            }
        }
        return null;
    }
}
