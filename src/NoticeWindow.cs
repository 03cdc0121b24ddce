/*
 * Notice window; Open(parmas) requires its first parameter to be a string, and every other
 * override just forwards to Window.
 */
using UnityEngine;
using System.Collections;

public class NoticeWindow : Window {

    protected override void OnStart()
    {
        base.OnStart();
    }
    public override void Open()
    {
        base.Open();
    }
    public override void Open(ArrayList parmas)
    {
        base.Open(parmas);
        string content = (string)parmas[0];
        
    }
    public override bool BeginClose()
    {
        return base.BeginClose();
    }
    public override void Close()
    {
        base.Close();
    }

}
