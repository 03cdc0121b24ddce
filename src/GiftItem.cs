/*
 * One row of the gift list. ResetData stores the row's index and ID, and Update shows background
 * frame id - 200, so ID 203 shows frame 3. ChooseGift sends the row index to the current window if
 * that window has a PromotionWindow component.
 */
using UnityEngine;

public class GiftItem : UIListitem
{
    public XNSprite btn;

    private int bg_index;
    private int index;
    private int id;
    private string key;

    void Update()
    {
        if (btn.SequenceFrame != bg_index)
        {
            btn.SequenceFrame = bg_index;
        }
    }

    public void ResetData(int index, int id, string key)
    {
        this.index = index;
        this.id = id;
        this.key = key;
        bg_index = id - 200;
    }

    public void ChooseGift()
    {
        PromotionWindow ins = WindowManager.GetInstance().GetCurrentWindowInstance().GetComponent<PromotionWindow>();
        if (ins != null)
        {
            ins.SelectGift(index);
        }
    }
}
