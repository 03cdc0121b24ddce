/*
 * A mutable 2D point with float x and y, default origin.
 */
using UnityEngine;

public class XPoint
{
	public float x;
	public float y;
	
	public XPoint ()
	{
		this.x = 0;
		this.y = 0;
	}
	
	public XPoint(float x,float y)
	{
		this.x = x;
		this.y = y;
	}
}
