/*
 * Moves a role icon and fills a bar between two anchors to show progress from 0 to 1. The bar
 * starts hidden. An activate event enables or disables the feature, and a visibility event shows
 * or hides it only while enabled. The value event is subscribed only while the bar is visible,
 * tracked by activateEvent so it is never added twice. A role-change event picks the matching
 * icon.
 */
using UnityEngine;

public class PguiDistanceProgressBar : MonoBehaviour 
{
    public Transform roleIcon;
    public Transform startPoint;
    public Transform endPoint;
    public UISprite barSprite;
    public UISprite iconSrpite;
    public DpIconName[] roleIcons;
       
    private float startX, startY;
    private float disX;
    private float _value;
    private bool activateProgress;
    private bool activateEvent;
    private GameObject cachedGameObject;

    void Awake()
    {
        cachedGameObject = gameObject;
        startX = startPoint.localPosition.x;
        startY = startPoint.localPosition.y;
        // The anchors are read once here, so moving them later does not change the track.
        disX = endPoint.localPosition.x - startX;

        Value = 0;
        cachedGameObject.SetActive(false);

        GameEventCanter.GetInstance().Event_MGame_ChangeDistanceProgressActivate += Activate;
        GameEventCanter.GetInstance().Event_MGame_ChangeDistanceProgressVisle    += Visble;
        GameEventCanter.GetInstance().Event_Player_RoleChanged                   += RoleChanged;
    }

    void OnDestroy()
    {
        GameEventCanter.GetInstance().Event_MGame_ChangeDistanceProgressActivate -= Activate;
        GameEventCanter.GetInstance().Event_MGame_ChangeDistanceProgressVisle    -= Visble;
        GameEventCanter.GetInstance().Event_Player_RoleChanged                   -= RoleChanged;
        DeteleVauleEvent();
    }

    public float Value
    {
        get { return _value; }
        set
        {
            _value = Mathf.Clamp01(value);

            if (roleIcon)
            {
                // The icon moves linearly: start x 0 and end x 200 with value 0.25 put it at x 50.
                roleIcon.localPosition = new Vector2(startX + _value*disX, startY);
            }
            if (barSprite)
            {
                barSprite.fillAmount = _value;
            }
        }
    }

    void RoleChanged( string id )
    {
        for (int i = 0; i < roleIcons.Length; i++)
        {
            // The first entry whose name matches wins; with no match the icon is left unchanged.
            if (id == roleIcons[i].name)
            {
                iconSrpite.spriteName = roleIcons[i].icon;
                iconSrpite.MakePixelPerfect();
                break;
            }
        }
    }

    void Activate( bool v )
    {
        // The flag is forced true before Visble, so a deactivate request still hides the bar and
        // drops the value subscription. Only after that does it take the new value, and later
        // visibility events are then ignored.
        activateProgress = activateProgress || v;
        Visble(v);
        activateProgress = v;
    }

    void Visble(bool visble)
    {
        if(activateProgress)
        {
            cachedGameObject.SetActive(visble);
            if (visble)
            {
                ActivateVauleEvent();
            }
            else
            {
                DeteleVauleEvent();
            }
        }
    }

    void SetVaule( float v )
    {
        Value = v;
    }

    void ActivateVauleEvent()
    {
        if (!activateEvent)
        {
            activateEvent = true;
            GameEventCanter.GetInstance().Event_MGame_ChangeDistanceProgressValue += SetVaule;
        }
    }

    void DeteleVauleEvent()
    {
        if (activateEvent)
        {
            activateEvent = false;
            GameEventCanter.GetInstance().Event_MGame_ChangeDistanceProgressValue -= SetVaule;
        }
    }
}
