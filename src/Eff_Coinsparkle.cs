/*
 * A pooled sparkle effect that restarts its sprite animation and rotation tween on reuse and
 * scrolls with the world through IMoveObject. On_Over returns it to the pool, and Uninstall hides
 * it and removes it from the game flow's move list.
 */
using UnityEngine;

public class Eff_Coinsparkle : PoolMonoBehaviour,IMoveObject {

    GameObject myGameObejct;
    Transform myTransform;
    N2DSpriteAnimaion spanimation;
    TweenRotation tween;
    MGameMain gameMain;
	
	void Awake()
    {
        myGameObejct = gameObject;
        myTransform = transform;
        gameMain = MGameMain.GetInstance();
        spanimation = GetComponent<N2DSpriteAnimaion>();
        tween = GetComponent<TweenRotation>();
    }

    public void On_Over()
    {
        ObjectFactory.DeteleObject(this);
    }

    public override void ResetObject ()
    {
        myGameObejct.SetActive(true);
        spanimation.Play();
        tween.enabled = true;
        // Rewinding the tween before PlayForward makes each reuse spin from the start.
        tween.ResetToBeginning();
        tween.PlayForward();
        used = true;
    }
    
    public override void Uninstall(System.Action onComplete)
    {
        used = false;
        myGameObejct.SetActive(false);
        myTransform.localPosition = Vector3.one;
        gameMain.gameFlow.RemoveElementOnMoveList(this);
        if(onComplete != null) onComplete();
    }
    
    public override bool Prestrain ()
    {
        return false;
    }

    #region IMoveObject implementation

    public Transform CacheTranform {
        get {
            // Falls back to the transform if called before Awake cached it.
            if(myTransform == null)
            {
                myTransform = transform;
            }
            return myTransform;
        }
    }

    public void Move (float worldMovedDis)
    {
        var pos = CacheTranform.localPosition;
        // Shifts only x by the world's movement, leaving y and z unchanged.
        CacheTranform.localPosition = new Vector3(pos.x + worldMovedDis,pos.y,pos.z);
    }

    #endregion
}
