/*
 * A one-shot hit burst: Start clones the star sprite starNum times under this object. Each clone
 * gets a random scale, end point within radius, grow range and starting alpha, then its position,
 * scale and alpha tweens are enabled. The whole object is destroyed a second after the half-second
 * tweens end.
 */
using UnityEngine;
using System.Collections;

public class Eff_Hit : MonoBehaviour {

    public UISprite starSprite;

    GameObject[] sps;
    public int starNum = 5;
    public int radius = 50;
    float time = 0.5f;
	
    IEnumerator Start()
    {
        sps = new GameObject[starNum];
        for(int i = 0 ; i < starNum ; i ++)
        {
            // Each clone must carry TweenPosition, TweenScale and TweenAlpha components for the
            // GetComponent calls below to find them.
            sps[i] = (GameObject)Instantiate(starSprite.gameObject);
            sps[i].layer = gameObject.layer;
            sps[i].transform.parent = transform;
            sps[i].transform.localScale = Vector3.one * UnityEngine.Random.Range(0.8f,1.3f);
            sps[i].transform.localPosition = Vector3.zero;
            var tPos = sps[i].GetComponent<TweenPosition>();
            tPos.from = new Vector3(0,0,0);
            // The int overload of Random.Range excludes the upper bound, so end points lie from
            // -radius to radius-1 on each axis.
            tPos.to = new Vector3(UnityEngine.Random.Range(-radius,radius),UnityEngine.Random.Range(-radius,radius),0);
            tPos.duration = time;
            var tScale = sps[i].GetComponent<TweenScale>();
            tScale.from = Vector3.one * UnityEngine.Random.Range(1f,2f);
            tScale.to = Vector3.one * UnityEngine.Random.Range(3f,4f);
            tScale.duration = time;
            var tAlpha = sps[i].GetComponent<TweenAlpha>();
            tAlpha.from = UnityEngine.Random.Range(0.8f,1);
            tAlpha.duration = time;
            tPos.enabled = true;
            tScale.enabled = true;
            tAlpha.enabled = true;
        }
        // Waits 1.5 s with the default time, so every tween finishes before Destroy.
        yield return new WaitForSeconds(time+1f);
        Destroy(gameObject);
    }
}
