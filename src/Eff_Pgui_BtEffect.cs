/*
 * Coro_Effecting starts each font's effect in turn, fontEffectGap seconds apart. It then waits for
 * the last font's full effect time plus effectCoolTime and repeats for as long as the array has
 * fonts. isEffecting marks whether this loop is meant to be running.
 */
using UnityEngine;
using System.Collections;

public class Eff_Pgui_BtEffect : MonoBehaviour {

    public Eff_Pgui_BtFont[] font;
    bool isEffecting;

    public float fontEffectGap = 1;
    public float effectCoolTime = 5f;

    void Start()
    {
    }

    public void StartEffect()
    {
    }

    IEnumerator Coro_Effecting()
    {
        isEffecting = true;
        while(font.Length > 0)
        {
            for(int i = 0 ; i < font.Length ; i ++)
            {
                font[i].StartEffect();
                yield return new WaitForSeconds(fontEffectGap);
            }
            yield return new WaitForSeconds(font[font.Length -1].GetEffectNeedTime() + effectCoolTime);
        }
    }

    public void StopEffect()
    {
        StopCoroutine("Coro_Effecting");
        isEffecting = false;
    }
	
}
