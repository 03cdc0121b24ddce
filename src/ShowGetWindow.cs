/*
 * Shows gained items as icons with counts, one icon slot per entry. Open(parmas) takes the entry
 * count followed by resource and count pairs, and Update keeps each icon's action in step with its
 * stored resource.
 */
using UnityEngine;
using System.Collections;

public class ShowGetWindow : Window
{

    public XNSprite[] show_icons;
    public UILabel[] show_count;
    int[] show_actions = new int[0];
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

    public override void Open(ArrayList parmas)
    {
        base.Open(parmas);

        // Layout is [count, r0, c0, r1, c1, ...]. Entry i reads index i*2+1 and the index after
        // it, so a count of 2 reads indices 1 to 4. Slots beyond count are left as they were.
        int count = (int)parmas[0];
        show_actions = new int[count];
        bool ischange_icon = GiftRefreshConfig.Single.change_icon;
        for (int i = 0; i < count; ++i)
        {
            show_icons[i].gameObject.SetActive(true);
            show_count[i].gameObject.SetActive(true);
            int j = i * 2 + 1;
            int resource = (int)parmas[j];

            // With change_icon set, resources 0 and 2 swap icons; every other resource keeps its
            // own.
            int temp;
            if (ischange_icon)
            {
                if (resource == 0)
                    temp = 2;
                else if(resource == 2)
                    temp = 0;
                else
                    temp = resource;
            }
            else
            {
                temp = resource;
            }
            show_actions[i] = temp;

            show_count[i].text = "x" + parmas[j + 1].ToString();
        }

        
    }

    /// <summary>
    /// Each shown icon is updated with its own entry's resource.
    /// </summary>
    public void Update()
    {
        for (int i = 0; i < show_actions.Length; ++i)
        {
            if (show_icons[i].Action != show_actions[i])
            {
                show_icons[i].Action = show_actions[i];
            }
        }
    }
}
