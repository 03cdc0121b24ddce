/*
 * Flashes a copy of the parent's sprite over the parent. It clones the parent's material and mesh
 * data, starts at startScale times normal size with zero alpha, then shrinks to normal size while
 * fading in. The coroutine ends the effect itself once the scale reaches 1. It therefore relies on
 * being parented to an object that has a renderer and a MeshFilter.
 */
using UnityEngine;
using System.Collections;
//第一版超人换色效果
[RequireComponent(typeof(MeshFilter), typeof(MeshRenderer))]
public class Effect_SupermanChangColor : Effect
{
    Mesh mesh;
    Material effectMaterial;
    Transform myTransform;
    public float time = 0.3f;
    GameObject myGameObject;
    public float startScale = 2f;

    void Awake()
    {
        used = false;
        myTransform = transform;
        myGameObject = gameObject;
        myGameObject.SetActive(false);
        // A new mesh is assigned so that the copied vertex data lives in this object's own mesh
        // rather than in a shared one.
        mesh = GetComponent<MeshFilter>().mesh = new Mesh();
    }

    public override void StartEffect()
    {
        myGameObject.SetActive(true);
        effectMaterial = new Material(myTransform.parent.renderer.sharedMaterial);
        renderer.material = effectMaterial;

        var sourceMesh = myTransform.parent.GetComponent<MeshFilter>().sharedMesh;

        //构造Mesh
        mesh.Clear();
        mesh.vertices = (Vector3[])sourceMesh.vertices.Clone();
        mesh.uv = (Vector2[])sourceMesh.uv.Clone();
        mesh.triangles = (int[])sourceMesh.triangles.Clone();
        mesh.colors = (Color[])sourceMesh.colors.Clone();
        //初始化效果参数
        effectMaterial.color = new Color(1, 1, 1, 0);
        myTransform.localScale = Vector3.one * startScale;

        StartCoroutine(CoroUpdate());
    }

    IEnumerator CoroUpdate()
    {
        float vaule = startScale;
        float alpha = 0f;
        while (true)
        {
            // The scale drops by (startScale - 1) over time seconds while alpha rises by 1 over
            // the same span. With startScale 2 and time 0.3, after 0.15 s the scale is 1.5 and
            // alpha is 0.5.
            vaule -= (startScale - 1) * Time.deltaTime / time;
            alpha += Time.deltaTime / time;
            // When the scale would reach or pass 1, it snaps to exactly 1 and the loop ends, so
            // that final step's alpha is not written to the material.
            if (vaule <= 1f)
            {
                myTransform.localScale = Vector3.one;
                break;
            }
            myTransform.localScale = Vector3.one * vaule;
            effectMaterial.color = new Color(1, 1, 1, alpha);
            yield return 0;
        }
        OverEffect();
    }

    //时间到（统一由效果管理器安排结束）
    public override void OverEffect()
    {
        base.OverEffect();
        ObjectFactory.DeteleObject(this);
    }

    //重置特效内容（初始化特效的一些属性）
    public override void ResetObject()
    {
        used = true;
    }

    //卸载数据（注销注册的方法、清除变量、从工厂卸载、销毁）
    public override void Uninstall(System.Action onComplete)
    {
        used = false;
        myGameObject.SetActive(false);
        myTransform.localPosition = Vector3.one;
        if (effectMaterial != null)
        {
            effectMaterial = null;
        }
        if (onComplete != null)
        {
            onComplete();
        }
    }
}
