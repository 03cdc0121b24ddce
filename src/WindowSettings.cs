/*
 * Scales this object so the configured design width fits the screen, keeping height as the
 * reference. It also places plans and windows at fixed anchor positions in that design space.
 */
using UnityEngine;

public class WindowSettings : MonoBehaviour
{
    public UIRoot ui_root;
    private Config _cfg;
    private static WindowSettings _instance;
    private float _real_scale;

    public static WindowSettings GetInstance()
    {
        return _instance;
    }

    void Awake()
    {
        _cfg = Config.Instance;
        _instance = this;

        float height = Screen.height;
        float width = Screen.width;
        // Example: design 1280x720 on a 1440x1080 screen: scale 1.5, design_width 1920, so
        // _real_scale = 0.75; on 1920x1080 it is 1.0.
        float scale = height / (float)_cfg.screen_height;
        float design_width = (float)_cfg.screen_width * scale;
        _real_scale = width / design_width;

        transform.localScale = Vector3.one * _real_scale;
    }

    public void setPlanPosition(Transform tf, Config.ViewAlign align)
    {
        // Only BOTTOM_LEFT and LEFT are handled; other alignments leave the position unchanged.
        switch (align)
        {
        case Config.ViewAlign.BOTTOM_LEFT:
            // Only the y offset is divided by _real_scale, so it still reaches the bottom edge
            // after this object is scaled.
            tf.localPosition = new Vector3(-_cfg.screen_width * 0.5f, -_cfg.screen_height * 0.5f / _real_scale, 1);
            break;
        case Config.ViewAlign.LEFT:
            tf.localPosition = new Vector3(-_cfg.screen_width * 0.5f, (float)_cfg.screen_height * 0.5f, 1);
            break;
        }
    }

    public void setWindowPosition(Transform tf, Config.ViewAlign align)
    {
        switch (align)
        {
        case Config.ViewAlign.BOTTOM_LEFT:
            tf.localPosition = new Vector3(-_cfg.screen_width * 0.5f, -_cfg.screen_height * 0.5f / _real_scale, 1);
            break;
        case Config.ViewAlign.LEFT:
            // For windows, LEFT means the center of the design space rather than its left edge.
            tf.localPosition = new Vector3(0, 0, 1);
            break;
        }
    }
}
