// Stand-in for NGUI's UIPanel: holds its depth and its clipping rectangle and offset.
using UnityEngine;

public class UIPanel : UIRect
{
	public int depth;
	public Vector4 clipRange;
	public Vector2 clipOffset;
}

// Stand-in for NGUI's UIDrawCall: nothing is drawn, so a widget's draw call is only a reference.
public class UIDrawCall : MonoBehaviour
{
}

// Stand-in for NGUI's UIRoot: marks the top of a UI hierarchy.
public class UIRoot : MonoBehaviour
{
}

// Stand-in for NGUI's UICamera: the camera that handles UI events.
public class UICamera : MonoBehaviour
{
	public static Camera currentCamera;
}
