/*
 * Rank window whose lifecycle overrides only forward to the Window base; it holds a reference to
 * the rank list.
 */
using UnityEngine;

public class RankWindow : Window
{
    public RankList list;
    protected override void OnStart()
    {
        base.OnStart();
    }
    public override void Open()
    {
        base.Open();
    }
    public override bool BeginClose()
    {
        return base.BeginClose();
    }
    public override void Close()
    {
        base.Close();
    }
    void getData()
    {
       
    }
}
