using UnityEngine;

/// <summary>
/// Fills from the start of the run to the stage's end point, clamped to 0..1; e.g. 150 of 300 shows
/// 0.5.
/// </summary>
public class PguiHeartProgressBar : MonoBehaviour {

    public UISlider uiSlide;
    public UISprite endpointSprite;

    private GameData gameData;

    private GameObject myGameObject;

    void Awake() 
    {
        myGameObject = gameObject;
        gameData = GameData.GetInstance();
        gameData.Event_RunedDistance_Change += OnDistanceChange;
        GameEventCanter.GetInstance().Event_MGame_Init += Gameinit;
        // 进入BonustTimeState隐藏进度条
        GameEventCanter.GetInstance().Event_MGame_EnterBonustime += Hide;
        GameEventCanter.GetInstance().Event_MGame_ExitBonustime += Show;
    }

    void OnDestroy() 
    {
        // Static singleton events are unsubscribed here so a destroyed bar never gets callbacks.
        gameData.Event_RunedDistance_Change -= OnDistanceChange;
        GameEventCanter.GetInstance().Event_MGame_Init -= Gameinit;
        GameEventCanter.GetInstance().Event_MGame_EnterBonustime -= Hide;
        GameEventCanter.GetInstance().Event_MGame_ExitBonustime -= Show;
    }

    void OnDistanceChange(float dis) 
    {
        // Outside mission mode the end point is 0 and this divides by zero.
        float value = Mathf.Clamp01(dis / gameData.nextEndPointPosition);
        uiSlide.value = value;
    }

    void Gameinit() 
    {
        if (MGameMain.GetInstance().gameType == MGameType.MissionMode) 
        {
            endpointSprite.spriteName = "dis_note";
            endpointSprite.MakePixelPerfect();
        }
    }

    void Hide() {
        myGameObject.SetActive(false);
    }

    void Show() {
        myGameObject.SetActive(true);
    }

}
