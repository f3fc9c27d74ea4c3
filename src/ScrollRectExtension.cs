/*
 * Adds snapping to a ScrollRect: the arrow keys, Return and the Jump methods move the view to one
 * child of content. The child closest to the view centre is the reference point for left, right
 * and select. FocusOn records a start point and an offset. Update then eases the content over
 * moveDuration, and a new focus restarts the move from wherever the content currently is.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ScrollRectExtension : ScrollRect
{
    public float moveDuration = 0.3f;
    /// <summary>
    /// Maps progress 0..1 to an eased 0..1 fraction of delta.
    /// </summary>
    private AnimationCurve moveCurve = AnimationCurve.EaseInOut(0, 0, 1, 1);

    private bool moving;
    private float moveTime;

    private Vector2 startPosition;
    private Vector2 delta;

    /// <summary>
    /// The point in content-local space that sits at the viewport centre. It is the negated content
    /// position plus the viewport rect's centre, so moving content left by 10 raises x by 10.
    /// </summary>
    Vector2 GetCurrentPosition()
    {
        var pos = -content.localPosition;
        return new Vector2(pos.x, pos.y) + viewport.rect.center;
    }

    /// <summary>
    /// Shifts content by the gap between the requested point and the current one, so
    /// GetCurrentPosition afterwards returns the requested position.
    /// </summary>
    void SetCurrentPosition(Vector2 position)
    {
        var curPos = GetCurrentPosition();
        var dif = position - curPos;
        content.localPosition = content.localPosition - new Vector3(dif.x, dif.y, 0);
    }

    /// <summary>
    /// The child's rect centre in content-local space, the same space GetCurrentPosition works in,
    /// so the two can be subtracted.
    /// </summary>
    Vector2 GetChildPosition(int childIndex)
    {
        var child = content.GetChild(childIndex) as RectTransform;
        var pos = content.InverseTransformPoint(child.TransformPoint(child.rect.center));
        return new Vector2(pos.x, pos.y);
    }

    /// <summary>
    /// Returns -1 when content has no children. Because the test is strict, a tie keeps the lower
    /// index.
    /// </summary>
    int FindClosestChild()
    {
        var curPos = GetCurrentPosition();
        var closestIndex = -1;
        var closestDist = float.PositiveInfinity;
        for (int i = 0; i < content.childCount; i++) {
            var childPos = GetChildPosition(i);
            var dist = Vector2.Distance(curPos, childPos);
            if (dist < closestDist) {
                closestIndex = i;
                closestDist = dist;
            }
        }
        return closestIndex;
    }

    /// <summary>
    /// Out-of-range indices, including -1 and any index on empty content, do nothing. StopMovement
    /// halts the ScrollRect's own inertia so it doesn't fight the eased move. The target offset is
    /// taken once, so a child that moves later isn't followed.
    /// </summary>
    void FocusOn(int childIndex)
    {
        if (this.content == null || childIndex < 0 || childIndex > content.childCount - 1) {
            return;
        }
        StopMovement();
        moving = true;
        moveTime = 0;
        startPosition = GetCurrentPosition();
        delta = GetChildPosition(childIndex) - GetCurrentPosition();
    }

    public void JumpToFirst()
    {
        FocusOn(0);
    }

    public void JumpToLast()
    {
        FocusOn(content.childCount - 1);
    }

    /// <summary>
    /// With the closest child at 2 of 5 children, the destination is 3; at the last child it stays
    /// there.
    /// </summary>
    public void JumpRight()
    {
        var childIndex = FindClosestChild();
        var dest= Mathf.Min(content.childCount - 1, childIndex + 1);
        FocusOn(dest);
    }

    /// <summary>
    /// A closest index of -1 becomes 0 here, which FocusOn then rejects on empty content.
    /// </summary>
    public void JumpLeft()
    {
        var childIndex = FindClosestChild();
        var dest= Mathf.Max(0, childIndex - 1);
        FocusOn(dest);
    }

    protected void Update()
    {
        // Left acts only when the view isn't already nearest the first child; with Shift held it
        // goes to the first child, otherwise one child to the left.
        if (Input.GetKeyUp(KeyCode.LeftArrow)) {
            var childIndex = FindClosestChild();
            if (childIndex >= 1) {
                if (Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift)) {
                    JumpToFirst();
                } else {
                    JumpLeft();
                }
            }
        }
        // Right acts only when a child exists past the closest one; Shift goes to the last child.
        if (Input.GetKeyUp(KeyCode.RightArrow)) {
            var childIndex = FindClosestChild();
            if (childIndex >= 0 && childIndex < content.childCount - 1) {
                if (Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift)) {
                    JumpToLast();
                } else {
                    JumpRight();
                }
            }
        }
        if (Input.GetKeyUp(KeyCode.Return)) {
            var childIndex = FindClosestChild();
            if (childIndex >= 0 && childIndex < content.childCount) {
                var child = content.GetChild(childIndex);
                var selectable = child.GetComponent<IScrollRectSelectable>();
                if (selectable != null) {
                    selectable.Select();
                }
            }
        }

        if (moving) {
            moveTime += Time.deltaTime;
            var rate = moveTime / moveDuration;
            // The last frame snaps exactly to startPosition + delta, so the move ends at the
            // target whatever the curve's end value is.
            if (rate >= 1f) {
                rate = 1;
                moving = false;
                SetCurrentPosition(startPosition + delta);
            } else {
                SetCurrentPosition(startPosition + delta * moveCurve.Evaluate(rate));
            }
        }
    }

    /// <summary>
    /// Draws in content-local space: red marks the view centre and black marks each child centre.
    /// </summary>
    protected void OnDrawGizmosSelected()
    {
        Gizmos.matrix = content.localToWorldMatrix;
        Gizmos.color = Color.red;
        Gizmos.DrawSphere(GetCurrentPosition(), 40);
        Gizmos.color = Color.black;
        for (int i = 0; i < content.childCount; i++) {
            var childPos = GetChildPosition(i);
            Gizmos.DrawSphere(new Vector3(childPos.x, childPos.y, 0), 30);
        }
    }
}
