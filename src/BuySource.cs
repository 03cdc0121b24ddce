/*
 * Alert-box callback for buying. When option 1 is chosen, it waits 0.3 s and then opens the SOURCE
 * window on the tab that matches the stored command.
 */
using UnityEngine;
using System.Collections;

public class BuySource : AlertBoxMessageCallBack
{
    MonoBehaviour _main;
    AutoSetButtonLogic.COMMAND _source_type;

    public BuySource(MonoBehaviour main, AutoSetButtonLogic.COMMAND source_type)
    {
        _main = main;
        _source_type = source_type;
    }

    public void OnMessage(int selected)
    {
        // Any other selection closes the alert without further action.
        if (selected == 1)
        {
            // The delay runs as a coroutine on _main, so it stops if that object is deactivated or
            // destroyed before 0.3 s pass.
            _main.StartCoroutine(DelayFunction.Invoke(0.3f, delegate
            {
                WindowManager winMgr = WindowManager.GetInstance();

                // Commands other than the three buy kinds open nothing.
                switch(_source_type)
                {
                case AutoSetButtonLogic.COMMAND.ENERGY_BUY:
                    // The number passed to SOURCE picks the tab: 2 energy, 1 coins, 0 diamonds.
                    winMgr.OpenWindow(Config.WindowKey.SOURCE, new ArrayList { 2 }, true);
                    break;
                case AutoSetButtonLogic.COMMAND.COIN_BUY:
                    winMgr.OpenWindow(Config.WindowKey.SOURCE, new ArrayList { 1 }, true);
                    break;
                case AutoSetButtonLogic.COMMAND.DIAMOND_BUY:
                    winMgr.OpenWindow(Config.WindowKey.SOURCE, new ArrayList { 0 }, true);
                    break;
                }
            }));

           
        }
    }
}
