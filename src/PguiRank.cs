/*
 * Holds the sprite, label, suffix and role-name references for one rank row plus private score
 * state; with no methods, it has no behaviour of its own.
 */
using UnityEngine;

public class PguiRank : MonoBehaviour {
	
	public UISprite textIcon;
	public UILabel labelScore;
	public UILabel labelOrder;
	public UILabel labelName;
	public UISprite spriteOrderSuffix;
	public string nameFirstSuffic, nameSecondSuffic, nameThirdSuffic, nameOtherSuffic;
	public string[] roleSpriteName;
	
	private int currectShowUserID;
	private float currectShowUserScore;
	private float nowScore = -1;
	private float lastFrameScore = -1;
}
