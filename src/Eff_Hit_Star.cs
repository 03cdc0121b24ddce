/*
 * A pooled star whose alpha, scale and position tweens are rewound and restarted on reuse and
 * stopped on return. MoveOve returns it to the pool.
 */
using UnityEngine;

public class Eff_Hit_Star : PoolMonoBehaviour {

    private TweenAlpha tAlpha;
    private TweenScale tScale;
    private TweenPosition tPosition;

    void Awake()
    {
        tAlpha = GetComponent<TweenAlpha>();
        tScale = GetComponent<TweenScale>();
        tPosition = GetComponent<TweenPosition>();
    }
    
    
    /// <summary>
    /// 激活
    /// </summary>
    public override void ResetObject()
    {
        gameObject.SetActive(true);
        // Rewinding before enabling restarts each tween from its first frame.
        tAlpha.ResetToBeginning();
        tScale.ResetToBeginning();
        tPosition.ResetToBeginning();
        tAlpha.enabled = true;
        tScale.enabled = true;
        tPosition.enabled = true;
        used = true;
        
    }
    /// <summary>
    /// 回收
    /// </summary>
    public override void Uninstall(System.Action onComplete)
    {
        used= false;
        tAlpha.enabled = false;
        tScale.enabled = false;
        tPosition.enabled = false;
        gameObject.SetActive(false);
        // Parks the returned star at local position (1,1,1).
        transform.localPosition = Vector3.one;
        if(onComplete != null) onComplete();
    }
    
    /// <summary>
    /// 移动完成
    /// </summary>
    public void MoveOve()
    {
        ObjectFactory.DeteleObject(this);
    }

    public override bool Prestrain ()
    {
        return false;
    }
}
