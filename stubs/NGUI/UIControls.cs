// Stand-ins for NGUI's controls: UIProgressBar and UISlider (a value from 0 to 1), UIButton, UIInput,
// UIGrid, UIScrollView and UIDragScrollView. They hold their values; layout and input are Unity's.
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
	[SerializeField] float mValue = 1f;

	public float value
	{
		get { return mValue; }
		set { mValue = Mathf.Clamp01(value); }
	}
}

public class UISlider : UIProgressBar
{
}

public class UIButton : MonoBehaviour
{
	public string normalSprite;
}

public class UIInput : MonoBehaviour
{
	public UILabel label;
	public int characterLimit = 0;
	public bool isSelected;
	[SerializeField] string mValue = "";

	public string value
	{
		get { return mValue; }
		set
		{
			mValue = value ?? "";
			if (label != null) label.text = mValue;
		}
	}
}

public class UIGrid : MonoBehaviour
{
	public enum Arrangement { Horizontal, Vertical }

	public Arrangement arrangement = Arrangement.Horizontal;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool repositionNow = false;
}

public class UIScrollView : MonoBehaviour
{
	public void ResetPosition () {}
}

public class UIDragScrollView : MonoBehaviour
{
	public UIScrollView scrollView;
}
