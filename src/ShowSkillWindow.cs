/*
 * Shows a skill poster for the id in the first parameter. Characters get a texture named after
 * char_name[id] plus a fixed suffix. Gadgets set the sprite action and description from the id.
 */
using UnityEngine;
using System.Collections;

public class ShowSkillWindow : Window {

	public Config.WINDOW_CARD_TYPE type;

	public UITexture char_poster;

	public AutoSetSpriteAction dora_poster;
	public AutoSetLable dora_poster_description;

	public override void Open(ArrayList parmas) {
		base.Open(parmas);
		switch (type) {
		case Config.WINDOW_CARD_TYPE.CHAR:
			int id = (int)parmas[0];
			char_poster.mainTexture = TextureLib.instance.GetTexture(SourcesManager.Instance.char_name[id]+"技能");
			char_poster.MakePixelPerfect();
			break;
		case Config.WINDOW_CARD_TYPE.DORAEMON:
			dora_poster.action = (int)parmas[0];
			dora_poster_description.arg = (int)parmas[0];
			dora_poster_description.Refresh();
			break;
		}
		
	}
}
