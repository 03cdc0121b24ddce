/*
 * A door effect that plays its opening animation once, then hides the animation object, shows the
 * front and background sprites and calls the supplied callback. It also scrolls with the world and
 * destroys itself once it has moved past x = -200.
 */
using UnityEngine;

public class Eff_DokodemoDoor : MonoBehaviour , IMoveObject {

    public XSprite anima;
    public SpriteRenderer front;
    public SpriteRenderer background;
    Transform cachedTransform;
    System.Action playCallBack;

    void Awake()
    {
        cachedTransform = transform;
    }

    public void PlayAnima(System.Action callBack)
    {
        playCallBack = callBack;
        anima.CallBack_PlayOver += OnAnimaPlayOver;
        anima.Play(false);
    }

    void OnAnimaPlayOver()
    {
        // Unsubscribes first so the handler runs once per PlayAnima call.
        anima.CallBack_PlayOver -= OnAnimaPlayOver;
        anima.gameObject.SetActive(false);
        front.enabled = true;
        background.enabled = true;
        if(playCallBack != null)
        {
            playCallBack();
            // Cleared after the call so the callback fires at most once.
            playCallBack = null;
        }
    }
    #region IMoveObject implementation

    public Transform CacheTranform {
        get {
           return cachedTransform;
        }
    }

    public void Move (float worldMovedDis)
    {
        var pos = cachedTransform.localPosition;
        cachedTransform.localPosition = new Vector3(pos.x + worldMovedDis,pos.y,pos.z);
        // Once past x = -200 it is removed from the move list and destroyed rather than pooled.
        if(cachedTransform.localPosition.x < -200)
        {
            MGameMain.GetInstance().gameFlow.RemoveElementOnMoveList(this);
            GameObject.Destroy(gameObject);
        }
    }

    #endregion
}
