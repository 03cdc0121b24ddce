/*
 * Sets the sprite action from actionIdByThemes using the theme index.
 */
using UnityEngine;

public class ObstacleTheme : ObstacleBase {
	public int[] actionIdByThemes;
	
	public void InitTheme(int theme) {
		xSprite.Action = actionIdByThemes[theme];
	}
}
