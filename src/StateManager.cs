/*
 * Unity component that runs the screen flow by keeping one live state object, destroying it on
 * each state change and parenting the replacement under a scaled or unscaled root chosen by the
 * config table. Awake registers the static instance and sets up the window manager and music
 * player, and Start then opens the login state. Update turns Escape or Home into a pause event
 * during the core game and a native exit call anywhere else.
 */
using UnityEngine;
using System.Collections;

public class StateManager : MonoBehaviour {

    private int _state;//当前状态
    private Config _cfg;
    private GameObject _currentState;//当前界面内容
    private static StateManager _instance;
    private XLSystem _sys;
    public Transform no_scale_root ;
    public AudioSource audioplayer ;

    public TextAsset textAsset; 
    public WindowManager winMgr;
    public Transform root;

    public static StateManager GetInstance()
    {
        return _instance;
    }

    void Awake()
    {
        // Caps rendering at 60 frames per second.
        Application.targetFrameRate = 60;
        _cfg = Config.Instance;
        // GetInstance returns null until Awake has run.
        _instance = this;
        winMgr.Init() ;
        SoundManager.Instance.InitMusicPlayer(audioplayer) ;
    }

    void Start()
    {
        ChangeState(Config.State.LOGIN);
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Home))
        {
            // Only the core game state pauses; any other state asks the native side to exit.
            if (_state == (int)Config.State.GAME_CORE)
            {
                //游戏暂停
                GameEventCanter.GetInstance().TriggerEvent_MGame_GamePause();
            }
            else
            {
                IPAScript.GetInstance().JNIMethod("ExitGame");
            }
        }
    }

    public GameObject GetStateObject(Config.State state)
    {
        // Instantiates a state's prefab without making it current; ChangeState with the object
        // adopts it later.
        return (GameObject)GameObject.Instantiate(Resources.Load(_cfg.gui_perfab[(int)state]));
    }
    /// <summary>
    /// 已经创建过的界面使用.
    /// </summary>
    public void ChangeState(Config.State state, GameObject go)
    {
        _state = (int)state;
        // Unity's Destroy is deferred to the end of the frame, so the old screen lingers until
        // then.
        if (_currentState != null)
            GameObject.Destroy(_currentState);
        _currentState = go;

        initState() ;
    }

    public void ChangeState(Config.State state)
    {
        _state = (int)state ;

        if (_currentState != null)
        {
            GameObject.Destroy(_currentState) ;
        }
        _currentState = (GameObject)GameObject.Instantiate(Resources.Load(_cfg.gui_perfab[_state]));        
        initState() ;
    }
    
    /// <summary>
    /// 进入新的状态并传输N个参数(游戏状态).传参变量需要自己定义在新增状态的class类里,类型在Macro定义
    /// </summary>
    public void ChangeStateWithData(Config.State state, ArrayList parma)
    {
        _state = (int)state;
        
        GameObject go = (GameObject)GameObject.Instantiate(Resources.Load(_cfg.gui_perfab[_state]));
        ((IState)go.GetComponent(typeof(IState))).initWithData(parma);

        if (_currentState != null)
            GameObject.Destroy(_currentState);

        _currentState = go;
        initState() ;
    }

    private void initState()
    {
        Transform tfm = _currentState.transform ;
        // When the state's flag is set, the screen goes under root at unit scale; otherwise it
        // goes under no_scale_root with root's scale copied, so both look the same size.
        if(_cfg.gui_reset_scale[_state]){
            tfm.parent = root;
            tfm.localScale = new Vector3(1, 1, 1);
        }else{
            tfm.parent = no_scale_root ;
            tfm.localScale = root.transform.localScale ;
        }

        tfm.localPosition = new Vector3(0, 0, 0);



    }

    

    public GameObject GetCurrentStateContent()
    {
        return _currentState;
    }

    public int GetCurrentState()
    {
        return _state;
    }

    public void EnableNetHeart()
    {
        // netHeart first runs after 10 seconds and then every 10 seconds until DisableNetHeart
        // cancels it.
        InvokeRepeating("netHeart", 10, 10);
    }

    public void DisableNetHeart()
    {
        CancelInvoke("netHeart");
    }

    void netHeart()
    {
    }

    public class GameExit : AlertBoxMessageCallBack
    {
        public void OnMessage(int selected)
        {
            // Only choice 1 quits; any other choice closes the box without quitting.
            if (selected == 1)
            {
                Application.Quit();
            }
        }
    }

}
