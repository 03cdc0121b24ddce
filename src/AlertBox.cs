/*
 * Shows a message with cancel and confirm buttons and reports the user's choice once. Open reads
 * the text and an optional handler from the parameter list. Each button sets a result code and
 * then calls callclose, which notifies the handler and closes the window.
 */
using System.Collections;
using static Config;
using UnityEngine;

public class AlertBox : Window
{
    public UnityEngine.GameObject btn_cancel;
    public UnityEngine.GameObject btn_sure;
    public UnityEngine.GameObject btn_ok;
    public UILabel alert_content;
    public bool is_show;

    private AlertBoxMessageCallBack onselected;
    private int msgid;
    private int longindex;
    private bool selected;
    private WindowManager.WindowHandle callback = null;

    // Use this for initialization
    void Start()
    {
    }

    /// <summary>
    /// parmas[0] must be the message string. Index 1, if present, is the selection handler and
    /// index 2 a window handle, so a one-item list gives a plain alert with no callback.
    /// </summary>
    public override void Open(ArrayList parmas)
    {
        base.Open(parmas);
        alert_content.text = (string)parmas[0];

        if (parmas.Count > 2)
        {
            callback = (WindowManager.WindowHandle) parmas[2];
        }

        if (parmas.Count > 1)
        {
            onselected = (AlertBoxMessageCallBack)parmas[1];
        }
    }

    /*点击回调*/
    public void Cancel()
    {
        msgid = 0;
        callclose();
    }

    public void Sure()
    {
        msgid = 1;
        callclose();
    }

    public void OK()
    {
        msgid = 1;
        callclose();
    }

    /// <summary>
    /// The selected flag lets only the first click count, so the handler gets exactly one code: 0
    /// for Cancel, or 1 for Sure or OK.
    /// </summary>
    private void callclose()
    {
        if (selected)
        {
            return;
        }

        selected = true;

        if (onselected != null)
        {
            onselected.OnMessage(msgid);
        }

        CloseSelf();
    }
}
