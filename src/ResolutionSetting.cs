/*
 * Records the screen's resolution in the singleton's fields once, when the static Single instance
 * is first created.
 */
using UnityEngine;
using LitJson;

public class ResolutionSetting
{
    public int rawWidth;
    public int rawHeight;

    private ResolutionSetting()
    {
        rawWidth = Screen.currentResolution.width;
        rawHeight = Screen.currentResolution.height;
    }
    public static readonly ResolutionSetting Single = new ResolutionSetting();
}
