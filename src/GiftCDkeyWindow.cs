/*
 * Window for entering a gift redemption code. The input is single-line and pre-filled from the
 * cdkey label, and both keypad Enter and a typed newline run GetGiftUseKey.
 */
using System.Collections;
using static Config;
using UnityEngine;

public class GiftCDkeyWindow : Window
{
    public UILabel error_info;
    public UILabel cdkey;
    public UIInput mInput;

    private WindowManager wMgr;

    // Use this for initialization
    protected override void OnStart()
    {

        base.OnStart();
        mInput.label.maxLineCount = 1;
        mInput.value = cdkey.text;
        wMgr = WindowManager.GetInstance();
    }

    public override void Open()
    {
        base.Open();
    }

    public override void CloseSelf()
    {
        base.CloseSelf();
    }

    public override bool BeginClose()
    {
        return base.BeginClose();
    }

    public override void Close()
    {
        base.Close();
    }

    public void GetGiftUseKey()
    {
        // Any input shorter than characterLimit, including an empty one, shows the format alert
        // first. The empty check below therefore only matters when characterLimit is 0.
        if (mInput.value.Length < mInput.characterLimit)
        {
            wMgr.OpenWindow(WindowKey.ALERT, new ArrayList() { "兑换码格式错误" });
            return;
        }

        if (wMgr.IsLoading() || string.IsNullOrEmpty(mInput.value))
        {
            return;
        }

        mInput.isSelected = false;
    }

    public void Change()
    {
        string str = mInput.value;
        if (str.Contains("\n"))
        {
            // Drops the last character, which assumes the newline was typed at the end of the
            // text.
            mInput.value = str.Remove(str.Length - 1);
            GetGiftUseKey();
        }
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.KeypadEnter))
        {
            GetGiftUseKey();
        }
    }
}
