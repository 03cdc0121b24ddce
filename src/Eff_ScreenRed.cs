/*
 * Flashes a sprite by stepping a timer up to halfFlashTime and back down on a repeating Invoke,
 * and maps the timer's fraction through animationCurve to alpha. StartEffect is ignored while a
 * flash runs. ContinueFlash keeps cycling until CancelContinueFlash turns the timer back down,
 * after which OnTweenOver hides the object and stops the repeats.
 */
using UnityEngine;

public class Eff_ScreenRed : MonoBehaviour {
	public float halfFlashTime=0.5f;
	public float updateTime=0.03333333f;
	public AnimationCurve animationCurve;
	
	private SpriteRenderer spRenderer;
	private bool forward;
	private GameObject myGameObject;
	private bool playing;
	private float nowTime;
	private Color color;
	private bool isContinue;

	void Awake(){
		spRenderer=renderer as SpriteRenderer;
		myGameObject=gameObject;
		playing=false;
		color=spRenderer.color;
		
		myGameObject.SetActive(false);
	}

	public void StartEffect(){
		if(playing==false){
			playing=true;
			forward=true;
			nowTime=0;
		
			myGameObject.SetActive(true);
			// Applies the first step immediately instead of waiting one updateTime.
			EffectUpdate();
			InvokeRepeating("EffectUpdate",updateTime,updateTime);
		}
	}
	
	private void EffectUpdate(){
		if(forward){
			nowTime+=updateTime;
			
			if(nowTime>=halfFlashTime){//往回
				nowTime=halfFlashTime;
				forward=false;
			}
		}		
		else{
			nowTime-=updateTime;
			
			if(nowTime<=0)
			{
				nowTime=0;//正好回归原型
				if(isContinue==false){
					OnTweenOver();
				}else{//持续循环
					nowTime=0;
					forward=true;
				}
			}
		}
		// With the defaults this takes about 15 steps up and 15 down, so the curve input goes 0 to
		// 1 and back to 0.
		float a=animationCurve.Evaluate((nowTime)/halfFlashTime);
		color.a=a;
		spRenderer.color=color;
	}
	
	public void ContinueFlash(){
		isContinue=true;
		StartEffect();
	}
	
	public void CancelContinueFlash(){
		isContinue=false;	
		forward=false;
	}
	
	public void OnTweenOver(){
		playing=false;
		myGameObject.SetActive(false);
		CancelInvoke();
	}

}
