// Stand-in for NGUI's UILabel as this project patched it: the text and its font settings are held,
// and labelValue is the float that the project's number tweens animate by name (HotTweenManager
// writes the text from it in its update callback).
using UnityEngine;

public class UILabel : UIWidget
{
	public enum Effect { None, Shadow, Outline }
	public enum Overflow { ShrinkContent, ClampContent, ResizeFreely, ResizeHeight }
	public enum Crispness { Never, OnDesktop, Always }

	[SerializeField] string mText = "";

	public int fontSize = 16;
	public Effect effectStyle = Effect.None;
	public Color effectColor = Color.black;
	public UIFont bitmapFont;
	public Font trueTypeFont;
	public Crispness keepCrispWhenShrunk = Crispness.OnDesktop;
	public int maxLineCount = 0;
	public Overflow overflowMethod = Overflow.ShrinkContent;
	public float labelValue { get; set; }

	public string text
	{
		get { return mText; }
		set { if (mText != value) { mText = value; MarkAsChanged(); } }
	}
}

public class UIFont : MonoBehaviour
{
	public int defaultSize = 16;
}
