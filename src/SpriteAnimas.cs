/*
 * Plays a list of sprite sequences one after another on a temporary child object, then runs a
 * callback and removes the object. Play creates the object and starts the first entry, and each
 * OnTrigger from the XNSprite moves on to the next entry.
 */
using UnityEngine;

public class SpriteAnimas:IFrameEvent {

	public float framespeed;

	private GameObject animaobj;

	private Transform parent;

	private System.Action cb;

	private XNSprite xsp;

	private int current_anima_index;

	private string[] spritesrcs;

	private string shadersrc = "Unlit/Transparent Colored";

	public SpriteAnimas(string[] sprites, Transform parent, System.Action callback)
	{
		cb = callback;
		spritesrcs = sprites;
		this.parent = parent;

	}

	private void playSprite()
	{
		xsp.SetSpriteDync(spritesrcs[current_anima_index], string.Empty,shadersrc);
		xsp.frameSpeed = 35;
		xsp.SequenceFrame = 0;
		xsp.Play();
	}



	public void Play(){
		animaobj = new GameObject("anima");
		Transform t = animaobj.transform;
		t.parent = parent;
		t.localPosition = new Vector3(-568,320,1);
		xsp = animaobj.AddComponent<XNSprite>();
		xsp.playOnce = true;
		xsp.frameEvent = this;
		playSprite();
	}
	/// <summary>
	/// After the last entry, the callback runs before the object is destroyed and the XNSprite
	/// released. With three sprites, the third trigger ends the sequence.
	/// </summary>
	public void OnTrigger(object o)
	{
		current_anima_index++;
		if(current_anima_index == spritesrcs.Length){
			cb();
			Object.Destroy(animaobj);
			xsp.Release();
			animaobj = null;
			parent = null;
			xsp = null;
			cb = null;
		}else{
			playSprite();
		}
	}
}
