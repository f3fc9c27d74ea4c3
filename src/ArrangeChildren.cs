/*
 * Lays out this object's children in both edit and play mode. Each frame it spaces them evenly
 * around a horizontal circle, each child facing the centre, or centres a lone child, and it draws
 * a sphere for each child as a gizmo while the object is selected.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ArrangeChildren : MonoBehaviour {

    public float childRadius = 1.0f;

    protected void Update() {
        int children = transform.childCount;
        // The circle is sized so that children of radius childRadius just touch: with 3 children
        // and radius 1 the perimeter is 6 and the circle radius about 0.95.
        float perimeter = childRadius * 2 * children;
        float circleRadius = perimeter / (Mathf.PI * 2);
        if (children == 1) {
            transform.GetChild(0).localPosition = Vector3.zero;
            transform.GetChild(0).localRotation = Quaternion.LookRotation(Vector3.forward, transform.up);
        }
        else {
            for (int i = 0; i < children; ++i) {
                Transform child = transform.GetChild(i);
                float angle = (float)i / children * Mathf.PI * 2;
                Vector3 positionNormalized = new Vector3(Mathf.Sin(angle), 0, Mathf.Cos(angle));
                Vector3 position = positionNormalized * circleRadius;
                Vector3 direction = position.normalized * -1;
                child.localPosition = position;
                child.localRotation = Quaternion.LookRotation(direction, transform.up);
            }
        }
    }

    protected void OnDrawGizmosSelected() {
        Gizmos.matrix = transform.localToWorldMatrix;
        Gizmos.color = Color.red;
        foreach (Transform child in transform) {
            Gizmos.DrawWireSphere(child.localPosition, childRadius);
        }
    }
}
