/*
 * An axis-aligned rectangle given by its four edge values, with inclusive point tests in instance
 * and static forms and a corner list.
 */
using UnityEngine;

public class XRectangle{
	public float left;
	public float top;
	public float right;
	public float bottom;
	
	public XRectangle()
	{
	}

	public XRectangle(float left, float top, float right, float bottom)
	{
		this.left       = left;
		this.top        = top;
		this.right      = right;
		this.bottom     = bottom;
	}

	public bool contains(float x, float y)
	{
		// Edges count as inside. The test assumes left <= right and top <= bottom; otherwise no
		// point matches.
		if (x < left || x > right || y < top || y > bottom){
			return false;
		}
		return true;
	}

	public static bool Contains(float x, float y, XRectangle rect)
	{
		if (x < rect.left || x > rect.right || y < rect.top || y > rect.bottom) {
			return false;
		}
		
		return true;
	}

    /// <summary>
    /// Takes the edges in left, right, top, bottom order, unlike the constructor.
    /// </summary>
    public static bool Contains(float x, float y, float left, float right, float top, float bottom)
    {
        if (x < left || x > right || y < top || y > bottom)
        {
            return false;
        }

        return true;
    }
	
	//一次性取出四个点
	public XPoint[] GetPoints ()
	{
		XPoint[] pts = new XPoint[4];
		pts [0] = new XPoint (left, top);
		pts [1] = new XPoint (right, top);
		pts [2] = new XPoint (right, bottom);
		pts [3] = new XPoint (left, bottom);
		return pts;
	}

}
