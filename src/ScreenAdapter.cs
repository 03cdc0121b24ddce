/*
 * On Awake, scales its own transform uniformly so a layout designed at screen_width by
 * screen_height, fitted first to the device height, fills the device width.
 */
using UnityEngine;

public class ScreenAdapter : MonoBehaviour
{
    public int screen_height; //动态设定分辨率高度，Find获得此脚本，自适应宽度
	public int screen_width;
    private float _real_scale;

    // Use this for initialization
    void Awake ()
    { 
        float real_height = (float)Screen.height;
        float real_width = (float)Screen.width;
        float scale = real_height / screen_height;
        float pannel_width = screen_width * scale;
        // For a 1136x640 design on a 1920x1080 screen, scale is 1.6875 and the panel width is
        // 1917, so the uniform scale is about 1.0016.
        _real_scale = real_width / pannel_width;
        Transform self = transform;
        self.localScale = Vector3.one * _real_scale;
    }
}
