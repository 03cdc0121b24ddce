/*
 * Holds one emotion face under this object. The init event loads a face prefab by resource path,
 * falling back to the default path; it replaces any existing face and shows Normal after one
 * second. The change event sets an emotion directly. The auto-regain event sets an emotion and
 * reverts to Normal after a delay.
 */
using UnityEngine;
using System.Collections;

public class PguiEmoSystem :  MonoBehaviour 
{
    private PguiEmo currentEmo;
    public string defaultEmoPath = "GUI/Emo/emo_role_0";

    void Awake()
    {
        GameEventCanter.GetInstance().Event_MGame_GUI_InitEmoSystem       += this.InitEmo;
        GameEventCanter.GetInstance().Event_MGame_GUI_ChangeEmo           += this.ChangeEmo;
        GameEventCanter.GetInstance().Event_MGame_GUI_ChangeEmoAutoRegain += this.ChangeEmoAutoRegaion;
    }

    void OnDestroy()
    {
        GameEventCanter.GetInstance().Event_MGame_GUI_InitEmoSystem       -= this.InitEmo;
        GameEventCanter.GetInstance().Event_MGame_GUI_ChangeEmo           -= this.ChangeEmo;
        GameEventCanter.GetInstance().Event_MGame_GUI_ChangeEmoAutoRegain -= this.ChangeEmoAutoRegaion;

    }

    private void InitEmo(string path)
    {
        //删除
        if (currentEmo)
        {
            Destroy(currentEmo.gameObject);
            currentEmo = null;
        }

        //加载
        PguiEmo cEmo = Resources.Load<PguiEmo>(path);
        if (!cEmo)
        {
            cEmo = Resources.Load<PguiEmo>(this.defaultEmoPath);
        }

        if (cEmo)
        {
            // The new face is parented here with zero position and unit scale, so it sits at this
            // object's origin.
            currentEmo = GameObject.Instantiate(cEmo) as PguiEmo;
            Transform temp = currentEmo.transform;
            temp.parent = this.transform;
            temp.localPosition = Vector3.zero;
            temp.localScale = Vector3.one;
            ChangeEmoDelay(RoleEmo.Normal, 1);
        }        
    }

    private void ChangeEmo(RoleEmo emo)
    {
		if (currentEmo)
		{
			// Nothing happens when no face is loaded.
			currentEmo.SetEmo(emo);
		}
    }

    private void ChangeEmoDelay(RoleEmo emo, float delay)
    {
        // StopAllCoroutines also cancels a pending auto-regain revert, so only the latest delayed
        // change runs.
        StopAllCoroutines();
        StartCoroutine(Coro_ChangeEmoDelay(emo, delay));
    }

    IEnumerator Coro_ChangeEmoDelay(RoleEmo emo, float delay)
    {
        yield return new WaitForSeconds(delay);
        ChangeEmo(emo);
    }
    
    private void ChangeEmoAutoRegaion(RoleEmo emo, float delay)
    {
        // Stopping by name affects only coroutines started by name, which is why the restart below
        // also uses the string form; each call restarts the revert timer.
        StopCoroutine("Coro_ChangeEmo");
        ChangeEmo(emo);
        StartCoroutine("Coro_ChangeEmo", delay);
    }

    IEnumerator Coro_ChangeEmo(float delay)
    {
        yield return new WaitForSeconds(delay);
        ChangeEmo(RoleEmo.Normal);
    }
}
