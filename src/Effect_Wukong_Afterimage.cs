/*
 * Draws a fading afterimage from a copy of a mesh and texture passed in through SetPicture. Once
 * started, a coroutine runs for duration seconds. It fades the material from a third of full alpha
 * to zero and grows the object from unit scale to 1.5 times. It then ends the effect and returns
 * it to ObjectFactory. SetPicture is needed before StartEffect, because the coroutine draws
 * whatever mesh and texture the instance currently holds.
 */
using UnityEngine;
using System.Collections;
using System;
/// <summary>
/// 悟空残影
/// </summary>
public class Effect_Wukong_Afterimage : Effect
{
    Transform myTransform;
    GameObject myGameObject;
    Mesh mesh;
    Material mainMaterial;
    public float duration = 0.1f;

    void Awake()
    {
        myTransform = transform;
        myGameObject = gameObject;
        mesh = GetComponent<MeshFilter>().mesh = new Mesh();
        // Reading renderer.material gives this instance its own material, so setting its color and
        // texture does not affect other afterimages.
        mainMaterial = renderer.material;
    }

    public void SetPicture(Mesh mesh, Texture texture)
    {
        this.mesh.Clear();
        this.mesh.vertices = (Vector3[])mesh.vertices.Clone();
        this.mesh.uv = (Vector2[])mesh.uv.Clone();
        this.mesh.triangles = (int[])mesh.triangles.Clone();
        this.mesh.colors = (Color[])mesh.colors.Clone();
        mainMaterial.mainTexture = texture;
    }

    public override void StartEffect()
    {
        StartCoroutine(Coro_FadeUpdate());

        return;
    }
    IEnumerator Coro_FadeUpdate()
    {
        float speed = 1 / duration;
        mainMaterial.color = Color.white;
        float nowAlpha = 1;
        float vaule = 0f;
        while (vaule < 1f)
        {
            // With duration 0.1, vaule reaches 0.5 after 0.05 s, which gives an alpha of 0.165 and
            // a scale of 1.25.
            vaule += speed * Time.deltaTime;
            nowAlpha = 1 - vaule;
            mainMaterial.color = new Color(1, 1, 1, nowAlpha * 0.33f);
            myTransform.localScale = Vector3.one * (1 + vaule * 0.5f);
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
        myGameObject.SetActive(true);
        myTransform.localScale = Vector3.one;
        if (FollowStageMove)
        {
            MGameMain.GetInstance().gameFlow.AddElementOnMoveList(this);
        }
    }

    //卸载数据（注销注册的方法、清除变量、从工厂卸载、销毁）
    public override void Uninstall(System.Action onComplete)
    {
        used = false;
        myTransform.localPosition = Vector3.one;
        if (FollowStageMove)
        {
            MGameMain.GetInstance().gameFlow.RemoveElementOnMoveList(this);
        }
        myGameObject.SetActive(false);
        if (onComplete != null)
        {
            onComplete();
        }
    }
}
