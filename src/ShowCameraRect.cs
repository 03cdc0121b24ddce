/*
 * Draws a wire box in the editor the size of the orthographic camera's view, scaled by the
 * transform. Start removes the component as play begins.
 */
using UnityEngine;

public class ShowCameraRect : MonoBehaviour
{
    private Camera camera;
    public Camera Camera
    {
        get
        {
            if (camera == null)
                camera = GetComponent<Camera>();
            return camera;
        }
    }

    void OnDrawGizmos()
    {
        // The height is twice orthographicSize and the width is that times aspect. For example,
        // size 3.2 with aspect 1.775 gives a box 11.36 wide and 6.4 high.
        Gizmos.DrawWireCube(transform.position, new Vector3(transform.lossyScale.x * Camera.orthographicSize * 2.0f * Camera.aspect, transform.lossyScale.y * Camera.orthographicSize * 2.0f, 0.0f));
    }
    void Start()
    {
        Destroy(this);
    }
}
