/*
 * Counts down the fight time when the game starts. It shows the remaining fraction on a bar and as
 * minutes:seconds text, and stops when the time reaches zero.
 */
using UnityEngine;

public class PguiDokoTimer : MonoBehaviour 
{
    public UISprite progressBar;
    public UILabel timeshow;

    private float surplusTime;
    private float totalTime;
    private bool startedTimer;

    void Awake()
    {
        GameEventCanter.GetInstance().Event_MGame_GameStart += OnGameStart;
    }

    void OnDestroy()
    {
        GameEventCanter.GetInstance().Event_MGame_GameStart -= OnGameStart;

    }

    public void StarTimer( float time )
    {
        surplusTime  = time;
        totalTime    = time;
        startedTimer = true;
    }

    void Update()
    {
        if (startedTimer)
        {
            // Clamping at 0 lets the exact-zero check below end the countdown.
            surplusTime          = Mathf.Max(surplusTime-Time.deltaTime, 0);
            progressBar.fillAmount = surplusTime/totalTime;
            // Seconds are not zero-padded, so 125.7 shows "2:5".
            timeshow.text        = ( (int)surplusTime / 60 ).ToString() + ':' + ( (int)surplusTime % 60 ).ToString();

            if (surplusTime == 0)
            {
                startedTimer = false;
            }
        }
    }

    void OnGameStart()
    {
        StarTimer( GameData.GetInstance().fightMaxTime );
    }
}
