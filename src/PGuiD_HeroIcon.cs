/*
 * Shows one animated icon per hero and switches their looks when the player's role changes. Init
 * must run first: it reads each hero's sprite paths and action names from a JSON config into
 * heroIconNames. CreateHeroIcons then builds the icons and marks the first id as selected. On a
 * role change the old hero goes gray and plays its unselected action while the new one plays its
 * change action once; when that action's frame event reaches OnTrigger, the icon returns to its
 * looping selected action. currecntPath records which sprite file each icon has loaded so an
 * unchanged file is not loaded again.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class PGuiD_HeroIcon : MonoBehaviour, IFrameEvent {
  /// <summary>
  /// Sprite file path and action name for each of a hero's three looks: selected, unselected and
  /// switching in.
  /// </summary>
  private struct HeroIcons {
    public string selectedPath;
    public string selectedAction;
    public string unselectPath;
    public string unselectAction;
    public string changedPath;
    public string changedAciton;
  }

  private Dictionary<string, HeroIcons> heroIconNames;
  private Dictionary<string, string> currecntPath;
  private Dictionary<string, XNSprite> heroSprite;
  private Dictionary<int, string> instanceIDToHeroID;
  private string currectSelect;
  private Transform cacheTransform;
  public Transform CacheTransform {
    get { return cacheTransform; }
  }

  private void Awake() {
    cacheTransform = transform;
    GameEventCanter.GetInstance().Event_Player_RoleChanged += ChangeHero;
  }

  private void OnDestroy() {
    GameEventCanter.GetInstance().Event_Player_RoleChanged -= ChangeHero;
  }

  public void Init(string configPath) {
    heroIconNames = new Dictionary<string, HeroIcons>();
    string dataString = MiddleApi.getFileDataFromConfig(configPath);
    JSONArray heroArray = JSON.Parse(dataString)["hero_icon"].AsArray;
    for (int i = 0; i < heroArray.Count; ++i) {
      // hero_index becomes the dictionary key, and a repeated index makes Add throw.
      string key = heroArray[i]["hero_index"].ToString();
      HeroIcons heroName = default(HeroIcons);
      // Each action entry is split on colons: the first part, prefixed with "res/", is the file
      // path and the second part is the action name; an entry without a colon throws on index 1.
      string[] actionsString = heroArray[i]["selected_action"].ToString().Split(':');
      heroName.selectedPath = "res/" + actionsString[0];
      heroName.selectedAction = actionsString[1];
      actionsString = heroArray[i]["unselect_action"].ToString().Split(':');
      heroName.unselectPath = "res/" + actionsString[0];
      heroName.unselectAction = actionsString[1];
      actionsString = heroArray[i]["changed_action"].ToString().Split(':');
      heroName.changedPath = "res/" + actionsString[0];
      heroName.changedAciton = actionsString[1];
      heroIconNames.Add(key, heroName);
    }
  }

  public void CreateHeroIcons(string[] heroIDs, int gap = 100) {
    heroSprite = new Dictionary<string, XNSprite>();
    instanceIDToHeroID = new Dictionary<int, string>();
    currecntPath = new Dictionary<string, string>();
    // Icons sit in a row at multiples of gap, so with the default 100 three heroes land at x = 0,
    // 100 and 200; every id must have been loaded by Init and appear only once, or the lookups or
    // Adds throw.
    for (int i = 0; i < heroIDs.Length; ++i) {
      XNSprite spr = new GameObject("Icon").AddComponent<XNSprite>();
      spr.playOnce = false;
      if (i == 0) {
        string sPath = heroIconNames[heroIDs[i]].selectedPath;
        spr.SetSpriteDync(sPath, string.Empty, "Unlit/Transparent Colored");
        spr.Play(heroIconNames[heroIDs[i]].selectedAction);
        currecntPath.Add(heroIDs[i], sPath);
      } else {
        string uPath = heroIconNames[heroIDs[i]].unselectPath;
        spr.SetSpriteDync(uPath, string.Empty, "Unlit/Transparent Colored");
        spr.Play(heroIconNames[heroIDs[i]].unselectAction);
        currecntPath.Add(heroIDs[i], uPath);
      }
      Transform trans = spr.cachedTransform;
      trans.parent = cacheTransform;
      trans.localPosition = new Vector3(i * gap, 0f);
      trans.localScale = Vector3.one;

      heroSprite.Add(heroIDs[i], spr);
      // Lets OnTrigger find the hero from the sprite object that raised the frame event.
      instanceIDToHeroID.Add(spr.GetInstanceID(), heroIDs[i]);
    }
    currectSelect = heroIDs[0];
  }

  private void ChangeHero(string heroID) {
    // Selecting the hero that is already selected does nothing.
    if (currectSelect != heroID) {
      // If the unselected file is already loaded, only the shader is swapped to gray, avoiding a
      // reload.
      if (currecntPath[currectSelect] != heroIconNames[currectSelect].unselectPath) {
        heroSprite[currectSelect].SetSpriteDync(heroIconNames[currectSelect].unselectPath, string.Empty, "Unlit/Transparent Colored Gray");
        currecntPath[currectSelect] = heroIconNames[currectSelect].unselectPath;
      } else {
        heroSprite[currectSelect].SetShader("Unlit/Transparent Colored Gray");
      }
      heroSprite[currectSelect].Play(heroIconNames[currectSelect].unselectAction);

      currectSelect = heroID;
      // The change action plays once, so its frame event can hand over to the selected loop.
      heroSprite[heroID].playOnce = true;
      if (currecntPath[heroID] != heroIconNames[heroID].changedPath) {
        heroSprite[heroID].SetSpriteDync(heroIconNames[heroID].changedPath, string.Empty, "Unlit/Transparent Colored");
        currecntPath[heroID] = heroIconNames[heroID].changedPath;
      } else {
        heroSprite[heroID].SetShader("Unlit/Transparent Colored");
      }
      heroSprite[heroID].Play(heroIconNames[heroID].changedAciton);
    }
  }

  public void OnTrigger(object o) {
    XNSprite spr = ((GameObject)o).GetComponent<XNSprite>();
    string heroID = instanceIDToHeroID[spr.GetInstanceID()];
    // Only frame events from the change action switch the icon; events from any other action are
    // ignored.
    if (XSpriteTool.Instance.getActions(spr.spriteFilePath)[spr.Action] == heroIconNames[heroID].changedAciton) {
      spr.playOnce = false;
      if (currecntPath[heroID] != heroIconNames[heroID].selectedPath) {
        heroSprite[heroID].SetSpriteDync(heroIconNames[heroID].selectedPath, string.Empty, "Unlit/Transparent Colored");
        currecntPath[heroID] = heroIconNames[heroID].selectedPath;
      }
      spr.Play(heroIconNames[heroID].selectedAction);
    }
  }
}
