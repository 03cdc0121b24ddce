/*
 * A PetBase that adds a rocket prefab plus skill duration and fire interval settings.
 */
using UnityEngine;

public class PetRocketLauncher : PetBase {

	public Buttle rocketPrefab;
	
	public float skillTime = 4.0f;
	public float fireGapTime = 0.33f;
	
	int skillState = 0;

	float fireTimer = 0;
	float skillingTimer = 0;
	
}
