using System;
using UnityEngine;

/// <summary>
/// A hex in axial coordinates. The hexes are flat-topped on the x-z plane, up on the screen being
/// +z; neighbours are one unit apart.
/// </summary>
[Serializable]
public struct AxialCoordinate {

	public int q;
	public int r;

	public AxialCoordinate(int q, int r) {
		this.q = q;
		this.r = r;
	}

	/// <summary>
	/// The neighbour steps in HexDirection's order: LEFTUP, UP, RIGHTUP, RIGHTDOWN, DOWN, LEFTDOWN.
	/// </summary>
	public static readonly AxialCoordinate[] directions = {
		new AxialCoordinate(-1, 1),
		new AxialCoordinate(0, 1),
		new AxialCoordinate(1, 0),
		new AxialCoordinate(1, -1),
		new AxialCoordinate(0, -1),
		new AxialCoordinate(-1, 0),
	};

	private const float kColumnWidth = 0.8660254f;

	/// <summary>
	/// Counts the hex steps between the two.
	/// </summary>
	public int Distance(AxialCoordinate other) {
		int dq = q - other.q;
		int dr = r - other.r;
		return (Math.Abs(dq) + Math.Abs(dr) + Math.Abs(dq + dr)) / 2;
	}

	public Vector3 ToWorldPosition() {
		return new Vector3(q * kColumnWidth, 0f, r + q / 2f);
	}

	/// <summary>
	/// The hex that holds the world point; its height is ignored.
	/// </summary>
	public static AxialCoordinate FromWorldPosition(Vector3 position) {
		float fq = position.x / kColumnWidth;
		float fr = position.z - fq / 2f;
		float fs = -fq - fr;
		int rq = (int)Math.Round(fq);
		int rr = (int)Math.Round(fr);
		int rs = (int)Math.Round(fs);
		// The component that rounded furthest is rebuilt from the other two.
		float dq = Math.Abs(rq - fq), dr = Math.Abs(rr - fr), ds = Math.Abs(rs - fs);
		if (dq > dr && dq > ds) {
			rq = -rr - rs;
		} else if (dr > ds) {
			rr = -rq - rs;
		}
		return new AxialCoordinate(rq, rr);
	}

	public static AxialCoordinate operator -(AxialCoordinate a, AxialCoordinate b) {
		return new AxialCoordinate(a.q - b.q, a.r - b.r);
	}

	public static bool operator ==(AxialCoordinate a, AxialCoordinate b) {
		return a.q == b.q && a.r == b.r;
	}

	public static bool operator !=(AxialCoordinate a, AxialCoordinate b) {
		return !(a == b);
	}

	public override bool Equals(object obj) {
		return obj is AxialCoordinate && this == (AxialCoordinate)obj;
	}

	public override int GetHashCode() {
		return q * 397 ^ r;
	}

	public override string ToString() {
		return "(" + q + ", " + r + ")";
	}
}
