/*
 * Drags this object with the mouse. While the left button is held, it casts rays from the previous
 * and current pointer positions onto the table layer and shifts the object by the gap between the
 * two hit points.
 */
using UnityEngine;

public class MouseDraggable : MonoBehaviour {

    private Timer mouseTime;
    private Vector3 previousMousePosition;

    private bool cached;
    private Vector3 cachedMousePosition;

    public float clickTime;

    public void Update() {
        if (Input.GetMouseButtonUp(0) && mouseTime.time <= clickTime) {
            /* click */
        }

        if (Input.GetMouseButton(0)) {
            // The cached position, recorded while the button was up, is used once and then
            // cleared; later held frames use the position stored at the end of the previous frame.
            Vector3 mousePosition       = cached ? cachedMousePosition : previousMousePosition;
            cached = false;
            Vector3? previousTouchWorld = GetTouchLocation(mousePosition);
            Vector3? currentTouchWorld  = GetTouchLocation(Input.mousePosition);
            // Moves opposite to the pointer's travel across the table; a miss of either ray moves nothing.
            if (previousTouchWorld.HasValue && currentTouchWorld.HasValue) {
                Vector3 difference      = currentTouchWorld.Value - previousTouchWorld.Value;
                transform.position -= difference;
            }
        }
        else {
            // mouseTime restarts on every frame the button is up, and the release check at the top
            // of Update reads it.
            mouseTime       = new Timer(0f);
            cached          = true;
            cachedMousePosition = Input.mousePosition;
        }

        previousMousePosition = Input.mousePosition;
    }

    public Vector3? GetTouchLocation(Vector3 mousePosition) {
        Ray ray         = Camera.main.ScreenPointToRay(mousePosition);
        RaycastHit hit;
        // Only colliders on the "Table" layer are hit; a miss returns null.
        if (Physics.Raycast(ray, out hit, Mathf.Infinity, (1 << LayerMask.NameToLayer("Table")))) {
            return hit.point;
        }
        else {
            return null;
        }
    }
}
