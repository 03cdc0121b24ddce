/*
 * Runs a scripted tutorial described by a JSON string that holds a list of steps and a list of
 * book positions. Each step has one trigger condition and a list of orders. The constructor parses
 * the book positions, parses the first step, creates the tutorial GUI and subscribes to input
 * events. NewbieUpdate is called every frame: it fires due delayed actions measured in real time
 * and, once GuideGo has been called, spawns books as the run nears them and checks distance and
 * time triggers. Key and click triggers arrive through the input events. Firing a step runs its
 * orders, each now or after its delay, and then parses the next step; after the last step,
 * guideOver ends all triggering.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class NewbieGuide
{
    /// <summary>
    /// 教学过程在Json文件中被拆分成一个一个的小步骤（步骤中描述了教学在什么时机如何执行）
    /// </summary>
    private JSONArray stateJsonArray = null;
    /// <summary>
    /// Index of the step LoadNextState will read next; after step k has been loaded it holds k+1.
    /// </summary>
    private int nextStateIndex = 0;

    // 延时执行的函数
    private struct InvokeFunction
    {
        /// <summary>
        /// Remaining seconds before func runs, counted down in NewbieUpdate.
        /// </summary>
        public float invokeTime;

        public System.Action func;

        public InvokeFunction(float t, System.Action f)
        {
            invokeTime = t;
            func = f;
        }
    }
    /// <summary>
    /// Pending delayed actions. Because InvokeFunction is a struct, NewbieUpdate copies an entry
    /// out, edits it and writes it back.
    /// </summary>
    private List<InvokeFunction> invokeFunctions = null;
    /// <summary>
    /// realtimeSinceStartup at the previous NewbieUpdate. Delays count in real time, so they keep
    /// running while a game order has set Time.timeScale to 0.
    /// </summary>
    private float lastFrameRealTime = 0;

    private PguiTutorials tutorialsGUI = null;

    // 引导（目的是左下角那只章鱼）计时器，基于游戏实际执行时间计算
    private float guideTimer = 0;

    // 延时关闭“点击屏幕”
    private bool banClickSreen = false;

    // 是否开始引导
    private bool guideStarded = false;
    /// <summary>
    /// Set when LoadNextState runs past the last step. After that, NewbieUpdate skips the state
    /// machine and the input handlers return at once.
    /// </summary>
    private bool guideOver = false;

    // 书本摆放
    private int nextBookIndex = 0;
    /// <summary>
    /// Book positions from the JSON, in order. x is in run-distance units and is turned into a
    /// local x when the book is spawned.
    /// </summary>
    private Vector2[] booksPostions = null;

    // 触发条件枚举
    private enum TriggerType { distance, click, keyDown, keyUp, time }
    private TriggerType currectTriggerType = TriggerType.distance;
    /// <summary>
    /// Slot 0 holds the distance, the key code (0 for the jump key, 1 otherwise) or the seconds. A
    /// click step reads none and leaves the previous array unchanged.
    /// </summary>
    private float[] currectTriggerPrams = null;

    private enum OrderType
    {
        game, button, buttonTip, role, showBestGrip,
        showExample, closeAllTips, highlight, label, dialog, click
    }
    /// <summary>
    /// Parallel arrays indexed by the order's position in the current step. For every recognised
    /// order type, slot 0 of its parameters is the delay.
    /// </summary>
    private OrderType[] willExecuteOders = null;
    private float[][] willExecuteOrderPrams = null;
    private string[] willExecuteOdersLabel = null;  // 只有类型为Lablel的指令会使用它

    // 引用游戏核心对象
    private MGameMain gameMain = null;
    private MGameFlow gameFlow = null;
    private GameData gameData = null;

    public NewbieGuide(string jsonStr)
    {
        JSONNode root = JSONNode.Parse(jsonStr);

        // 将教学过程拆分成步骤（JSON）
        stateJsonArray = root["步骤"].AsArray;

        // 摆放书本
        JSONArray bookArray = root["摆放书本"].AsArray;

        // Starts empty, so a first step with a click trigger, which reads no parameter, still has
        // an array.
        currectTriggerPrams = new float[0];

        gameMain = MGameMain.GetInstance();
        gameFlow = gameMain.gameFlow;
        gameData = GameData.GetInstance();

        invokeFunctions = new List<InvokeFunction>();
        // Baseline for NewbieUpdate's first elapsed-time measurement.
        lastFrameRealTime = Time.realtimeSinceStartup;

        LoadBooksConfig(bookArray); // 摆放小书
        // Only parses the first step; no orders run until its trigger fires, so the GUI can be
        // created afterwards.
        LoadNextState();            // 开始执行引导
        InitTutorialGUI();          // 初始化引导GUI

        // 添加相应事件，用于触发一些命令
        GameInput.GetInstance().Event_KeyDown += OnBunttonDown;
        GameInput.GetInstance().Event_KeyUp += OnButtonUp;
        GameInput.GetInstance().Event_ScreenClick += OnScreenClick;
    }

    /// <summary>
    /// Releases the step data and unsubscribes from input. The check handles the case where the
    /// input instance is already gone.
    /// </summary>
    public void Destroy()
    {
        stateJsonArray = null;
        currectTriggerPrams = null;

        willExecuteOders = null;
        willExecuteOrderPrams = null;
        willExecuteOdersLabel = null;

        gameMain = null;
        gameFlow = null;

        // 注销控制事件
        if (GameInput.GetInstance() != null)
        {
            GameInput.GetInstance().Event_KeyDown -= OnBunttonDown;
            GameInput.GetInstance().Event_KeyUp -= OnButtonUp;
            GameInput.GetInstance().Event_ScreenClick -= OnScreenClick;
        }
    }

    /// <summary>
    /// 执行指令上执行延时调用
    /// </summary>
    private void Invoke(float t, System.Action fun)
    {
        if (t == 0) fun();
        else if (t > 0) invokeFunctions.Add(new InvokeFunction(t, fun));
    }

    /// <summary>
    /// 必须在外部Update调用
    /// </summary>
    public void NewbieUpdate()
    {
        // 执行添加进去的延时函数
        float nowFrameTime = Time.realtimeSinceStartup;
        // Real seconds elapsed since the previous call.
        float subTimer = nowFrameTime - lastFrameRealTime;
        lastFrameRealTime = nowFrameTime;
        // Walks backwards so RemoveAt does not shift entries that have not been visited yet. An
        // entry set to 0.5 s with 0.2 s frames goes to 0.3, then 0.1, then -0.1, and runs on the
        // third call.
        for (int i = invokeFunctions.Count - 1; i >= 0; --i)
        {
            InvokeFunction tmp = invokeFunctions[i];
            tmp.invokeTime -= subTimer;
            if (tmp.invokeTime <= 0)
            {
                tmp.func();
                invokeFunctions.RemoveAt(i);
            }
            else
            {
                invokeFunctions[i] = tmp;
            }
        }

        // 引导状态机
        if (guideStarded && !guideOver)
        {
            // 计算引导时间
            guideTimer += Time.deltaTime;

            // 书本处理
            if (nextBookIndex < booksPostions.Length && booksPostions[nextBookIndex].x < gameData.RunedDistance + 1500f)
            {
                ItemBase b = (ItemBase)ObjectFactory.CreateObject(gameMain.resourcesLoader.GetTutorialsTips(), gameMain.elementContainer);
                Transform bTrans = b.transform;
                bTrans.localScale = Vector3.one;
                float xPos = booksPostions[nextBookIndex].x - gameData.RunedDistance;
                bTrans.localPosition = new Vector3(xPos, booksPostions[nextBookIndex].y);
                b.isStageItem = true;

                // 小书添加到移动队列
                gameFlow.AddElementOnMoveList(b);
                ++nextBookIndex;
            }

            // 根据触发条件要求
            switch (currectTriggerType)
            {
                case TriggerType.distance:
                    // Progress is the distance on the current stage plus the player's x, compared
                    // against the step's threshold.
                    float nowScore = gameFlow.GetDistanceOnCurrectStage() + gameMain.Player.GetPosition().x;
                    if (nowScore >= currectTriggerPrams[0])
                    {
                        // Loading the next step here means at most one distance or time step fires
                        // per frame.
                        TriggerCurrentState();
                    }
                    break;
                case TriggerType.time:
                    if (guideTimer >= currectTriggerPrams[0])
                    {
                        TriggerCurrentState();
                    }
                    break;
            }
        }
    }

    public void GuideGo()
    {
        guideStarded = true;
    }

    private void OnBunttonDown(int key)
    {
        if (guideOver) return;
        // The key is compared with the stored code, which is 0 for the jump key and 1 for any
        // other.
        if (currectTriggerType == TriggerType.keyDown && key == currectTriggerPrams[0])
        {
            TriggerCurrentState();
        }
    }
    private void OnButtonUp(int key)
    {
        if (guideOver) return;
        if (currectTriggerType == TriggerType.keyUp && key == currectTriggerPrams[0])
        {
            TriggerCurrentState();
        }
    }
    private void OnScreenClick()
    {
        if (guideOver) return;
        // banClickSreen is set by click orders, so screen clicks can be ignored until a possibly
        // delayed order enables them again.
        if (currectTriggerType == TriggerType.click && !banClickSreen)
        {
            TriggerCurrentState();
        }
    }

    /// <summary>
    /// Parses one step into the trigger fields and the order arrays; it runs nothing. An
    /// unrecognised trigger name leaves the previous trigger in place.
    /// </summary>
    private void LoadNextState()
    {
        if (nextStateIndex < stateJsonArray.Count)
        {
            JSONNode state = stateJsonArray[nextStateIndex];

            // 读取触发条件
            JSONNode trigger = state["触发条件"];
            string triggerType = trigger["条件"].ToString();
            switch (triggerType)
            {
                case "距离":
                    currectTriggerType = TriggerType.distance;
                    currectTriggerPrams = new float[] { trigger["距离"].AsInt };
                    break;
                case "点击屏幕":
                    currectTriggerType = TriggerType.click;
                    break;
                case "按下按钮":
                    currectTriggerType = TriggerType.keyDown;
                    // The jump key maps to 0 and any other key to 1. The handlers compare incoming
                    // keys against the same codes, and ExecuteOrder casts them to ControlButton.
                    currectTriggerPrams = new float[] { (trigger["键"].ToString() == "跳" ? 0 : 1) };
                    break;
                case "松开按钮":
                    currectTriggerType = TriggerType.keyUp;
                    currectTriggerPrams = new float[] { (trigger["键"].ToString() == "跳" ? 0 : 1) };
                    break;
                case "时间":
                    currectTriggerType = TriggerType.time;
                    currectTriggerPrams = new float[] { trigger["时间"].AsFloat };
                    break;
            }

            // 读取指令
            JSONArray odersInfo = state["指令"].AsArray;
            // A step with no orders still advances when its trigger fires.
            int nums = odersInfo.Count;

            willExecuteOders = new OrderType[nums];
            willExecuteOrderPrams = new float[nums][];
            willExecuteOdersLabel = new string[nums];

            for (int i = 0; i < nums; ++i)
            {
                string odersType = odersInfo[i]["执行"].ToString();   // 执行对象
                switch (odersType)
                {
                    case "游戏":
                        willExecuteOders[i] = OrderType.game;
                        willExecuteOrderPrams[i] = new float[] {
                            odersInfo[i]["延时"].AsFloat,
                            (odersInfo[i]["状态"].ToString() == "暂停" ? 0 : 1)
                        };
                        break;
                    case "按钮":
                        willExecuteOders[i] = OrderType.button;
                        willExecuteOrderPrams[i] = new float[3];
                        willExecuteOrderPrams[i][0] = odersInfo[i]["延时"].AsFloat;

                        willExecuteOrderPrams[i][1] = (odersInfo[i]["键"].ToString() == "跳" ? 0 : 1);
                        // State codes: show 0, hide 1, take effect 2, and anything else 3.
                        // ExecuteOrder maps these to GUI button show, GUI button hide, unbanning
                        // the key and banning the key.
                        switch (odersInfo[i]["状态"].ToString())
                        {
                            case "显示":
                                willExecuteOrderPrams[i][2] = 0;
                                break;
                            case "隐藏":
                                willExecuteOrderPrams[i][2] = 1;
                                break;
                            case "生效":
                                willExecuteOrderPrams[i][2] = 2;
                                break;
                            default:
                                willExecuteOrderPrams[i][2] = 3;
                                break;
                        }
                        break;
                    case "按钮指示":
                        willExecuteOders[i] = OrderType.buttonTip;
                        willExecuteOrderPrams[i] = new float[3];
                        willExecuteOrderPrams[i][0] = odersInfo[i]["延时"].AsFloat;
                        willExecuteOrderPrams[i][1] = (odersInfo[i]["键"].ToString() == "跳" ? 0 : 1);
                        willExecuteOrderPrams[i][2] = (odersInfo[i]["状态"].ToString() == "显示" ? 0 : 1);

                        break;
                    case "操作主角":
                        willExecuteOders[i] = OrderType.role;
                        willExecuteOrderPrams[i] = new float[2];
                        willExecuteOrderPrams[i][0] = odersInfo[i]["延时"].AsFloat;
                        // Codes 0 to 2 map to jump, slide on and slide off. Any other state gives
                        // 3, which ExecuteOrder turns into Tutorials_QuickFall.
                        switch (odersInfo[i]["状态"].ToString())
                        {
                            case "跳":
                                willExecuteOrderPrams[i][1] = 0;
                                break;
                            case "蹲":
                                willExecuteOrderPrams[i][1] = 1;
                                break;
                            case "起":
                                willExecuteOrderPrams[i][1] = 2;
                                break;
                            default:
                                willExecuteOrderPrams[i][1] = 3;
                                break;

                        }
                        break;
                    case "最佳姿势":
                        willExecuteOders[i] = OrderType.showBestGrip;
                        willExecuteOrderPrams[i] = new float[] {
                            odersInfo[i]["延时"].AsFloat,
                            (odersInfo[i]["状态"].ToString() == "显示" ? 0:1)
                        };
                        break;
                    case "教学示图":
                        willExecuteOders[i] = OrderType.showExample;
                        willExecuteOrderPrams[i] = new float[] {
                            odersInfo[i]["延时"].AsFloat,
                            (odersInfo[i]["状态"].ToString() == "显示" ? 0:1),
                            odersInfo[i]["动编ID"].AsInt,
                        };

                        break;
                    case "关闭所有提示":
                        willExecuteOders[i] = OrderType.closeAllTips;
                        willExecuteOrderPrams[i] = new float[] {
                            odersInfo[i]["延时"].AsFloat,
                        };
                        break;
                    case "突出重点":
                        willExecuteOders[i] = OrderType.highlight;
                        willExecuteOrderPrams[i] = new float[] {
                            odersInfo[i]["延时"].AsFloat,
                            odersInfo[i]["x"].AsFloat,
                            odersInfo[i]["y"].AsFloat,
                            odersInfo[i]["宽"].AsFloat,
                            odersInfo[i]["高"].AsFloat
                        };
                        break;
                    case "文字":
                        willExecuteOders[i] = OrderType.label;
                        // Twelve slots: delay, show flag, x, y, font size, text RGB, outline flag
                        // (0 means on), and outline RGB. The text itself goes into
                        // willExecuteOdersLabel.
                        willExecuteOrderPrams[i] = new float[] {
                            odersInfo[i]["延时"].AsFloat,
                            (odersInfo[i]["状态"].ToString() == "显示" ? 0:1),
                            odersInfo[i]["x"].AsFloat,
                            odersInfo[i]["y"].AsFloat,
                            odersInfo[i]["字大小"].AsInt,
                            odersInfo[i]["字颜色"][0].AsInt,
                            odersInfo[i]["字颜色"][1].AsInt,
                            odersInfo[i]["字颜色"][2].AsInt,
                            (odersInfo[i]["描边"].ToString() == "是" ? 0 : 1),
                            odersInfo[i]["描边颜色"][0].AsInt,
                            odersInfo[i]["描边颜色"][1].AsInt,
                            odersInfo[i]["描边颜色"][2].AsInt
                        };
                        willExecuteOdersLabel[i] = odersInfo[i]["内容"].ToString();
                        break;
                    case "对话框":
                        willExecuteOders[i] = OrderType.dialog;
                        willExecuteOrderPrams[i] = new float[] {
                            odersInfo[i]["延时"].AsFloat,
                            (odersInfo[i]["状态"].ToString() == "显示" ? 0:1),
                            odersInfo[i]["x"].AsFloat,
                            odersInfo[i]["y"].AsFloat,
                            odersInfo[i]["宽"].AsFloat,
                            odersInfo[i]["高"].AsFloat,
                        };
                        break;
                    case "点击":
                        willExecuteOders[i] = OrderType.click;
                        // 0 enables screen clicks, and any other state disables them.
                        willExecuteOrderPrams[i] = new float[] {
                            odersInfo[i]["延时"].AsFloat,
                            (odersInfo[i]["状态"].ToString() == "生效" ? 0:1),
                        };
                        break;
                }
            }
            ++nextStateIndex;
        }
        else
        {
            guideOver = true;
        }
    }


    /// <summary>
    /// 时机成熟，执行指令
    /// </summary>
    private void ExecuteOrder(OrderType type, float[] parms, string text)
    {
        // Each case reads its parameters into locals that the delegate captures, then hands the
        // action to Invoke to run now or after the delay.
        switch (type)
        {
            case OrderType.game:
                // 0 pauses by setting timeScale to 0, and anything else sets it to 1. Since delays
                // use real time, a delayed resume still fires while the game is paused.
                bool tmpBool = (parms[1] == 0);
                Invoke(parms[0], delegate
                {
                    if (tmpBool)
                        Time.timeScale = 0;
                    else
                        Time.timeScale = 1;
                });
                break;

            case OrderType.button:
                int tmpType = (int)parms[2];
                // Any value other than 0 becomes ControlButton 1.
                ControlButton tmpKey = (ControlButton)(parms[1] == 0 ? 0 : 1);
                Invoke(parms[0], delegate
                {
                    switch (tmpType)
                    {
                        case 0:
                            GameEventCanter.GetInstance().TriggerEvent_Mgame_GUI_ControlButtonActive(true, tmpKey);
                            break;
                        case 1:
                            GameEventCanter.GetInstance().TriggerEvent_Mgame_GUI_ControlButtonActive(false, tmpKey);
                            break;
                        case 2:
                            gameMain.Player.SetKeyBanState(tmpKey, false);
                            break;
                        case 3:
                            gameMain.Player.SetKeyBanState(tmpKey, true);
                            break;
                    }
                });
                break;

            case OrderType.buttonTip:
                bool tmpBool2 = parms[2] == 0;
                ControlButton tmpKey2 = (ControlButton)(parms[1] == 0 ? 0 : 1);
                Invoke(parms[0], delegate
                {
                    if (tmpBool2)
                        tutorialsGUI.ShowButtonArrow(tmpKey2);
                    else
                        tutorialsGUI.HideButtonArrow();
                });
                break;

            case OrderType.role:
                int tmpState = (int)parms[1];
                Invoke(parms[0], delegate
                {
                    switch (tmpState)
                    {
                        case 0:
                            gameMain.Player.Jump();
                            break;
                        case 1:
                            gameMain.Player.Tutorials_Slide(true);
                            break;
                        case 2:
                            gameMain.Player.Tutorials_Slide(false);
                            break;
                        case 3:
                            gameMain.Player.Tutorials_QuickFall();
                            break;
                    }
                });
                break;

            case OrderType.showBestGrip:
                bool tmpBool3 = parms[1] == 0;
                Invoke(parms[0], delegate
                {
                    if (tmpBool3)
                        tutorialsGUI.ShowBestGrip();
                    else
                        tutorialsGUI.CloseTips();
                });
                break;

            case OrderType.showExample:
                bool tmpBool4 = parms[1] == 0;
                int tmpIndex = (int)parms[2];
                Invoke(parms[0], delegate
                {
                    if (tmpBool4)
                        tutorialsGUI.ShowExample(tmpIndex);
                    else
                        tutorialsGUI.CloseTips();
                });
                break;

            case OrderType.closeAllTips:
                Invoke(parms[0], delegate { tutorialsGUI.CloseTips(); });
                break;

            case OrderType.highlight:
                // The slots are x, y, width and height, in that order.
                Rect tmpRect = new Rect(parms[1], parms[2], parms[3], parms[4]);
                Invoke(parms[0], delegate { tutorialsGUI.ShowHighlight(tmpRect); });
                break;


            case OrderType.label:
                bool tmpBool5 = parms[1] == 0 ? true : false;
                string tmpStr = text;
                Vector2 tmpPos = new Vector2(parms[2], parms[3]);
                // A font size of 0 falls back to 36.
                int tmpFontSize = (int)(parms[4] == 0 ? 36 : parms[4]);
                // Colours are built from byte channels with alpha fixed at 255.
                Color tmpFontColor = (Color)new Color32((byte)parms[5], (byte)parms[6], (byte)parms[7], (byte)255);
                bool tmpOutline = parms[8] == 0 ? true : false;
                Color tmpOutlineColor = (Color)new Color32((byte)parms[9], (byte)parms[10], (byte)parms[11], (byte)255);
                Invoke(parms[0], delegate
                {
                    if (tmpBool5)
                        tutorialsGUI.ShowLabel(tmpStr, tmpPos, tmpFontSize, tmpFontColor, tmpOutline, tmpOutlineColor);
                    else
                        tutorialsGUI.HideLabel();
                });
                break;


            case OrderType.dialog:
                bool tmpBool6 = parms[1] == 0 ? true : false;
                Vector2 tmpPos3 = new Vector2(parms[2], parms[3]);
                Vector2 tmpSize = new Vector2(parms[4], parms[5]);
                Invoke(parms[0], delegate
                {
                    if (tmpBool6)
                        tutorialsGUI.ShowDialogBox(tmpPos3, tmpSize);
                    else
                        tutorialsGUI.HideDialogBox();
                });
                break;

            case OrderType.click:
                bool tmpBool7 = parms[1] == 0 ? true : false;
                Invoke(parms[0], delegate
                {
                    // An order that enables clicks clears the ban, and any other click order sets
                    // it.
                    banClickSreen = !tmpBool7;
                });
                break;
        }
    }

    /// <summary>
    /// 触发当前引导，并加载下一更引导
    /// </summary>
    private void TriggerCurrentState()
    {
        // Runs the orders before loading the next step, because LoadNextState replaces these
        // arrays.
        for (int i = 0; i < willExecuteOders.Length; ++i)
        {
            ExecuteOrder(willExecuteOders[i], willExecuteOrderPrams[i], willExecuteOdersLabel[i]);
        }

        LoadNextState();
    }

    /// <summary>
    /// 摆放小书
    /// </summary>
    private void LoadBooksConfig(JSONArray bookArray)
    {
        // Reads each book's x and y. An empty list means no books are spawned.
        booksPostions = new Vector2[bookArray.Count];
        for (int i = 0; i < booksPostions.Length; ++i)
        {
            booksPostions[i] = new Vector2(bookArray[i]["x"].AsFloat, bookArray[i]["y"].AsFloat);
        }
        nextBookIndex = 0;
    }

    private void InitTutorialGUI()
    {
        // Loads the GUI prefab from the path on gameMain, parents it to the GUI panel, and resets
        // its scale and position.
        tutorialsGUI = GameObject.Instantiate(Resources.Load<PguiTutorials>(gameMain.tutorialGuiPath)) as PguiTutorials;
        Transform tutorTrans = tutorialsGUI.transform;
        tutorTrans.parent = gameMain.guiPanel.transform;
        tutorTrans.localScale = Vector3.one;
        tutorTrans.localPosition = Vector3.zero;
    }
}
