/*
 * Boss obstacle carrying fog and venom particle systems drawn on the EffectFore sorting layer.
 * Uninstall acts once per reset: it hides the obstacle, turns off hits, removes it from the
 * movement list and stops emission. It then waits each frame until both systems have no live
 * particles before calling the base Uninstall with the caller's callback, so particles already
 * emitted finish first.
 */
using UnityEngine;
using System;
using System.Collections;
using LitJson;
using System.Collections.Generic;

public class ObstacleBossTelson : ObstacleBoss {
	private bool deteleing;
	public ParticleSystem fogParticle;
	public ParticleSystem venomParticle;
	
	protected override void Node_Init () {
		base.Node_Init ();
		fogParticle.particleSystem.renderer.sortingLayerName = "EffectFore";
		venomParticle.particleSystem.renderer.sortingLayerName = "EffectFore";
	}
	
	public override void Move(float worldMovedDis) {
		base.Move(worldMovedDis);
	}
	
	public override void SetPosition(Vector3 pos) {
		base.SetPosition(pos);
		// Emission is switched back on here because uninstalling turned it off.
		fogParticle.enableEmission = true;
		venomParticle.enableEmission = true;
		fogParticle.Play();
		venomParticle.Play();
	}

	public override void ResetObject() {
		Show();
		deteleing = false;
		base.ResetObject();
	}
	
	public override void Uninstall (Action onComplete)
	{
		if (!deteleing) {
			deteleing = true;
			hitActivated = false;
			xSprite.enabled = false;
			Hide();
			MGameMain.GetInstance().gameFlow.RemoveElementOnMovementStageList(this);
			StartCoroutine(Coro_Uninstalling(()=>{
				base.Uninstall(onComplete);
			}));
		}
	}
	
	private IEnumerator Coro_Uninstalling(Action func) {
		fogParticle.enableEmission = false;
		venomParticle.enableEmission = false;
		while (true) {
			if (fogParticle.particleCount == 0 && venomParticle.particleCount == 0) {
				func();
				fogParticle.Stop();
				venomParticle.Stop();
				yield break;
			}
			else {
				yield return 0;
			}
		}
	}
}
