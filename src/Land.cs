/*
 * Pooled sprite object whose pool hooks switch it on and off. ResetObject marks it used and
 * activates it. Uninstall marks it unused, resets the transform, deactivates it and then invokes
 * the completion callback. Awake caches components for these calls.
 */
using UnityEngine;

public class Land : PoolMonoBehaviour {
    
    private GameObject myGameObject;
    private Transform myTransform;
    
    private SpriteRenderer spriteRenderer;
    
    void Awake()
    {
        myGameObject = gameObject;
        myTransform = transform;
        spriteRenderer = renderer as SpriteRenderer;
    }
    
    // 设置精灵
    public void SetSprite(Sprite sprite)
    {
        spriteRenderer.sprite = sprite;
    }
    
    // 生命周期：重用
    public override void ResetObject()
    {
        used = true;
        myGameObject.SetActive(true);
    }
    // 生命周期：卸载
    public override void Uninstall(System.Action onComplete)
    {
        used = false;
        // 初始化数据
        myTransform.localPosition = Vector3.one;
        myTransform.localRotation = Quaternion.Euler(Vector3.zero);
        
        myGameObject.SetActive(false);
        
        if (onComplete != null)
        {
            onComplete();
        }
    }
    // 预加载
    public override bool Prestrain()
    {
        // Returning false declines preloading for this pooled type.
        return false;
    }
}
