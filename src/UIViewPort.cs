using UnityEngine;

/// <summary>
/// Attached to a camera, this script will resize the camera's viewport to match the screen
/// at the specified location in the game. Use it with an Orthographic camera.
/// </summary>

[RequireComponent(typeof(Camera))]
[ExecuteInEditMode]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;
	public Transform topLeft;
	public Transform bottomRight;
	public float fullSize = 1f;

	Camera mCam;

    void Start ()
    {
        mCam = GetComponent<Camera>();
        if (sourceCamera == null) sourceCamera = Camera.main;
    }

	void LateUpdate ()
	{
        if (topLeft != null && bottomRight != null)
        {
            Vector3 a = sourceCamera.WorldToScreenPoint(topLeft.position);
            Vector3 b = sourceCamera.WorldToScreenPoint(bottomRight.position);

            // Unity screen y grows upward, so bottomRight gives the bottom edge. Example: on
            // 1000x500, a=(100,400) and b=(600,150) give rect (0.1, 0.3, 0.5, 0.5).
            Rect rect = new Rect(a.x / Screen.width, b.y / Screen.height,
                (b.x - a.x) / Screen.width, (a.y - b.y) / Screen.height);

            // Scales the view with the region height, so a half-height region with fullSize 1
            // gives size 0.5.
            float size = fullSize * rect.height;

            // Assigns only on change, since this runs every frame.
            if (rect != mCam.rect) mCam.rect = rect;
            if (mCam.orthographicSize != size) mCam.orthographicSize = size;
        }
	}
}
