/*
 * A five-stage bounce for one text element driven by iTween, each stage starting the next through
 * its oncomplete callback: squash to scale_1, restore the scale while rising yUp_2, fall back to y
 * 0, squash to scale_4, then ease back to scale 1.
 */
using UnityEngine;

public class Eff_Pgui_BtFont : MonoBehaviour {

    //弹効開始延迟
    public float delayed = 0;

    public Vector2 scale_1 = new Vector2(1.5f,0.5f);
    public float time_1 = 0.75f;
    
    public float yUp_2 = 15;
    public float time_2 = 0.3f;
    
    public float time_3 = 0.3f;
    
    public Vector2 scale_4 = new Vector2(1.6f,0.3f);
    public float time_4 = 0.2f;
    
    public float time_5 = 0.5f;
    
	public void StartEffect () {

        iTween.ScaleTo(gameObject,iTween.Hash("x",scale_1.x,"y",scale_1.y,"time",time_1,"easetype",iTween.EaseType.easeInOutBack,"oncomplete","OneOver"));
        

	}

    void OneOver()
    {
        // The scale and move tweens run together; only the move names the next stage.
        iTween.ScaleTo(gameObject,iTween.Hash("x",1,"y",1,"time",time_2));
        iTween.MoveTo(gameObject,iTween.Hash("y",yUp_2,"time",time_2,"islocal",true,"easetype",iTween.EaseType.easeOutQuad,"oncomplete","TwoOver"));
    }

    void TwoOver()
    {
        iTween.MoveTo(gameObject,iTween.Hash("y",0,"time",time_3,"islocal",true,"easetype",iTween.EaseType.easeInQuad,"oncomplete","ThreeOver"));
    }

    void ThreeOver()
    {
        iTween.ScaleTo(gameObject,iTween.Hash("x",scale_4.x,"y",scale_4.y,"time",time_4,"easetype",iTween.EaseType.easeOutCirc,"oncomplete","FourOver"));
    }

    void FourOver()
    {
        iTween.ScaleTo(gameObject,iTween.Hash("x",1,"y",1,"time",time_5,"easetype",iTween.EaseType.easeInOutBack));
    }

    /// <summary>
    /// Sum of all five stage durations, 2.05 s with the defaults; delayed is not included.
    /// </summary>
    public float GetEffectNeedTime()
    {
        return time_1 + time_2 + time_3 + time_4 + time_5;
    }
}
