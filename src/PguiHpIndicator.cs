/*
 * Shows health as heart icons cloned from a hidden template. On game init or role change, the old
 * clones are destroyed, one heart is created per health point above one with a staggered pop-in,
 * and the indicator is shifted by the role's order. On health change, hearts are shown or hidden
 * by index; a lost heart is replaced by a temporary copy that grows and fades before it is
 * destroyed.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class PguiHpIndicator : MonoBehaviour {
    public UISprite heartSprite;

    private UIWidget uiWidget;
    private UISprite[] hearts;
    private GameData gameData;
    private Transform cacheTransform;
    private GameObject cacheGameObject;

    void Awake()
    {
        GameData.GetInstance().Event_Hp_Change += this.On_HpChange;
        GameEventCanter.GetInstance().Event_MGame_Init+=OnGameInit;
        GameEventCanter.GetInstance().Event_Player_RoleChanged += On_RoleChange;
        gameData = GameData.GetInstance();
        cacheTransform = transform;
        cacheGameObject = gameObject;
        uiWidget = GetComponent<UIWidget>();
        // The template stays hidden, so only the clones are seen.
        heartSprite.cachedGameObject.SetActive(false);
    }

    void OnDestroy()
    {
        GameData.GetInstance().Event_Hp_Change -= this.On_HpChange;
        GameEventCanter.GetInstance().Event_MGame_Init-=OnGameInit;
        GameEventCanter.GetInstance().Event_Player_RoleChanged -= On_RoleChange;
    }

    void OnGameInit()
    {
        On_RoleChange(gameData.GetCurrentRoleID());
    }

    void On_RoleChange(string roleID)
    {
        if (hearts != null)
        {
            for (int i = 0; i < hearts.Length; i++)
            {
                Destroy(hearts[i].cachedGameObject);
            }
        }

        hearts = null;

        int cuRoleOrder = gameData.GetCustomRoleOrder(roleID);
        // Each step in role order moves the indicator 90 units to the right.
        cacheTransform.localPosition = new Vector3(cuRoleOrder*90, cacheTransform.localPosition.y, 0);
        if (gameData.roleDatas[cuRoleOrder].roleHpMax > 1)
        {
            // There are roleHpMax minus 1 hearts, so a max of 4 gives 3 hearts popping in at 0,
            // 0.1 and 0.2 seconds. A max of 1 or less leaves hearts null, so health changes are
            // ignored.
            hearts = new UISprite[gameData.roleDatas[cuRoleOrder].roleHpMax - 1];
            for (int i = 0; i < hearts.Length; i++)
            {
                hearts[i]                    = GameObject.Instantiate(heartSprite) as UISprite;
                Transform tempTransform      = hearts[i].transform;
                tempTransform.parent         = cacheTransform;
                tempTransform.localPosition  = heartSprite.cachedTransform.localPosition + 
                                               new Vector3(hearts[i].width*i, 0, 0);
                tempTransform.localScale     = Vector3.one;
                hearts[i].cachedGameObject.SetActive(true);

                HOTween.From(hearts[i].cachedTransform, 1, new TweenParms()
                    .Prop("localScale", Vector3.zero)
                    .Ease(EaseType.EaseOutElastic)
                    .Delay(0.1f*i));
            }
        }
    }

    void On_HpChange(float hp)
    {
        if (hearts == null)
        {
            return;
        }

        for (int i = 0; i < hearts.Length; i++)
        {
            // Heart i stays visible while i+1 < hp, so hp 3 with three hearts keeps hearts 0 and 1
            // and hides heart 2.
            if (i + 1 < hp && !hearts[i].cachedGameObject.activeInHierarchy)
            {
                hearts[i].cachedGameObject.SetActive(true);
            }
            else if (i + 1 >= hp && hearts[i].cachedGameObject.activeInHierarchy)
            {
                // The real heart is only deactivated so it can reappear on healing, while the copy
                // carries the break effect.
                UISprite tmpSprite = GameObject.Instantiate(hearts[i]) as UISprite;
                tmpSprite.cachedTransform.parent = hearts[i].cachedTransform.parent;
                tmpSprite.cachedTransform.localScale = hearts[i].cachedTransform.localScale;
                tmpSprite.cachedTransform.localPosition = hearts[i].cachedTransform.localPosition;
                hearts[i].cachedGameObject.SetActive(false);

                Tweener tw0 = HOTween.To(tmpSprite.cachedTransform, 0.4f,
                                new TweenParms()
                                .Prop("localScale", new Vector3(3, 3, 3))
                                .Ease(EaseType.EaseOutQuad));

                HOTween.To(tmpSprite, 0.4f,
                                new TweenParms()
                                .Prop("alpha", 0)
                                .OnComplete(delegate()
                                {
                                    // The fade and scale tweens both last 0.4 s; the scale tween
                                    // is killed if it is still running before its target is
                                    // destroyed.
                                    if (!tw0.isComplete)
                                    {
                                        tw0.Kill();
                                    }
                                    Destroy(tmpSprite.cachedGameObject);
                                }));
            }
        }
    }
}
