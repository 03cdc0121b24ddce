/*
 * Draws a flat-coloured mask that covers a large rectangle except for a hole over the referenced
 * sprite. OnFill reads the sprite's position, scale, size and pivot, maps its corners into this
 * widget's space and emits four quads around the hole. LateUpdate watches those same sprite values
 * and flags the widget as changed so the mesh follows the sprite. The material is created lazily
 * from usedshader and destroyed with the component, and OnStart sets the mask height from the
 * screen's aspect ratio.
 */
using System;
using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu("EVNOLOR/ForNGUI/BackgroudMask")]
public class UILeadBackground : UIWidget {
	/// <summary>
	/// Shift subtracted from every outer corner of the mask rectangle in OnFill.
	/// </summary>
	public Vector2 offect = Vector2.zero;
	/// <summary>
	/// Multiplies the outer rectangle's size: its width is 1200 * x and its height gameHeigh * 1.2
	/// * y.
	/// </summary>
	public Vector2 scale = Vector2.one;
	public Color backgroundColor;

	public UISprite uiSprite;
	public Shader usedshader;

	[NonSerialized]
	[HideInInspector]
	public bool extendOnePixel = false;

	Vector3 spPos;
	Vector3 spScale;
	Vector3 originShift;
	int spWidth;
	int spHeight;
	/// <summary>
	/// Reference height for the outer rectangle; OnStart replaces it with 1136 * screen height /
	/// screen width, e.g. 640 on a 1136x640 screen.
	/// </summary>
	float gameHeigh = 640;

	Material mater;
	Transform spriteTransform;
	Transform spriteParentTransform;

	/// <summary>
	/// Caches the sprite's transform and its parent on first use; OnFill reads this before it uses
	/// spriteParentTransform.
	/// </summary>
	Transform SpriteTransform{
		get{
			if(!spriteTransform) {
				spriteTransform = uiSprite.transform;
				spriteParentTransform = spriteTransform.parent;
			}
			return spriteTransform;
		}
	}

	protected override void Awake() {
		base.Awake();
		if(uiSprite) {
			spriteTransform = uiSprite.transform;
			spriteParentTransform = spriteTransform.parent;
		}
	}

	/// <summary>
	/// Destroys the material made by the material getter.
	/// </summary>
	void OnDestroy(){
		UnityEngine.Object.Destroy(mater);
		mater = null;
	}

	public override Material material {
		get{
			if(mater == null) {
				mater = new Material(usedshader);
			}
			return mater;
		}
	}

	public override Shader shader {
		get {
			return base.shader;
		}
		// Detaches from the panel before swapping the shader on this widget's own material, then
		// marks the widget changed for a rebuild.
		set {
			if(material.shader != value) {
				RemoveFromPanel();
				material.shader = value;
				MarkAsChanged();
			}
		}
	}

	public override void OnFill(BetterList<Vector3> verts, BetterList<Vector2> uvs, BetterList<Color32> cols) {
		// Hole corners are built in the sprite parent's space from pivotOffset: with pivot (0.5,
		// 0.5), width 100 and x 0, the left edge is -50 and the right edge 50. Each corner goes to
		// world space and back into this widget's local space.
		Vector3 pos = SpriteTransform.localPosition;
		float aWidth = uiSprite.width * SpriteTransform.localScale.x;
		float aHeight = uiSprite.height * SpriteTransform.localScale.y;
		if (extendOnePixel && aWidth != 0 && aHeight != 0) {
			aWidth -= 2;
			aHeight -= 2;
		}

		Vector3 anchorPoisition = uiSprite.pivotOffset;

		// centerPoint is the hole's lower-left corner: position minus pivot times size.
		Vector3 centerPoint = cachedTransform.InverseTransformPoint(spriteParentTransform.TransformPoint(new Vector3(pos.x - anchorPoisition.x * aWidth, pos.y - anchorPoisition.y * aHeight, 0)));   
		Vector3 leftTop = cachedTransform.InverseTransformPoint(spriteParentTransform.TransformPoint(new Vector3(pos.x - anchorPoisition.x * aWidth, pos.y + (1 - anchorPoisition.y) * aHeight, 0)));
		Vector3 rightTop = cachedTransform.InverseTransformPoint(spriteParentTransform.TransformPoint(new Vector3(pos.x + (1 - anchorPoisition.x) * aWidth, pos.y + (1 - anchorPoisition.y) * aHeight, 0)));
		Vector3 rightBottom = cachedTransform.InverseTransformPoint(spriteParentTransform.TransformPoint(new Vector3(pos.x + (1 - anchorPoisition.x) * aWidth, pos.y - anchorPoisition.y * aHeight, 0)));


		originShift = offect;
		Vector3 pPos_L_B = Vector3.zero - originShift;
		Vector3 pPos_L_T = new Vector3(0, gameHeigh*scale.y*1.2f, 0) - originShift;
		Vector3 pPos_R_T = new Vector3(1200*scale.x, gameHeigh*scale.y*1.2f, 0) - originShift;
		Vector3 pPos_R_B = new Vector3(1200*scale.x, 0, 0) - originShift;

		// Four quads of four vertices each: a bottom band under the hole, a right band beside it,
		// a top band above it and a left band, wrapping the hole without covering it.
		verts.Add((pPos_L_B));		verts.Add(new Vector3(pPos_L_B.x, centerPoint.y, 0));
		verts.Add(rightBottom);	verts.Add(new Vector3(rightBottom.x, pPos_L_B.y, 0));
		verts.Add(new Vector3(rightBottom.x, pPos_R_B.y, 0));	verts.Add(rightTop);
		verts.Add(new Vector3(pPos_R_B.x, rightTop.y, 0));	verts.Add(pPos_R_B);
		verts.Add(leftTop);	verts.Add(new Vector3(leftTop.x, pPos_R_T.y, 0));
		verts.Add(pPos_R_T);	verts.Add(new Vector3(pPos_R_T.x, leftTop.y, 0));
		verts.Add(new Vector3(pPos_L_T.x, centerPoint.y, 0));	verts.Add(pPos_L_T);
		verts.Add(new Vector3(centerPoint.x, pPos_L_T.y, 0));	verts.Add(centerPoint);

		// Every vertex samples the texture centre and takes backgroundColor, so the mask is one
		// flat colour; the count 16 has to match the vertices added above.
		for(int i = 0; i < 16; i++){
			uvs.Add (new Vector2(0.5f, 0.5f));
			cols.Add(backgroundColor);
		}

		base.OnFill(verts, uvs, cols);
	}

	public override void MakePixelPerfect ()
	{
		width = 1136;
		// e.g. an aspect of 16/9 gives 1136 / 1.777 = 639.
		height = Mathf.RoundToInt(1136 / UICamera.currentCamera.aspect);
		base.MakePixelPerfect ();
	}

	public void AcceptChange() {
		MarkAsChanged();
	}

	protected override void OnStart() {
		mColor = Color.white;
		gameHeigh = 1136f*Screen.height / Screen.width;
		base.OnStart();
	}

	void LateUpdate(){
		// Compares the sprite with the values seen last frame and sets mChanged on any difference
		// so the mesh is refilled; without this a moved or resized sprite would leave the hole
		// behind.
		if(uiSprite && spriteTransform) {	
			if(spPos != SpriteTransform.localPosition ||
				spScale != SpriteTransform.localScale ||
				spWidth != uiSprite.width ||
				spHeight != uiSprite.height) {
				spPos = SpriteTransform.localPosition;
				spScale = SpriteTransform.localScale;
				spWidth = uiSprite.width;
				spHeight = uiSprite.height;
				mChanged = true;
			}
		}
	}

}
