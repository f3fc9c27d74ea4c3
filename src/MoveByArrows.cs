/*
 * Shifts this object in world X and Z on each frame by the horizontal and vertical input axes
 * times moveSpeed.
 */
using UnityEngine;

public class MoveByArrows : MonoBehaviour {

    public float moveSpeed = 1f;

    protected void Update() {
        float x         = Input.GetAxis("Horizontal");
        float y         = Input.GetAxis("Vertical");
        transform.position += new Vector3(x, 0, y) * moveSpeed;
    }
}
