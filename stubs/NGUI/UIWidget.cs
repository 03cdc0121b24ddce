// Stand-in for NGUI's UIWidget: holds size, colour, alpha and depth, with the virtual and protected
// members that the project's own widgets (XNSprite, XNCustomSprite, UILeadBackground) override and use.
// Nothing is drawn: the geometry callbacks are there to be overridden.
using UnityEngine;

public class UIWidget : UIRect
{
	[HideInInspector] public UIDrawCall drawCall;

	protected Color mColor = Color.white;
	protected int mWidth = 100;
	protected int mHeight = 100;
	protected int mDepth = 0;
	protected bool mChanged = true;

	Material mMat;
	Texture mTex;
	Shader mShader;
	Vector4 mBorder;

	public int width
	{
		get { return mWidth; }
		set { if (mWidth != value) { mWidth = value; MarkAsChanged(); } }
	}

	public int height
	{
		get { return mHeight; }
		set { if (mHeight != value) { mHeight = value; MarkAsChanged(); } }
	}

	public Color color
	{
		get { return mColor; }
		set { if (mColor != value) { mColor = value; MarkAsChanged(); } }
	}

	public float alpha
	{
		get { return mColor.a; }
		set { if (mColor.a != value) { mColor.a = value; MarkAsChanged(); } }
	}

	// No panel alpha is applied outside the real renderer, so the final alpha is the widget's own.
	public float finalAlpha { get { return mColor.a; } }

	public int depth
	{
		get { return mDepth; }
		set { if (mDepth != value) { mDepth = value; MarkAsChanged(); } }
	}

	// Widgets here keep NGUI's default centre pivot.
	public Vector2 pivotOffset { get { return new Vector2(0.5f, 0.5f); } }

	public virtual Vector4 border { get { return mBorder; } set { mBorder = value; } }

	public virtual Vector4 drawingDimensions
	{
		get
		{
			Vector2 offset = pivotOffset;
			float x0 = -offset.x * mWidth;
			float y0 = -offset.y * mHeight;
			return new Vector4(x0, y0, x0 + mWidth, y0 + mHeight);
		}
	}

	public virtual Material material { get { return mMat; } set { mMat = value; } }

	public virtual Texture mainTexture { get { return mTex; } set { mTex = value; } }

	public virtual Shader shader { get { return mShader; } set { mShader = value; } }

	public virtual void MarkAsChanged ()
	{
		mChanged = true;
	}

	public virtual void RemoveFromPanel ()
	{
		drawCall = null;
	}

	public virtual void MakePixelPerfect () {}

	public virtual void OnFill (BetterList<Vector3> verts, BetterList<Vector2> uvs, BetterList<Color32> cols) {}
}
