/*
 * A PetBase that only adds a public Buttle reference.
 */
using UnityEngine;

public class PetLauncherForNotMoving : PetBase {

	public Buttle buttle;
	
}
