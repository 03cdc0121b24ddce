using UnityEngine;

/// <summary>
/// Bézier curves.
/// </summary>
public static class YoyoBezier
{
	/// <summary>
	/// The point at t (0 to 1) of the Bézier curve whose control points are points, by repeated
	/// interpolation between neighbours (de Casteljau). t 0 gives the first point, 1 the last.
	/// </summary>
	public static Vector3 DoBenzierForNPoints(float t, Vector3[] points)
	{
		Vector3[] p = (Vector3[])points.Clone();
		for (int n = p.Length - 1; n > 0; n--) {
			for (int i = 0; i < n; i++) {
				p[i] = p[i] * (1 - t) + p[i + 1] * t;
			}
		}
		return p[0];
	}
}
