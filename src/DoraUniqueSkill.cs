/*
 * Base class for pooled skills: Awake caches the transform and game object, then calls the _Awake
 * hook so subclasses can initialise after those caches exist.
 */
using UnityEngine;

public abstract class DoraUniqueSkill : PoolMonoBehaviour {

    [HideInInspector]
    public Transform cacheTransform;
    [HideInInspector]
    public GameObject cacheGameObject;

    protected void Awake()
    {
        cacheTransform = transform;
        cacheGameObject = gameObject;
        _Awake();
    }
    
    protected virtual void _Awake()
    {
        
    }

    public abstract void StartSkill (float castTime,System.Action fireComplete = null);

}
