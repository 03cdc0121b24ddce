/*
 * Turns a split payment reply into a success or failure report to MiddleApi. Field 0 is the pay
 * code, field 1 a mark compared with the fail and success marks, field 2 an optional integer and
 * field 3 an optional bill string.
 */
using System;

public class Recharge
{
	public Recharge ()
	{
	}

    static public void OnResult(string[] rstr, string goods_id, string fail_mark, string success_mark)
    {
        ExScript.DeviceLog("pay");
        if (rstr.Length > 1)
        {
            ExScript.DeviceLog("pay 1:"+rstr[1].Equals(fail_mark));
            string qqbill = string.Empty;
            if(rstr.Length > 3)
            {
                qqbill = rstr[3];
            }
            // A fail mark reports failure (code 1) with an empty bill string.
            if (rstr[1].Equals(fail_mark))
            {
                MiddleApi.callbacBuyMarketGoods(1, goods_id, string.Empty);
            }
            else
            {
                // Success needs field 1 to equal success_mark and, if present, field 2 to parse as
                // an integer. Example: "A,12.5,0" with success_mark "12.5" succeeds, while
                // "A,12.5,x" fails.
                bool is_check = rstr[1].Equals(success_mark);
                if(is_check && rstr.Length>2)
                {
                    try
                    {
                        int effectiveMinute = int.Parse(rstr[2]);
                    }
                    catch(System.FormatException)
                    {
                        is_check = false;
                    }
                    catch(System.ArgumentNullException)
                    {
                        is_check = false;
                    }
                }

                ExScript.DeviceLog("pay 2:" + is_check);
                if(is_check)
                {
                    // Success reports a PaySuccess event to Java and code 0; any other outcome
                    // reports code 1.
                    ExScript.JNIMethod("BDServiceEvt", "PaySuccess",rstr[0],1);
                    MiddleApi.callbacBuyMarketGoods(0, goods_id, qqbill);
                }
                else
                {
                    MiddleApi.callbacBuyMarketGoods(1, goods_id, qqbill);
                }
            }
        }
        // Runs for every call, including replies with a single field that skip the checks above.
        ActionTrace.instance.upLoadData(string.Format("{0}收费点支付", rstr[0]),"");
    }
}
