/*
 * Measures the average frame rate over a fixed window of real time and then picks a fullscreen
 * resolution tier from it. Nothing is measured until StartCheckFps sets the start flag and stamps
 * the window start. Update then counts frames until FpsCheckTime real seconds have passed, divides
 * the count by the elapsed time and hands off to AdjustResolution. AdjustResolution clears the
 * flag and deactivates this GameObject, so each StartCheckFps call yields a single measurement and
 * a single resolution change.
 */
using UnityEngine;

public class AndroidOptimization : MonoBehaviour
{
    /// <summary>
    /// 浮点数组FPS的刷新间格的检测时间，单位秒
    /// </summary>
    public float FpsCheckTime = 8.0f;
    /// <summary>
    /// Level01的FPS值
    /// </summary>
    public float Level01Fps = 60;
    /// <summary>
    /// Level01的分辨率
    /// </summary>
    public Vector2 Level01Resolution = new Vector2(1024f, 720f);
    /// <summary>
    /// Level02的FPS值
    /// </summary>
    public float Level02Fps = 45;
    /// <summary>
    /// Level02的分辨率
    /// </summary>
    public Vector2 Level02Resolution = new Vector2(960f, 640f);
    /// <summary>
    /// Level03的FPS值
    /// </summary>
    public float Level03Fps = 25;
    /// <summary>
    /// Level03的分辨率
    /// </summary>
    public Vector2 Level03Resolution = new Vector2(720f, 480f);
    /// <summary>
    /// 最小宽度的分辨率，限制宽度不能低于某个像素数
    /// </summary>
    public int MinWidth = 360;
    /// <summary>
    /// 帧刷新时间的的刷新间格，单位秒
    /// </summary>
    private float mUpdateInterval = 0.5f;
    /// <summary>
    /// 标准的FPS值，小于等于此值FPS会向下降低一个level
    /// </summary>
    public int StandardFPS = 45;
    /// <summary>
    /// 检测是否开始检测FPS
    /// </summary>
    private bool mCheckedStart = false;
    /// <summary>
    /// 当前的Fps值
    /// </summary>
    protected int mCurrentFPS = 0;
    /// <summary>
    /// 获取当前Fps值
    /// </summary>
    public float Fps { get { return mFps; } }
    /// <summary>
    /// Fps
    /// </summary>
    private float mFps = 0.0f;
    /// <summary>
    /// Fps计数的帧数
    /// </summary>
    private int mIdxFrames = 0;
    /// <summary>
    /// 左后一次获取Fps的时间
    /// </summary>
    private float mLastInterval = 0.0f;
    /// <summary>
    /// 脚本启动经过的时间
    /// </summary>
    protected float mTimeSinceScriptStart = 0.0f;
    /// <summary>
    /// 调整分辨率
    /// </summary>
    public void AdjustResolution()
    {
        Debug.Log("Final FPS: " + mFps);
        // Tiers are tested from slowest upward, so each branch only has to check its own band;
        // with the defaults (25/45/60), an mFps of 30 fails the first test and lands in the
        // Level02 branch.
        if (mFps <= Level03Fps)
        {
            Screen.SetResolution((int)Level03Resolution.y, (int)Level03Resolution.x, true);
            Debug.Log("Android Use Resolution: " + Level03Resolution);
        }
        else if (mFps <= Level02Fps && mFps > Level03Fps)
        {
            Screen.SetResolution((int)Level02Resolution.y, (int)Level02Resolution.x, true);
            
            Debug.Log("Android Use Resolution: " + Level02Resolution);
        }
        else if (mFps <= Level01Fps && mFps > Level02Fps)
        {
            Screen.SetResolution((int)Level01Resolution.y, (int)Level01Resolution.x, true);
            Debug.Log("Android Use Resolution: " + Level01Resolution);
        }
        else
        {
            // Rates above Level01Fps keep the current screen width and height and only force
            // fullscreen.
            Screen.SetResolution(Screen.width, Screen.height, true);
            Debug.Log("Android Use Default Resolution.");
        }
        // Clearing the flag and deactivating the object both stop Update, so no further
        // measurement happens until the object is re-enabled and StartCheckFps is called again.
        mCheckedStart = false;
        gameObject.SetActive(false);
    }

    void Start()
    {
        mIdxFrames = 0;
    }

    /// <summary>
    /// Uses realtimeSinceStartup, which ignores Time.timeScale, so a slowed or paused game still
    /// yields a wall-clock frame rate.
    /// </summary>
    public void StartCheckFps()
    {
        mCheckedStart = true;
        mLastInterval = Time.realtimeSinceStartup;
    }

    void Update()
    {
        if (mCheckedStart)
        {
            //累计FPS所依赖的帧数
            mIdxFrames++;
            //如果当前游戏时间超过了检测FPS的间隔时间则进行FPS检测
            if (Time.realtimeSinceStartup > mLastInterval + FpsCheckTime)
            {
                //计算FPS值
                mFps = mIdxFrames / (Time.realtimeSinceStartup - mLastInterval);
                // The window is reset before AdjustResolution runs, so a later StartCheckFps
                // starts from a fresh count.
                mIdxFrames = 0;
                mLastInterval = Time.realtimeSinceStartup;
                AdjustResolution();
            }
        }
    }
}
