// Stand-in for NGUI's NGUITools (the helpers that src calls) and BetterList<T> (NGUI's growable list
// of geometry that widgets fill).
using UnityEngine;

public static class NGUITools
{
	public static float soundVolume = 1f;

	// No sound is played outside Unity, so no AudioSource is made.
	public static AudioSource PlaySound (AudioClip clip, float volume, float pitch)
	{
		return null;
	}

	public static Color ApplyPMA (Color c)
	{
		if (c.a != 1f)
		{
			c.r *= c.a;
			c.g *= c.a;
			c.b *= c.a;
		}
		return c;
	}

	public static GameObject GetRoot (GameObject go)
	{
		Transform t = go.transform;
		while (t.parent != null) t = t.parent;
		return t.gameObject;
	}
}

public class BetterList<T>
{
	public T[] buffer;
	public int size = 0;

	public T this[int i]
	{
		get { return buffer[i]; }
		set { buffer[i] = value; }
	}

	public void Add (T item)
	{
		if (buffer == null || size == buffer.Length)
		{
			T[] grown = new T[buffer == null ? 32 : buffer.Length * 2];
			if (buffer != null) System.Array.Copy(buffer, grown, size);
			buffer = grown;
		}
		buffer[size++] = item;
	}

	public void Clear ()
	{
		size = 0;
	}
}
