/*
 * Pause button for a running game: a click plays a sound and raises the GamePause event, whose
 * handler opens a pause screen unless in test mode, already paused, after the role has died or
 * while the button is inactive. The screen is loaded from Resources, parented under the GUI panel
 * and given a random pause text, then time, the game and the music are paused. Quitting ends the
 * game; otherwise a countdown near the player must finish before time resumes.
 */
using UnityEngine;

public class PuiExitButton : MonoBehaviour
{
    public PauseNumber countdown;
    public string pausescreenPath;

    private bool countdowning = false;
    bool pausing = false;
    GameObject cacheGameObect;

    void Awake()
    {
        cacheGameObect = gameObject;
    }

    private void Start()
    {
        GameEventCanter.GetInstance().Event_MGame_GamePause += OnGamePause;
        GameEventCanter.GetInstance().Event_MGame_GUI_ChangePauseButtonVisble += ChangeVisble;
        // Subscriptions are made before hiding, so ChangeVisble can still show the inactive
        // button.
        gameObject.SetActive(false);
    }

    private void OnDestroy()
    {
        GameEventCanter.GetInstance().Event_MGame_GamePause -= OnGamePause;
        GameEventCanter.GetInstance().Event_MGame_GUI_ChangePauseButtonVisble -= ChangeVisble;
    }

    private void ChangeVisble(bool visble)
    {
        cacheGameObect.SetActive(visble);
    }

    public void OnButtonClick_Exit()
    {
        AudioManager.Instance().Play(AudioIDManager.Single.clickBottonAudio);
        GameEventCanter.GetInstance().TriggerEvent_MGame_GamePause();
    }



    private void OnGamePause()
    {
        if (MainTest.IsTest)
        {
            return;
        }

        // A timeScale of 0 means the game is already stopped, so no second pause screen opens.
        if (Time.timeScale == 0f) return;
        if (MGameMain.GetInstance().CurrentRoleDie) return;
        if (!cacheGameObect.activeInHierarchy) return;

        // Pausing during the resume countdown cancels it before a new pause screen appears.
        if (countdowning)
        {
            countdown.StopCountdown();
            countdowning = false;
        }

        PguiPauseScreen pauseScreenPrefab = Resources.Load<PguiPauseScreen>(pausescreenPath);
        PguiPauseScreen pauseScreen = Instantiate(pauseScreenPrefab) as PguiPauseScreen;

        Transform pst = pauseScreen.transform;
        pst.parent = MGameMain.GetInstance().guiPanel.transform;
        pst.localPosition = Vector3.zero;
        pst.localScale = Vector3.one;

        pauseScreen.Event_Click += OnMessage;

        // Integer Random.Range excludes its upper bound, so any entry can be picked; pauseContents
        // must not be empty.
        pauseScreen.SetContentText(GameData.GetInstance().pauseContents[UnityEngine.Random.Range(0, GameData.GetInstance().pauseContents.Length)]);

        Time.timeScale = 0f;
        MGameMain.GetInstance().IsGamePause = true;
        MGameMain.GetInstance().ChangeBgMusicPause(true);
    }
    private void OnMessage(int selected)
    {
        MGameMain.GetInstance().ChangeBgMusicPause(false);

        // Choice 1 restores normal speed and ends the game; any other value starts the countdown
        // and leaves time frozen until OnCountdownOver.
        if (selected == 1)
        {
            Time.timeScale = 1f;
            MGameMain.GetInstance().MGameOver();
        }
        else
        {
            countdowning = true;

            Vector3 playerMainPos = MGameMain.GetInstance().Player.GetPosition();
            // The countdown sits 100 units right of the player and above its scaled height, e.g.
            // player at (200, 300), height 80 and lossyScale.y 1 give (300, 410).
            Vector2 pos = new Vector2(playerMainPos.x + 100, playerMainPos.y + (MGameMain.GetInstance().Player.height + 30) * MGameMain.GetInstance().Player.transform.lossyScale.y);

            countdown.StartCountdown(pos, OnCountdownOver);
        }
    }

    private void OnCountdownOver()
    {
        Time.timeScale = 1f;
        countdowning = false;
        MGameMain.GetInstance().IsGamePause = false;
    }

    #region 控制器

    /// <summary>
    /// Only "start" acts, doing the same as a button click; the other keys do nothing.
    /// </summary>
    private void OnTORLANIXCtrlButtonClick(string key)
    {
        switch (key)
        {
            case "keya": break;
            case "keyb": break;
            case "start":
                OnButtonClick_Exit();
                break;
        }
    }
    #endregion
}
