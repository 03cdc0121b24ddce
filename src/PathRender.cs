/*
 * Draws a Bezier curve on a GameObject through a LineRenderer in local space, scaled by 0.1.
 * BuildBezierPath gets a material from a static cache keyed by image plus shader, or loads the
 * texture first, then calls init. If the object already has a PathRender, init resamples its line
 * at once; otherwise it adds one, whose Start samples the curve on its first frame. Release
 * empties the shared cache.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PathRender : MonoBehaviour {
	private static Dictionary<string, Material> matcache;

	public LineRenderer line_render;
	private XPoint[] _beziers;
	private int count;
	private float start_width;

	private float end_width;
	private float scale;

	void Start() {
		line_render.SetWidth(start_width, end_width);
		line_render.SetVertexCount(count);
		for (int i = 0; i < count; ++i) {
			// t runs from 0 to (count-1)/count, e.g. 0.96 for 25 points, so the last vertex stops
			// short of the final control point.
			float t = i / (float)count;
			XPoint p = GetBezierPosition(_beziers, t);
			line_render.SetPosition(i, new Vector3((float)p.x * scale, (float)p.y * scale));
		}
	}

	void OnDestroy() {
		line_render = null;
		_beziers = null;
	}

	public static void Release() {
		if (matcache != null) {
			matcache.Clear();
		}
	}

	public static void RemoveBezierPath(GameObject go) {
		PathRender render = go.GetComponent<PathRender>();
		if (render != null) {
			UnityEngine.Object.Destroy(render);
		}
	}

	public static void BuildBezierPath(XPoint[] beziers, GameObject go, string image, string shader, float startwidth = 1,
			float endwidth = 1, int pointcount = 25) {
		bool cached = false;
		string key = image + shader;
		if (matcache == null) {
			matcache = new Dictionary<string, Material>();
		} else if (matcache.ContainsKey(key)) {
			cached = true;
		}

		// A new material is made and cached only after the load callback reports success; on
		// failure nothing is drawn.
		if (cached) {
			init(go, matcache[key], beziers, startwidth, endwidth, pointcount);
		} else {
			TextureLib.instance.Load(image, image, delegate(bool b) {
				if (b) {
					Material material = new Material(Shader.Find(shader));
					material.mainTexture = TextureLib.instance.GetTexture(image, string.Empty);
					init(go, material, beziers, startwidth, endwidth, pointcount);
					matcache.Add(key, material);
				}
			}, string.Empty);
		}
	}

	static void init(GameObject go, Material material, XPoint[] beziers, float startwidth, float endwidth, int pointcount) {
		PathRender render = go.GetComponent<PathRender>();
		// Only widths and positions change here; the existing material and the component's stored
		// fields stay as they were.
		if (render != null) {
			LineRenderer line_render = go.GetComponent<LineRenderer>();
			line_render.SetWidth(startwidth, endwidth);
			line_render.SetVertexCount(pointcount);
			for (int i = 0; i < pointcount; ++i) {
				float t = i / (float)pointcount;
				XPoint p = GetBezierPosition(beziers, t);
				line_render.SetPosition(i, new Vector3((float)p.x * .1f, (float)p.y * .1f));
			}
		} else {
			render = go.AddComponent<PathRender>();
			LineRenderer line_render = go.GetComponent<LineRenderer>();
			if (line_render == null) {
				line_render = go.AddComponent<LineRenderer>();
			}
			line_render.useWorldSpace = false;
			line_render.castShadows = false;
			line_render.receiveShadows = false;
			line_render.material = material;
			render.line_render = line_render;
			render._beziers = beziers;
			render.start_width = startwidth;
			render.end_width = endwidth;
			render.count = pointcount;
			render.scale = 0.1f;
		}
	}

	public static XPoint GetBezierPosition(XPoint[] beziers, float t) {
		float x = 0;
		float y = 0;
		int n = beziers.Length - 1;
		for (int i = 0; i < n + 1; i++) {
			// Bernstein weight C(n,i)(1-t)^(n-i)t^i: for three points at t=0.5 the weights are
			// 0.25, 0.5, 0.25.
			double a = arrangement(n, i) * Mathf.Pow(1f - t, n - i) * Mathf.Pow(t, i);
			x += (float)(a * beziers[i].x);
			y += (float)(a * beziers[i].y);
		}
		return new XPoint(x, y);
	}

	static int arrangement(int n, int r) {
		// Factorials are ints, which hold values only up to 12!, so the result holds for n up to
		// 12.
		return factorial(n) / (factorial(r) * factorial(n - r));
	}

	static int factorial(int n) {
		// Zero and negatives return 1, giving 0! = 1.
		if (n <= 0 || Mathf.Floor(n) != n) {
			return 1;
		}
		int m = 1;
		while (n != 0) {
			m *= n--;
		}
		return m;
	}
}
