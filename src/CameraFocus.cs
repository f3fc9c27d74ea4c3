/*
 * Each LateUpdate, including in edit mode, frames the world's hexes with this camera. It takes the
 * bounding rectangle of hex centres on the x-z plane and pads it by 0.685 on every side. It then
 * sets the orthographic size so the padded area fits inside targetViewportRect and places the
 * camera zDistance up, so the area's centre lands at that rect's centre. Gizmos show the target
 * rect and, in play mode, the unpadded and padded areas.
 */
using UnityEngine;
using System.Linq;

[RequireComponent(typeof(Camera))]
[ExecuteInEditMode]
public class CameraFocus : MonoBehaviour
{
    /// <summary>
    /// Looked up on first use and cached; the lookup is repeated on later reads while it still
    /// gives null.
    /// </summary>
    private World _world;
    public World world {
        get {
            if (_world == null) {
                _world = Hierarchy.GetComponentWithTag<World>();
            }
            return _world;
        }
    }

    private Camera _cam;
    public Camera cam {
        get {
            if (_cam == null) {
                _cam = GetComponent<Camera>();
            }
            return _cam;
        }
    }

    /// <summary>
    /// Part of the viewport, in 0..1 viewport units, that the padded map should fill; zDistance is
    /// both the camera's height above the plane and the gizmo depth.
    /// </summary>
    public Rect targetViewportRect;
    public float zDistance = 1f;
    /// <summary>
    /// Gives min and max over hex centres, with world z used as the rect's y. For example, hexes at
    /// x,z (0,0) and (2,1) give Rect(0, 0, 2, 1). LateUpdate calls it only when there are at least
    /// two hexes.
    /// </summary>
    public Rect GetWorldSpaceBoundingRect()
    {
        // note: assume map is in xz
        float xMin = float.MaxValue;
        float yMin = float.MaxValue;
        float xMax = float.MinValue;
        float yMax = float.MinValue;
        foreach (var hex in world.hexes) {
            var pos_3d = hex.transform.position;
            var pos = new Vector2(pos_3d.x, pos_3d.z);
            if (xMin > pos.x) {
                xMin = pos.x;
            }
            if (yMin > pos.y) {
                yMin = pos.y;
            }
            if (xMax < pos.x) {
                xMax = pos.x;
            }
            if (yMax < pos.y) {
                yMax = pos.y;
            }
        }
        return new Rect(xMin, yMin, xMax - xMin, yMax - yMin);
    }

    protected void OnDrawGizmosSelected()
    {
        // target rect
        var from = cam.ViewportToWorldPoint(new Vector3(targetViewportRect.xMin, targetViewportRect.yMin, zDistance));
        var to = cam.ViewportToWorldPoint(new Vector3(targetViewportRect.xMax, targetViewportRect.yMax, zDistance));
        Gizmos.color = Color.magenta;
        Gizmos.DrawWireCube((from + to) / 2f, to - from);

        // The unpadded area is drawn as a thin dark slab at y = 0 and the padded area as a red
        // slab around it.
        if (Application.isPlaying) {
            var rect = GetWorldSpaceBoundingRect();
            var center = new Vector3(rect.center.x, 0, rect.center.y);
            var size = new Vector3(rect.width, 0.01f, rect.height);
            Gizmos.color = new Color(0f, 0f, 0f, 0.3f);
            Gizmos.DrawCube(center, size);

            // draw max size
            var maxSize = size + new Vector3(0.685f, 0, 0.685f) * 2;
            Gizmos.color = new Color(1f, 0f, 0f, 0.3f);
            Gizmos.DrawCube(center, maxSize);
        }
    }

    protected void LateUpdate()
    {
        var hexCount = world.hexes.Count();
        // Zero or one hex has no extent to fit, so the camera is only placed above the world
        // origin or above that hex, and orthographicSize is left unchanged.
        if (hexCount == 0) {
            transform.position = world.transform.position + Vector3.up * zDistance;
            return;
        } else if (hexCount == 1) {
            transform.position = world.hexes.First().transform.position + Vector3.up * zDistance;
            return;
        }
        var rect = GetWorldSpaceBoundingRect();
        var worldExp = new Rect(
            rect.xMin - 0.685f,
            rect.yMin - 0.685f,
            rect.width + 0.685f * 2,
            rect.height + 0.685f * 2);
        // Finds the full view height that makes the padded area span the target rect's share of
        // the viewport. For example, a 4 x 3 area, a 0.5 x 0.5 target and aspect 2 give cellWidth
        // 4 / 0.5 / 2 = 4 and cellHeight 6. Max picks 6, which makes the view width 12.
        var cellWidth = worldExp.width / targetViewportRect.width / cam.aspect;
        var cellHeight = worldExp.height / targetViewportRect.height;
        var worldOrthoSize = Mathf.Max (cellWidth, cellHeight);
        var worldOrthoWidth = worldOrthoSize * cam.aspect;

        // orthographicSize is half the visible height, so 6 becomes 3.
        cam.orthographicSize = worldOrthoSize / 2f;

        // Moves the camera off the area's centre so that the centre appears at the target rect's
        // centre. A target centre x of 0.25 gives (1 - 0.25 - 0.5) * 12 = +3, which puts the
        // area's centre a quarter of the way across the view when viewport x follows world x.
        var centerOffsetX = (1 - targetViewportRect.center.x - 0.5f) * worldOrthoWidth;
        var centerOffsetZ = (1 - targetViewportRect.center.y - 0.5f) * worldOrthoSize;
        var centerOffset = worldExp.center + new Vector2(centerOffsetX, centerOffsetZ);

        cam.transform.position = new Vector3(centerOffset.x, zDistance, centerOffset.y);
    }
}
