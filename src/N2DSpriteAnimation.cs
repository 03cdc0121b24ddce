/*
 * Plays sprite frame animations on a SpriteRenderer by repeatedly invoking PlayNextFrame. In
 * single mode, Play loops the frames array at fps. In multiple mode, Play starts animations[0],
 * and ChangAnimation switches clips by index or by the names cached in Awake. Enabling the
 * component starts playback, and disabling it stops playback and resets the frame index.
 */
using UnityEngine;


[System.Serializable]
public class N2DAnimation
{
    public string name;
    public Sprite[] frames;
    public int fps;
    public bool loop;
}


[RequireComponent(typeof(SpriteRenderer))]
public class N2DSpriteAnimaion : MonoBehaviour
{
    private SpriteRenderer spriteRenderer;

    // 不使用时可以让新的动画打断旧的动画
    public bool multipleAnimaion;

    // 单动画
    public Sprite[] frames;
    public int fps;

    // 多动画
    public N2DAnimation[] animations;

    /// <summary>
    /// Seconds per frame, computed as 1/fps; fps 10 gives 0.1.
    /// </summary>
    private float frameTime;

    private int nowFrame;
    private int frameCount;
    private bool currentAnimationLoop;
    private int currentAnimaionID;

    private Sprite[] currentAnimationFrames;

    private string[] names;

    void Awake()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();

        names = new string[animations.Length];
        for (int i = 0; i < names.Length; ++i)
        {
            names[i] = animations[i].name;
        }
    }

    void OnEnable()
    {
        Play();
    }

    void OnDisable()
    {
        Stop();
    }

    public void Play()
    {
        if (!multipleAnimaion)
        {
            frameCount = frames.Length;
            if (frameCount > 0)
            {
                // In this mode the first sprite change comes one frameTime after Play. Nothing
                // starts when frames is empty.
                frameTime = 1f / fps;
                currentAnimationFrames = frames;
                currentAnimationLoop = true;

                InvokeRepeating("PlayNextFrame", frameTime, frameTime);
            }
        }
        else
        {
            ChangAnimation(0);
        }
    }

    public void Stop()
    {
        // Resetting the index here makes the next Play or clip start from the beginning.
        nowFrame = 0;
        CancelInvoke("PlayNextFrame");
    }

    private void PlayNextFrame()
    {
        // Wraps around: with 4 frames, index 3 advances to 0.
        nowFrame = (nowFrame + 1) % frameCount;
        spriteRenderer.sprite = currentAnimationFrames[nowFrame];
        // A non-looping clip stops once its last frame is shown; with 4 frames, that is after
        // index 3.
        if (!currentAnimationLoop && frameCount == nowFrame + 1)
        {
            CancelInvoke("PlayNextFrame");
        }
    }

    public void ChangAnimation(int id)
    {
        currentAnimaionID = id;
        currentAnimationFrames = animations[id].frames;
        frameCount = currentAnimationFrames.Length;

        // An empty clip stops the previous timer and shows nothing new.
        if (frameCount == 0)
        {
            CancelInvoke("PlayNextFrame");
            return;
        }

        frameTime = 1f / animations[id].fps;

        currentAnimationLoop = animations[id].loop;

        nowFrame = 0;
        // CancelInvoke without a name clears every pending invoke on this component, including the
        // previous clip's timer.
        CancelInvoke();
        // Shows a frame at once instead of waiting one frameTime.
        PlayNextFrame();

        InvokeRepeating("PlayNextFrame", frameTime, frameTime);
    }
    public void ChangAnimation(string name)
    {
        // Takes the first matching name. An unknown name leaves the current clip playing.
        int index = -1;

        for (int i = 0; i < names.Length; ++i)
        {
            if (names[i] == name)
            {
                index = i;
                break;
            }
        }

        if (index != -1)
        {
            ChangAnimation(index);
        }
    }

    public string CurrentAnimationName()
    {
        return names[currentAnimaionID];
    }

    public Sprite SpriteGetCurrectSprite()
    {
        return currentAnimationFrames[nowFrame];
    }
}
