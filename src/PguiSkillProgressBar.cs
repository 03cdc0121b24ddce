/*
 * A per-role progress bar. Init tints the bar by role and reparents it at unit scale. SetVaule
 * clamps the value into the UIProgressBar, and SetPosition adds the game's configured offset.
 * Visibility is tracked in a field, so GetVisble still answers after the object is gone.
 */
using UnityEngine;

public class PguiSkillProgressBar : MonoBehaviour {

	public UISprite rectSprite;
	public UISprite barSprite;
	public SpbRoleColor[] roleColors;

	UIProgressBar pb;
	GameObject cachedGameObject;
	Transform cachedTransform;
	
	bool visble;

	void Awake() {
		cachedGameObject = gameObject;
		cachedTransform = transform;
		pb = GetComponent<UIProgressBar>();
		visble = cachedGameObject.activeInHierarchy;
	}

	public void Init(string roleID, Transform parent) {
		// The first matching roleID wins; with no match, the sprite and colour stay unchanged.
		for(int i = 0; i < roleColors.Length; i++) {
			if(roleColors[i].name == roleID) {
				barSprite.spriteName = roleColors[i].barName;
				// Takes only the role's RGB and keeps the rectangle's current alpha.
				rectSprite.color = new Color(roleColors[i].color.r, roleColors[i].color.g, roleColors[i].color.b, rectSprite.color.a);
				break;
			}
		}
		cachedTransform.parent = parent;
		cachedTransform.localScale = Vector3.one;
	}
	
	public void SetVisble(bool visble) {
		if(cachedGameObject != null) {
			cachedGameObject.SetActive(visble);
		}
		this.visble = visble;
	}
	
	public bool GetVisble() {
		return visble;
	}

	public void SetVaule(float a) {
		pb.value = Mathf.Clamp01(a);
	}

	public void SetPosition(Vector2 pos, float scale) {
		MGameMain gameMain = MGameMain.GetInstance();
		// Only the offset's y is scaled; for example, pos (10, 20), offset (5, 30) and scale 2
		// give (15, 80).
		cachedTransform.localPosition = pos + new Vector2(gameMain.skillProgressPosition.x, gameMain.skillProgressPosition.y * scale);
	}
}
