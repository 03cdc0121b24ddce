using UnityEngine;
using System.IO;

/// <summary>
/// One loaded ".sin" sprite: tiles (corners on the texture), frames built from placed tiles with hit
/// and adornment rectangles, and actions (frame sequences). The layout is in README.md, "Sprite data
/// (.sin)". Set format and scale before loading: the frame meshes are built at load.
/// </summary>
public class XSpriteData
{
	/// <summary>
	/// Rectangles and UNITY_ENGINE draw each placed tile as a quad of its four corners; Triangles and
	/// TIANI as a triangle of corners 1 to 3, placed relative to corner 0.
	/// </summary>
	public enum DataFormat
	{
		Rectangles,
		Triangles,
		UNITY_ENGINE,
		TIANI
	}

	public DataFormat format;
	public float scale;
	/// <summary>
	/// Tile[index,0..7]: x,y of the corners top-left, top-right, bottom-left, bottom-right as
	/// fractions of the texture size, y counted from the top.
	/// </summary>
	public float[,] Tile;
	/// <summary>
	/// Per frame id, four ints per rectangle: left, top, right, bottom (y up). Never null.
	/// </summary>
	public int[][] hit;
	/// <summary>
	/// Per frame id, slot rectangles in the same layout as hit; null for a frame without any.
	/// </summary>
	public int[][] adomment;

	int[][] actions = new int[0][];
	int[] nextActions = new int[0];
	bool withColor;
	Vector3[][] vertices;
	Vector2[][] uvs;
	Color[][] colors;
	int[][] triangles;

	public void LoadSPX(string path)
	{
		TextAsset asset = Resources.Load(path, typeof(TextAsset)) as TextAsset;
		if (asset == null)
			throw new FileNotFoundException("sprite data not found in Resources: " + path);
		Read(asset.bytes, path);
	}

	public void LoadSPX(FileInfo file)
	{
		Read(File.ReadAllBytes(file.FullName), file.FullName);
	}

	public void LoadSPX(TextAsset asset)
	{
		Read(asset.bytes, asset.name);
	}

	public void LoadSPX(byte[] bytes)
	{
		Read(bytes, "(bytes)");
	}

	/// <summary>
	/// Reads the file through XLoader (the streaming assets); path includes ".sin".
	/// </summary>
	public void LoadSPXExternal(string path)
	{
		byte[] bytes = XLoader.instance.load(path);
		if (bytes == null)
			throw new FileNotFoundException("sprite data not found: " + path);
		Read(bytes, path);
	}

	/// <summary>
	/// A short or cut file throws InvalidDataException naming it and leaves this data as it was.
	/// </summary>
	void Read(byte[] bytes, string name)
	{
		try
		{
			XInStream s = new XInStream(bytes);
			float texw = s.readShort();
			float texh = s.readShort();
			bool color = (s.readByte() & 1) != 0;

			int tcount = s.readShort();
			float[,] tile = new float[tcount, 8];
			for (int i = 0; i < tcount; i++)
			{
				for (int k = 0; k < 8; k += 2)
				{
					tile[i, k] = s.readShort() / texw;
					tile[i, k + 1] = s.readShort() / texh;
				}
			}

			int fcount = s.readShort();
			int[][] fhit = new int[fcount][];
			int[][] fslot = new int[fcount][];
			Vector3[][] fverts = new Vector3[fcount][];
			Vector2[][] fuvs = new Vector2[fcount][];
			Color[][] fcols = new Color[fcount][];
			int[][] ftris = new int[fcount][];
			bool tri = format == DataFormat.Triangles || format == DataFormat.TIANI;
			int per = tri ? 3 : 4;
			for (int f = 0; f < fcount; f++)
			{
				int pcount = s.readShort();
				fverts[f] = new Vector3[pcount * per];
				fuvs[f] = new Vector2[pcount * per];
				fcols[f] = new Color[pcount * per];
				ftris[f] = new int[pcount * (tri ? 3 : 6)];
				for (int p = 0; p < pcount; p++)
				{
					int t = s.readShort();
					float x = s.readShort();
					float y = s.readShort();
					Color c = Color.white;
					if (color)
						c = new Color(s.readByte() / 255f, s.readByte() / 255f, s.readByte() / 255f, s.readByte() / 255f);
					// Quads go round top-left, top-right, bottom-right, bottom-left (corners 0,1,3,2).
					int[] corners = tri ? new int[] { 1, 2, 3 } : new int[] { 0, 1, 3, 2 };
					for (int k = 0; k < per; k++)
					{
						int ck = corners[k] * 2;
						int v = p * per + k;
						fverts[f][v] = new Vector3(x + (tile[t, ck] - tile[t, 0]) * texw, y - (tile[t, ck + 1] - tile[t, 1]) * texh, 0) * scale;
						fuvs[f][v] = new Vector2(tile[t, ck], 1 - tile[t, ck + 1]);
						fcols[f][v] = c;
					}
					int[] order = tri ? new int[] { 0, 1, 2 } : new int[] { 0, 1, 2, 0, 2, 3 };
					for (int k = 0; k < order.Length; k++)
						ftris[f][p * order.Length + k] = p * per + order[k];
				}
				fhit[f] = ReadRects(s);
				fslot[f] = ReadRects(s);
				if (fslot[f].Length == 0)
					fslot[f] = null;
			}

			int acount = s.readShort();
			int[][] acts = new int[acount][];
			int[] next = new int[acount];
			for (int a = 0; a < acount; a++)
			{
				acts[a] = new int[s.readShort()];
				for (int i = 0; i < acts[a].Length; i++)
					acts[a][i] = s.readShort();
				next[a] = s.readShort();
			}

			Tile = tile;
			hit = fhit;
			adomment = fslot;
			withColor = color;
			vertices = fverts;
			uvs = fuvs;
			colors = fcols;
			triangles = ftris;
			actions = acts;
			nextActions = next;
		}
		catch (EndOfStreamException e)
		{
			throw new InvalidDataException("sprite data " + name + " is cut short: " + e.Message, e);
		}
	}

	static int[] ReadRects(XInStream s)
	{
		int[] r = new int[s.readByte() * 4];
		for (int i = 0; i < r.Length; i++)
			r[i] = s.readShort();
		return r;
	}

	public void RenderSPX(Mesh mesh, int frame)
	{
		RenderSPX(mesh, frame, Color.white);
	}

	/// <summary>
	/// Puts the frame into the mesh, its colours multiplied by color.
	/// </summary>
	public void RenderSPX(Mesh mesh, int frame, Color color)
	{
		Color[] cols = new Color[colors[frame].Length];
		for (int i = 0; i < cols.Length; i++)
			cols[i] = colors[frame][i] * color;
		mesh.Clear();
		mesh.vertices = vertices[frame];
		mesh.uv = uvs[frame];
		mesh.colors = cols;
		mesh.triangles = triangles[frame];
	}

	/// <summary>
	/// actions[action][sequence] is a frame id.
	/// </summary>
	public int[][] getActions()
	{
		return actions;
	}

	/// <summary>
	/// The action to play when this one ends, or -1.
	/// </summary>
	public int NextActionID(int action)
	{
		return nextActions[action];
	}

	/// <summary>
	/// The frame's bounds: dir 0 left, 1 top, 2 right, 3 bottom (y up); 0 for an empty frame.
	/// </summary>
	public float getFrameEdge(int frame, int dir)
	{
		Vector3[] v = vertices[frame];
		if (v.Length == 0)
			return 0;
		float e = dir == 0 || dir == 2 ? v[0].x : v[0].y;
		for (int i = 1; i < v.Length; i++)
		{
			switch (dir)
			{
			case 0: e = Mathf.Min(e, v[i].x); break;
			case 1: e = Mathf.Max(e, v[i].y); break;
			case 2: e = Mathf.Max(e, v[i].x); break;
			default: e = Mathf.Min(e, v[i].y); break;
			}
		}
		return e;
	}

	/// <summary>
	/// The frame's top-left bound, as XSprite.GetSpriteFrameFristPoint gives it.
	/// </summary>
	public XPoint getFrameFristPoint(int frame)
	{
		return new XPoint(getFrameEdge(frame, 0), getFrameEdge(frame, 1));
	}

	public Vector3[] GetFrameVertices(int action, int sequence)
	{
		return vertices[actions[action][sequence]];
	}

	public Vector2[] GetFrameUVs(int frame)
	{
		return uvs[frame];
	}

	/// <summary>
	/// One colour per vertex; white throughout when the file has no colours.
	/// </summary>
	public Color[] GetFrameColors(int frame)
	{
		return colors[frame];
	}

	public bool IsWithColor()
	{
		return withColor;
	}
}
