/*
 * Drives a full-screen sprite's alpha through Value, clamped to 0..1; the object is shown only
 * while alpha is nonzero.
 */
using UnityEngine;

public class Eff_ScreenBlack : MonoBehaviour {
	private SpriteRenderer spriteRenderer;
	private GameObject myGameObject;
	private Color color;

	private float _value;
	public float Value{
		get{
			return _value;
		}
		set{
			_value=Mathf.Clamp01(value);
			color.a=_value;
			spriteRenderer.color=color;
			
			// Only exactly zero hides it; setting -0.3 clamps to 0 and deactivates the object.
			if(_value!=0)
				myGameObject.SetActive(true);
			else
				myGameObject.SetActive(false);
		}
	}	
	
	void Awake(){
		spriteRenderer=renderer as SpriteRenderer;
		color=spriteRenderer.color;
		myGameObject=gameObject;	
		myGameObject.SetActive(false);
	}
	public void SetColor(Color c){
		spriteRenderer.color=c;
		color=c;	
	}
}
