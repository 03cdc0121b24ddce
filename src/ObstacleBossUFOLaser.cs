/*
 * Draws two laser beams from this obstacle to the current BossUFO's two eye points. The beams and
 * mesh start hidden and appear on the first Move in which the boss reports at least two eye
 * points. After that they are re-aimed and stretched every frame, and the obstacle deletes itself
 * once fewer than two points are reported. Uninstall hides the beams again.
 */
using UnityEngine;

public class ObstacleBossUFOLaser : ObstacleBoss {
	public Transform leftLaserTransform;
	public Transform rightLaserTransform;
	protected GameObject leftObject;
	protected GameObject rightObject;
	
	private bool fired;
	private Renderer meshRenderer;
	private float picWidth;
	
	protected override void Node_Init ()
	{
		base.Node_Init ();
		leftObject = leftLaserTransform.gameObject;
		rightObject = rightLaserTransform.gameObject;
		meshRenderer = renderer as MeshRenderer;
		leftObject.SetActive(false);
		rightObject.SetActive(false);
		meshRenderer.enabled = false;
		// Sprite width in texture pixels, used to turn a beam length into an x scale.
		picWidth = leftObject.GetComponent<SpriteRenderer>().sprite.textureRect.width;
	}
	
	public override void Move (float worldMovedDis)
	{
		base.Move (worldMovedDis);
		Vector2 pos = myTransform.localPosition;
		MGameMain mgMain = MGameMain.GetInstance();
		if (mgMain.currentBoss && mgMain.currentBoss is BossUFO) {
			BossUFO ufo = mgMain.currentBoss as BossUFO;
			Vector2[] eyePos = ufo.GetEyePoint();
			if (!fired && eyePos.Length >= 2) {
				meshRenderer.enabled = true;
				leftObject.SetActive(true);
				rightObject.SetActive(true);
				fired = true;
			}
			else if(fired) {
				if (eyePos.Length >= 2) {
					for (int i = 0; i < 2; i++) {
						Vector2 dir = eyePos[0] - (pos + (Vector2)leftLaserTransform.localPosition);
						Vector2 dirRight = eyePos[1] - (pos + (Vector2)rightLaserTransform.localPosition);
						leftLaserTransform.right = dir.normalized;
						rightLaserTransform.right = dirRight.normalized;
						// A 300-unit gap with a 150-wide sprite gives a scale of 2, so the beam
						// reaches the eye.
						leftLaserTransform.localScale = new Vector3(dir.magnitude / picWidth, 1, 1);
						rightLaserTransform.localScale = new Vector3(dirRight.magnitude / picWidth, 1, 1);
					}
				}
				else {
					ObjectFactory.DeteleObject(this);
				}
			}
		}
	}
	
	public override void ResetObject ()
	{
		base.ResetObject ();
		fired = false;
	}
	
	public override void Uninstall (System.Action onComplete)
	{
		leftObject.SetActive(false);
		rightObject.SetActive(false);
		meshRenderer.enabled = false;
		base.Uninstall (onComplete);
	}
}
