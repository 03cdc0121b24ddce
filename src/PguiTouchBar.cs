/*
 * Turns drags over two on-screen zones into held jump and slide input: entering the upper zone
 * fades in its light and sends JumpButtonDown, leaving it fades the light out and sends
 * JumpButtonUp, and the lower zone does the same for slide. Visibility follows a game event, and
 * the bar starts hidden.
 */
using UnityEngine;
using Holoville.HOTween;

public class PguiTouchBar : MonoBehaviour
{
    public UISprite upLight;
    public UISprite downRight;
    private GameObject cacheGameObject;
    private Transform cacheTransform;
    /// <summary>
    /// Whether each zone is currently pressed, so that hiding the bar can release it.
    /// </summary>
    private bool upHeld;
    private bool downHeld;

    private void Awake()
    {
        cacheGameObject = gameObject;
        cacheTransform = transform;

        upLight.alpha = 0;
        downRight.alpha = 0;

        GameEventCanter.GetInstance().Event_MGame_Gui_TouchBarVisble += VisibleChange;

        cacheGameObject.SetActive(false);
    }

    private void OnDestroy()
    {
        GameEventCanter.GetInstance().Event_MGame_Gui_TouchBarVisble -= VisibleChange;
    }

    private void VisibleChange(bool visible)
    {
        // Releasing first keeps a held jump or slide from staying down once the hidden bar can no
        // longer receive the drag-out.
        if (!visible && upHeld) On_UpDragOut();
        if (!visible && downHeld) On_DownDragOut();
        cacheGameObject.SetActive(visible);
    }

    public void On_UpDragOver()
    {
        HOTween.To(upLight, 0.25f, new TweenParms().Prop("alpha", 1f));

        upHeld = true;
        GameInput.GetInstance().JumpButtonDown();
    }

    public void On_UpDragOut()
    {
        HOTween.To(upLight, 0.25f, new TweenParms().Prop("alpha", 0f));

        upHeld = false;
        GameInput.GetInstance().JumpButtonUp();
    }

    public void On_DownDragOver()
    {
        HOTween.To(downRight, 0.25f, new TweenParms().Prop("alpha", 1f));

        downHeld = true;
        GameInput.GetInstance().SlideButtonDown();
    }

    public void On_DownDragOut()
    {
        HOTween.To(downRight, 0.25f, new TweenParms().Prop("alpha", 0f));

        downHeld = false;
        GameInput.GetInstance().SlideButtonUp();
    }
}
