/*
 * A pooled one-shot tip animation. StartTips plays the sprite, and Update hands the tip back to
 * ObjectFactory once playback stops. Uninstall clears both flags and hides the sprite.
 */
using UnityEngine;

public class PguiSkyTouchTips : PoolMonoBehaviour {

	public XNSprite xSprite;
	bool playing;

	public override void ResetObject() {
		used = true;
		xSprite.enabled = true;
	}
	
	public override void Uninstall(System.Action onComplete) {
		playing = false;
		used = false;
		xSprite.enabled = false;
		if(onComplete != null) onComplete();
	}
	
	public override bool Prestrain() {
		return false;
	}

	public void StartTips() {
		playing = true;
		xSprite.Play();
	}

	void Update() {
		// The playing flag keeps a tip taken from the pool but not yet started from being deleted
		// at once.
		if(playing == true && xSprite.IsPlaying == false) {
			ObjectFactory.DeteleObject(this);
		}
	}
}
