// Stand-ins for NGUI's sprite widgets: UIBasicSprite (fill amount and flags), UISprite (an atlas sprite
// by name), UI2DSprite (a Unity sprite) and UITexture (a texture with its UV rectangle), plus
// UISpriteData. They hold their values; nothing is drawn.
using UnityEngine;

public abstract class UIBasicSprite : UIWidget
{
	float mFillAmount = 1f;
	bool mInvert = false;

	public float fillAmount
	{
		get { return mFillAmount; }
		set { float v = Mathf.Clamp01(value); if (mFillAmount != v) { mFillAmount = v; MarkAsChanged(); } }
	}

	public bool invert
	{
		get { return mInvert; }
		set { if (mInvert != value) { mInvert = value; MarkAsChanged(); } }
	}

	public virtual bool premultipliedAlpha { get { return false; } }
}

public class UISprite : UIBasicSprite
{
	[SerializeField] string mSpriteName;

	public string spriteName
	{
		get { return mSpriteName; }
		set { if (mSpriteName != value) { mSpriteName = value; MarkAsChanged(); } }
	}

	// No atlas exists outside Unity: the sprite's data is the widget's own name and size.
	public UISpriteData GetAtlasSprite ()
	{
		if (string.IsNullOrEmpty(mSpriteName)) return null;
		UISpriteData sd = new UISpriteData();
		sd.name = mSpriteName;
		sd.width = mWidth;
		sd.height = mHeight;
		return sd;
	}
}

public class UI2DSprite : UIBasicSprite
{
	public Sprite nextSprite;
	[SerializeField] Sprite mSprite;

	public Sprite sprite2D
	{
		get { return mSprite; }
		set { if (mSprite != value) { mSprite = value; RemoveFromPanel(); MarkAsChanged(); } }
	}
}

public class UITexture : UIBasicSprite
{
	[SerializeField] Texture mTexture;
	[SerializeField] Rect mRect = new Rect(0f, 0f, 1f, 1f);

	public override Texture mainTexture
	{
		get { return mTexture; }
		set { if (mTexture != value) { mTexture = value; RemoveFromPanel(); MarkAsChanged(); } }
	}

	public Rect uvRect
	{
		get { return mRect; }
		set { if (mRect != value) { mRect = value; MarkAsChanged(); } }
	}

	public override void MakePixelPerfect ()
	{
		Texture tex = mainTexture;
		if (tex != null)
		{
			width = tex.width;
			height = tex.height;
		}
	}
}

public class UISpriteData
{
	public string name;
	public int width;
	public int height;
}
