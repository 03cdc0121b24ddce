/*
 * Fades the SpriteRenderer's alpha from form to to along animationCurve each time the component is
 * enabled. It steps at fixed intervals with InvokeRepeating at fps instead of every frame, and it
 * disables itself when the fade ends.
 */
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]
public class TweenAlphaN2D : MonoBehaviour {
	
	public float duration = 1f;
	public float form;
	public float to ;
	public int fps =30;
	
	public AnimationCurve animationCurve;
	
	private float frameTime;
	
	private SpriteRenderer sprite;
	
	private Color currentcolor;
	
	private float currentTime;
	
	private float currentProgress;
	
	private float targetValue;
	
	void  Awake (){
		sprite = renderer as SpriteRenderer;
		
		currentcolor = sprite.color ;
		
		// Interval between steps; for example, fps 30 gives about 0.033 s.
		frameTime = 1f/fps;
		
		// form and to are clamped, and their difference stored, only once in Awake; later changes
		// are neither clamped nor picked up.
		form = Mathf.Clamp01 (form);
		to = Mathf.Clamp01 (to);
		
		targetValue =to - form;
	}
	
	void  OnEnable (){
		TweenStart ();
	}
	
	void  OnDisable (){
		CancelInvoke ("TweenUpdate");
	}
	
	void  TweenStart (){
		currentcolor .a = form;
		sprite.color = currentcolor;
		
		currentTime = 0;
		InvokeRepeating ("TweenUpdate",frameTime,frameTime);
	}
	
	void  TweenUpdate (){
		
		// Time advances by the fixed step per call, not by measured elapsed time.
		currentTime +=frameTime;
		currentProgress = Mathf.Clamp01(currentTime/duration) ;
		
		// Alpha is form plus curve times (to - form), e.g. form 0.2 and to 0.8 with the curve ending at 1
		// give a final alpha of 0.8.
		currentcolor.a = form + animationCurve.Evaluate (currentProgress) * targetValue ;
		sprite.color = currentcolor ;
		
		// Progress is clamped to exactly 1 once duration is reached, so the equality holds.
		// Disabling the component then runs OnDisable, which cancels the repeating call.
		if(currentProgress==1){
			TweenOver();
		}
		
	}
	
	void  TweenOver (){
		enabled = false;
	}
	
}
