/*
 * Collects vertices, UVs and triangle indices in parallel lists, then GenerateMesh copies them
 * into a new Unity Mesh. Each AddTriangle or AddQuad call appends its own corners, sharing none
 * with earlier shapes, so the vertex and UV lists stay aligned index for index. Subclasses can
 * rescale one UV axis over a span before generating, and Clear empties all three lists for reuse.
 */
using System.Collections.Generic;
using UnityEngine;

public class MeshBuilder {

    protected List<Vector3>    vertices;
    protected List<Vector2>    uvs;
    protected List<int>        triangles;

    public MeshBuilder() {
        vertices    = new List<Vector3>();
        uvs         = new List<Vector2>();
        triangles   = new List<int>();
    }

    public virtual void Clear() {
        vertices.Clear();
        uvs.Clear();
        triangles.Clear();
    }

    public void AddTriangle(Vector3 a, Vector3 b, Vector3 c, Vector2 uv_a, Vector2 uv_b, Vector2 uv_c) {
        vertices.Add(a);
        vertices.Add(b);
        vertices.Add(c);

        uvs.Add(uv_a);
        uvs.Add(uv_b);
        uvs.Add(uv_c);

        // Indices start where this call's three vertices begin: after two earlier triangles that
        // is 6.
        int index       = vertices.Count - 3;
        triangles.Add(index);
        triangles.Add(index + 1);
        triangles.Add(index + 2);
    }

    public void AddQuad(Vector3 a, Vector3 b, Vector3 c, Vector3 d) {
        AddQuad(a, b, c, d, Vector2.zero, Vector2.right, Vector2.one, Vector2.up);
    }

    /// <summary>
    /// <![CDATA[
    /// d ─ ─ ─ c
    /// │       │
    /// │       │
    /// a ─ ─ ─ b
    /// ]]>
    /// </summary>
    public void AddQuad(Vector3 a, Vector3 b, Vector3 c, Vector3 d, Vector2 uv_a, Vector2 uv_b, Vector2 uv_c, Vector2 uv_d) {
        vertices.Add(a);
        vertices.Add(b);
        vertices.Add(c);
        vertices.Add(d);

        uvs.Add(uv_a);
        uvs.Add(uv_b);
        uvs.Add(uv_c);
        uvs.Add(uv_d);

        int index       = vertices.Count - 4;
        triangles.Add(index);
        triangles.Add(index + 1);
        triangles.Add(index + 2);

        // The quad is split along the a–c diagonal into a,b,c and a,c,d, so both halves keep the
        // same winding.
        triangles.Add(index);
        triangles.Add(index + 2);
        triangles.Add(index + 3);
    }

    protected void normalizeUVsX(int begin = -1, int length = -1, float outMin = 0f, float outMax = 1f) {
        normalizeUVs(0, begin, length, outMin, outMax);
    }
    protected void normalizeUVsY(int begin = -1, int length = -1, float outMin = 0f, float outMax = 1f) {
        normalizeUVs(1, begin, length, outMin, outMax);
    }

    private void normalizeUVs(int vectorIndex, int begin, int length, float outMin = 0f, float outMax = 1f) {
        if (begin < 0) {
            begin = 0;
        }
        // length counts the extra entries past begin, so the loops below cover begin through
        // begin+length inclusive; it is clipped so the span ends at the last UV.
        if (length < 0 || begin + length > uvs.Count - 1) {
            length = uvs.Count - 1 - begin;
        }
        // Fewer than two UVs in range leave nothing to rescale.
        if (length < 1) {
            return;
        }
        float min   = float.PositiveInfinity;
        float max   = float.NegativeInfinity;
        for (int i = begin; i <= begin + length; ++i) {
            float x = uvs[i][vectorIndex];
            if (x < min) {
                min = x;
            }
            if (x > max) {
                max = x;
            }
        }
        for (int i = begin; i <= begin + length; ++i) {
            float x         = uvs[i][vectorIndex];
            // InverseLerp maps each value to 0..1 within the span's min and max, then Lerp
            // stretches that to outMin..outMax: with min 2, max 4 and the defaults, 3 becomes 0.5.
            float relative  = Mathf.InverseLerp(min, max, x);
            Vector2 hold = uvs[i];
            hold[vectorIndex]   = Mathf.Lerp(outMin, outMax, relative);
            uvs[i]              = hold;
        }
    }

    public virtual Mesh GenerateMesh() {
        return new Mesh()
        {
            vertices        = vertices.ToArray(),
            uv              = uvs.ToArray(),
            triangles       = triangles.ToArray(),
        };
    }
}
