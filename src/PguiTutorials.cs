/*
 * Drives the tutorial overlay: a highlight sprite under bgMask that is moved and sized to a
 * rectangle, an animated example sprite, a touch arrow, a text label and a dialog box, each shown
 * by its own method and all hidden together by CloseTips. Every tween uses
 * TimeScaleIndependentUpdate and the sprites play in real time, so the overlay animates while
 * Time.timeScale is 0. ShowStep scripts numbered steps that switch jump and slide keys off through
 * GameInput, pop in an example clip, then hand a key re-enable callback to ShowButtonDelay, which
 * records it in fields.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class PguiTutorials : MonoBehaviour
{
    int currentID = 0;
    private Transform labelBgTransform;
    private Transform labelTitleTransform;
    private Transform labelTextTransform;
    private Transform cursorTransform;
    public UILeadBackground bgMask;
    public XNSprite contentXsprite;
    public GameObject touchTip;
    public XNSprite touchTipXsprite;

    public UILabel label;

    public UISprite suggestion;
    public UISprite suggestionText;
    public Rect suggestionRect;

    public UISprite dialogBox;
    public UISprite dialogBoxIcon;

    private Transform touchTipTransform;
    private BoxCollider cacheCollider;

    private bool lastStepCircleCursor;

    private float berthTopShift;

    private float deltaTime;
    private float lastFrameTime;

    #region 自动引导
    /// <summary>
    /// Parameterless callback run when a delayed action completes.
    /// </summary>
    private delegate void CompleteHandle();

    /// <summary>
    /// Pending button delay recorded by ShowButtonDelay: its flag, seconds, button and callback.
    /// </summary>
    private bool buttonDelayStaring;
    private float buttonDelayTime;
    private ControlButton willDelayButton;
    private CompleteHandle showButtonDelayComplete;

    /// <summary>
    /// Pending generic delay recorded by CallDelay: its flag, seconds and callback.
    /// </summary>
    private bool callDelayStaring;
    private float callDelayTime;
    private CompleteHandle callDelayComplete;
    #endregion

    private void Awake()
    {
        // The cursor is the mask's own sprite transform, so placing the cursor moves the
        // highlight.
        cursorTransform = bgMask.uiSprite.transform;
        touchTipTransform = touchTip.transform;
        // The as-cast yields null when the attached collider is not a BoxCollider.
        cacheCollider = collider as BoxCollider;
    }

    private void Start()
    {
        // Scaled screen height minus 640, e.g. gameHeight 720 with gameScale 1 gives 80.
        berthTopShift = MGameMain.GetInstance().gameHeight * MGameMain.GetInstance().gameScale - 640f;
        lastFrameTime = Time.realtimeSinceStartup;

        // Real-time playback keeps the example clip running while the game is frozen; 60 is its
        // frame speed.
        contentXsprite.useRealTime = true;
        contentXsprite.frameSpeed = 60f;

        touchTipXsprite.useRealTime = true;
    }

    /// <summary>
    /// Each case sets up one step; only 1, 2, 3, 4, 5 and 8 have cases, and any other id does
    /// nothing. Steps 2 to 5 and 8 re-enable a key only after their clip has popped in and
    /// ShowButtonDelay has taken the callback, e.g. step 3 turns Jump off and later Slide on, while
    /// step 4 turns Slide off and later Jump on.
    /// </summary>
    private void ShowStep(int stepID)
    {
        switch (stepID)
        {
            case 1:
                // Step 1 blocks both keys and highlights suggestionRect with the same sequence
                // ShowBestGrip runs.
                GameInput.GetInstance().SetKeyActived((int)ControlButton.Jump, false);
                GameInput.GetInstance().SetKeyActived((int)ControlButton.Slide, false);

                bgMask.enabled = true;
                bgMask.uiSprite.enabled = true;

                // The rect's x and y become the local position and its width and height the sprite
                // size, truncated to int.
                cursorTransform.localPosition = new Vector2(suggestionRect.x, suggestionRect.y);
                bgMask.uiSprite.width = (int)suggestionRect.width;
                bgMask.uiSprite.height = (int)suggestionRect.height;
                // From tweens grow the sprite from 0 to the size just set, overshooting with an
                // elastic ease.
                HOTween.From(bgMask.uiSprite, 1.2f, new TweenParms().Prop("width", 0).UpdateType(UpdateType.TimeScaleIndependentUpdate).Ease(EaseType.EaseOutElastic));
                HOTween.From(bgMask.uiSprite, 1.2f, new TweenParms().Prop("height", 0).UpdateType(UpdateType.TimeScaleIndependentUpdate).Ease(EaseType.EaseOutElastic));

                suggestion.enabled = true;
                HOTween.From(suggestion, 0.5f, new TweenParms().Prop("alpha", 0).UpdateType(UpdateType.TimeScaleIndependentUpdate));

                suggestionText.enabled = true;
                // The text starts transparent and, after the 0.5 s panel fade, fades in while
                // shrinking from 3x to normal scale.
                suggestionText.alpha = 0;
                HOTween.To(suggestionText, 0.3f, new TweenParms().Prop("alpha", 1).UpdateType(UpdateType.TimeScaleIndependentUpdate).Delay(0.5f));
                HOTween.From(suggestionText.cachedTransform, 0.3f, new TweenParms().Prop("localScale", Vector3.one * 3f).UpdateType(UpdateType.TimeScaleIndependentUpdate).Delay(0.5f).Ease(EaseType.EaseInBack));

                break;

            case 2:
                // Step 2 parks the highlight at (-100, 0) with zero size, so only the example clip
                // is shown.
                cursorTransform.localPosition = new Vector2(-100f, 0);
                bgMask.uiSprite.width = 0;
                bgMask.uiSprite.height = 0;
                bgMask.enabled = true;

                // Action picks the clip; steps 2, 3, 4, 5 and 8 use 0, 4, 2, 3 and 1.
                contentXsprite.Action = 0;
                contentXsprite.enabled = true;
                // The clip pops in from zero scale and starts playing only when that finishes,
                // after which the Jump re-enable is queued with a 0.5 s delay.
                HOTween.From(contentXsprite.cachedTransform, 0.5f, new TweenParms().Prop("localScale", Vector3.zero).UpdateType(UpdateType.TimeScaleIndependentUpdate).Ease(EaseType.EaseOutBack).OnComplete(() =>
                {
                    contentXsprite.Play();
                    ShowButtonDelay(ControlButton.Jump, 0.5f, () =>
                    {
                        GameInput.GetInstance().SetKeyActived((int)ControlButton.Jump, true);
                    });
                }));
                break;

            case 3:
                GameInput.GetInstance().SetKeyActived((int)ControlButton.Jump, false);

                bgMask.enabled = true;

                contentXsprite.Action = 4;
                contentXsprite.enabled = true;
                HOTween.From(contentXsprite.cachedTransform, 0.5f, new TweenParms().Prop("localScale", Vector3.zero).UpdateType(UpdateType.TimeScaleIndependentUpdate).Ease(EaseType.EaseOutBack).OnComplete(() =>
                {
                    contentXsprite.Play();

                    ShowButtonDelay(ControlButton.Slide, 0.5f, () =>
                    {
                        GameInput.GetInstance().SetKeyActived((int)ControlButton.Slide, true);
                    });
                }));
                break;

            case 4:
                GameInput.GetInstance().SetKeyActived((int)ControlButton.Slide, false);

                bgMask.enabled = true;

                contentXsprite.Action = 2;
                contentXsprite.enabled = true;
                HOTween.From(contentXsprite.cachedTransform, 0.5f, new TweenParms().Prop("localScale", Vector3.zero).UpdateType(UpdateType.TimeScaleIndependentUpdate).Ease(EaseType.EaseOutBack).OnComplete(() =>
                {
                    contentXsprite.Play();

                    ShowButtonDelay(ControlButton.Jump, 0.5f, () =>
                    {
                        GameInput.GetInstance().SetKeyActived((int)ControlButton.Jump, true);
                    });
                }));
                break;

            case 5:
                GameInput.GetInstance().SetKeyActived((int)ControlButton.Jump, false);

                bgMask.enabled = true;

                contentXsprite.Action = 3;
                contentXsprite.enabled = true;
                HOTween.From(contentXsprite.cachedTransform, 0.5f, new TweenParms().Prop("localScale", Vector3.zero).UpdateType(UpdateType.TimeScaleIndependentUpdate).Ease(EaseType.EaseOutBack).OnComplete(() =>
                {
                    contentXsprite.Play();

                    // Steps 5 and 8 queue a shorter 0.35 s delay than the other steps.
                    ShowButtonDelay(ControlButton.Jump, 0.35f, () =>
                    {
                        GameInput.GetInstance().SetKeyActived((int)ControlButton.Jump, true);
                    });
                }));
                break;

            case 8:
                GameInput.GetInstance().SetKeyActived((int)ControlButton.Jump, false);

                bgMask.enabled = true;

                contentXsprite.Action = 1;
                contentXsprite.enabled = true;
                HOTween.From(contentXsprite.cachedTransform, 0.5f, new TweenParms().Prop("localScale", Vector3.zero).UpdateType(UpdateType.TimeScaleIndependentUpdate).Ease(EaseType.EaseOutBack).OnComplete(() =>
                {
                    contentXsprite.Play();

                    ShowButtonDelay(ControlButton.Slide, 0.35f, () =>
                    {
                        GameInput.GetInstance().SetKeyActived((int)ControlButton.Slide, true);
                    });
                }));
                break;
        }
    }

    /// <summary>
    /// Only stores the request; a second call replaces any pending button, delay and callback, and
    /// complete defaults to null.
    /// </summary>
    private void ShowButtonDelay(ControlButton button, float delay, CompleteHandle complete = null)
    {
        buttonDelayStaring = true;
        buttonDelayTime = delay;
        willDelayButton = button;
        showButtonDelayComplete = complete;
    }

    /// <summary>
    /// Shows the touch tip at pos for timer seconds; WaitForSeconds counts scaled time, so this
    /// wait does not advance while Time.timeScale is 0.
    /// </summary>
    private IEnumerator Coro_ShowArrow(Vector2 pos, float timer)
    {
        touchTip.SetActive(true);

        touchTipTransform.localPosition = pos;

        yield return new WaitForSeconds(timer);

        touchTip.SetActive(false);
    }

    /// <summary>
    /// Stores a pending delayed callback, replacing any earlier one.
    /// </summary>
    private void CallDelay(float delay, CompleteHandle complete)
    {
        callDelayStaring = true;
        callDelayTime = delay;
        callDelayComplete = complete;
    }

    public void ShowButtonArrow(ControlButton button)
    {
        touchTip.SetActive(true);
        // Jump puts the arrow at (1006, 130); every other button uses (130, 130).
        touchTipTransform.localPosition = button == ControlButton.Jump ? new Vector2(1006f, 130f) : new Vector2(130f, 130f);
        touchTipXsprite.Play();
    }

    public void HideButtonArrow()
    {
        touchTip.SetActive(false);
    }

    /// <summary>
    /// Same highlight-and-suggestion sequence as step 1, without changing any key state.
    /// </summary>
    public void ShowBestGrip()
    {
        bgMask.enabled = true;
        bgMask.uiSprite.enabled = true;
        cursorTransform.localPosition = new Vector2(suggestionRect.x, suggestionRect.y);
        bgMask.uiSprite.width = (int)suggestionRect.width;
        bgMask.uiSprite.height = (int)suggestionRect.height;
        HOTween.From(bgMask.uiSprite, 1.2f, new TweenParms().Prop("width", 0).UpdateType(UpdateType.TimeScaleIndependentUpdate).Ease(EaseType.EaseOutElastic));
        HOTween.From(bgMask.uiSprite, 1.2f, new TweenParms().Prop("height", 0).UpdateType(UpdateType.TimeScaleIndependentUpdate).Ease(EaseType.EaseOutElastic));

        suggestion.enabled = true;
        HOTween.From(suggestion, 0.5f, new TweenParms().Prop("alpha", 0).UpdateType(UpdateType.TimeScaleIndependentUpdate));

        suggestionText.enabled = true;
        suggestionText.alpha = 0;
        HOTween.To(suggestionText, 0.3f, new TweenParms().Prop("alpha", 1).UpdateType(UpdateType.TimeScaleIndependentUpdate).Delay(0.5f));
        HOTween.From(suggestionText.cachedTransform, 0.3f, new TweenParms().Prop("localScale", Vector3.one * 3f).UpdateType(UpdateType.TimeScaleIndependentUpdate).Delay(0.5f).Ease(EaseType.EaseInBack));
    }

    public void ShowExample(int index)
    {
        // Parks the highlight at (-100, 0) at 36 by 36, the same resting state CloseTips restores.
        cursorTransform.localPosition = new Vector2(-100f, 0);
        bgMask.uiSprite.width = 36;
        bgMask.uiSprite.height = 36;
        bgMask.enabled = true;

        contentXsprite.Action = index;
        contentXsprite.enabled = true;
        HOTween.From(contentXsprite.cachedTransform, 0.5f, new TweenParms().Prop("localScale", Vector3.zero).UpdateType(UpdateType.TimeScaleIndependentUpdate).Ease(EaseType.EaseOutBack).OnComplete(() =>
        {
            contentXsprite.Play();
        }));
    }

    /// <summary>
    /// Highlights any given rect the same way suggestionRect is highlighted, without the suggestion
    /// sprites.
    /// </summary>
    public void ShowHighlight(Rect rect)
    {
        bgMask.enabled = true;
        bgMask.uiSprite.enabled = true;
        cursorTransform.localPosition = new Vector2(rect.x, rect.y);
        bgMask.uiSprite.width = (int)rect.width;
        bgMask.uiSprite.height = (int)rect.height;
        HOTween.From(bgMask.uiSprite, 1.2f, new TweenParms().Prop("width", 0).UpdateType(UpdateType.TimeScaleIndependentUpdate).Ease(EaseType.EaseOutElastic));
        HOTween.From(bgMask.uiSprite, 1.2f, new TweenParms().Prop("height", 0).UpdateType(UpdateType.TimeScaleIndependentUpdate).Ease(EaseType.EaseOutElastic));
    }

    public void ShowLabel(string text, Vector2 pos, int fontsize, Color textColor, bool outline, Color outlineColor)
    {
        label.enabled = true;
        label.cachedTransform.localPosition = pos;
        // A From tween animates from zero back to the current scale, so scale is reset to one
        // first in case an earlier pop-in was cut short.
        label.cachedTransform.localScale = Vector3.one;
        label.text = text;
        label.fontSize = fontsize;
        label.color = textColor;
        // outlineColor is assigned either way but only shows when the Outline effect is chosen.
        label.effectStyle = outline ? UILabel.Effect.Outline : UILabel.Effect.None;
        label.effectColor = outlineColor;
        HOTween.From(label.cachedTransform, 1.2f, new TweenParms().Prop("localScale", Vector3.zero).UpdateType(UpdateType.TimeScaleIndependentUpdate).Ease(EaseType.EaseOutElastic));
    }

    public void HideLabel()
    {
        label.enabled = false;
    }

    public void ShowDialogBox(Vector2 pos, Vector2 size)
    {
        dialogBox.enabled = true;
        dialogBox.width = (int)size.x;
        dialogBox.height = (int)size.y;
        dialogBox.cachedTransform.localPosition = pos;

        dialogBoxIcon.enabled = true;
        // The icon sits at minus half the size on both axes, e.g. size (400, 200) puts it at
        // (-200, -100).
        dialogBoxIcon.cachedTransform.localPosition = new Vector2(-size.x * 0.5f, -size.y * 0.5f);

        // The box fades in from transparent while the icon pops in from zero scale.
        HOTween.From(dialogBox, 0.4f, new TweenParms().Prop("alpha", 0).UpdateType(UpdateType.TimeScaleIndependentUpdate));

        HOTween.From(dialogBoxIcon.cachedTransform, 0.5f, new TweenParms().Prop("localScale", Vector3.zero).UpdateType(UpdateType.TimeScaleIndependentUpdate).Ease(EaseType.EaseOutBack));
    }

    public void HideDialogBox()
    {
        dialogBox.enabled = false;
        dialogBoxIcon.enabled = false;
    }

    public void CloseTips()
    {
        // Returns the highlight to its parked 36 by 36 state before disabling it.
        cursorTransform.localPosition = new Vector2(-100f, 0);
        bgMask.uiSprite.width = 36;
        bgMask.uiSprite.height = 36;
        bgMask.uiSprite.enabled = false;
        bgMask.enabled = false;

        // Stop(0) halts the example clip before it is hidden.
        contentXsprite.Stop(0);
        contentXsprite.enabled = false;
        suggestion.enabled = false;
        suggestionText.enabled = false;

        label.enabled = false;

        HideDialogBox();

        // The touch tip is deactivated only when it is currently active.
        if (touchTip.activeSelf)
        {
            touchTip.SetActive(false);
        }
    }
}
