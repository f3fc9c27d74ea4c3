/*
 * Holds a cubic Bezier segment between two points, with each endpoint's control point being that
 * endpoint plus its tangent. Sample evaluates the curve at evenly spaced points and returns each
 * position paired with a unit direction in a DirectionVector3.
 */
using UnityEngine;

public class DirectionVector3 {
    public Vector3 position;
    public Vector3 direction;
    
    public DirectionVector3() {
        position = Vector3.zero;
        direction = Vector3.zero;
    }

    public DirectionVector3(Vector3 position, Vector3 direction) {
        this.position = position;
        this.direction = direction;
    }
}

public class BezierCurve {

    private Vector3 a;
    private Vector3 b;
    private Vector3 a_tangent;
    private Vector3 b_tangent;

    public BezierCurve(Vector3 a, Vector3 b, Vector3 a_tangent, Vector3 b_tangent) {
        this.a = a;
        this.b = b;
        this.a_tangent = a_tangent;
        this.b_tangent = b_tangent;
    }

    public Vector3 Evaluate(float t) {
        // De Casteljau evaluation: three lerps over the control polygon a, a+a_tangent,
        // b+b_tangent, b, then two lerps, then one, so t=0 gives a and t=1 gives b.
        Vector3 va  = Vector3.Lerp(a, a + a_tangent, t);
        Vector3 vb  = Vector3.Lerp(a + a_tangent, b + b_tangent, t);
        Vector3 vc  = Vector3.Lerp(b + b_tangent, b, t);

        Vector3 vd  = Vector3.Lerp(va, vb, t);
        Vector3 ve  = Vector3.Lerp(vb, vc, t);

        return Vector3.Lerp(vd, ve, t);
    }

    public Vector3 EvaluateDirection(float t, float delta = 0.001f) {
        // Clamping keeps t+delta at or below 1, so the forward difference never samples past the
        // end of the curve.
        if (t > 1 - delta) {
            t = 1 - delta;
        }
        return (Evaluate(t + delta) - Evaluate(t)).normalized;
    }

    public DirectionVector3[] Sample(int count) {
        DirectionVector3[] list = new DirectionVector3[count];
        for (int i = 0; i < count; ++i) {
            // Spreads t from 0 to 1 inclusive: count 5 gives 0, 0.25, 0.5, 0.75 and 1.
            float t = (float)i / (count - 1);
            Vector3 position    = Evaluate(t);
            Vector3 direction   = EvaluateDirection(t);
            list[i] = new DirectionVector3(position, direction);
        }
        return list;
    }
}
