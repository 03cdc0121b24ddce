/*
 * Container for one map section; MissionList positions it and parents the mission items to it.
 */
using UnityEngine;

public class MissionPart:UIListitem
{
	public UITexture uiLevelPart;
	public Texture[] textureLevelPart;
	public BoxCollider boxCollider;

	public int part;
	
	
}
