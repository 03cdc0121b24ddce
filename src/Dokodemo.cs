/*
 * Shows a rectangular window in the stage that renders a second camera's view into a texture on a
 * quad. Node_Init caches the camera and creates the hidden Mask object, and Start then builds its
 * mesh, render texture and material. Start relies on that object, so Node_Init must have run
 * first. LateUpdate rebuilds the quad and re-aims the camera whenever maskBottomLeft or maskSize
 * change. PlayAnima runs the door sprite once and reports its end through a one-shot callback.
 */
using UnityEngine;

/**
 * 任意门节点
 */
public class Dokodemo : StageNodeBase
{
    public Camera maskCamera;
    public Vector2 maskBottomLeft = new Vector2(0, 0);
    public Vector2 maskSize = new Vector2(320, 200);
    public XSprite dokodemo;
    public LayerMask cameraCullingMask;
    public Vector2 cameraOffset;
    
    Transform cameraTransform;//任意门摄像机TF
    GameObject cameraGameObject;//任意门摄像机游戏物体
    GameObject maskGameObject;//遮罩
    Vector2 _lastbottomLeft;//上次记录的左下角偏移量
    Vector2 _size;//上次记录的区域大小
    Mesh mesh;//显示遮罩的条带
    System.Action playCallBack;

    protected override void Node_Init()
    {
        base.Node_Init();

        cameraTransform = maskCamera.transform;
        cameraGameObject = maskCamera.gameObject;
        maskGameObject = new GameObject("Mask");
        
        MaskEnabled(false);
    }
    
    void Start()
    {
        int layerMask = LayerMask.NameToLayer("Mask");

        //配置遮罩
        maskGameObject.layer = layerMask;
        Transform maskTransform = maskGameObject.transform;
        maskTransform.parent = transform;
        maskTransform.localPosition = Vector3.zero;
        MeshRenderer meshRenderer = maskGameObject.AddComponent<MeshRenderer>();
        mesh = new Mesh();
        MeshFilter meshFilter = maskGameObject.AddComponent<MeshFilter>();
        meshFilter.mesh = mesh;
        meshRenderer.castShadows = false;
        meshRenderer.receiveShadows = false;
        meshRenderer.sortingLayerName = "Mask";

        //配置遮罩画面
        RenderTexture maskTexture = new RenderTexture((int)maskSize.x, (int)maskSize.y, 0, RenderTextureFormat.Default);
        Material material = new Material(Shader.Find("Unlit/Masked Colored"));
        material.mainTexture = maskTexture;
        meshRenderer.material = material;

        //配置遮罩摄像机
        maskCamera.cullingMask = (int)cameraCullingMask;
        maskCamera.targetTexture = maskTexture;

        RefreshMesh();
        RefreshCamera();
        
        // Stores the current values so LateUpdate detects only changes made after Start.
        _lastbottomLeft = maskBottomLeft;
        _size = maskSize;
    }
    
    void LateUpdate()
    {
        //如果数据发生变化，执行刷新
        bool needRefresh = false;

        if (_lastbottomLeft != maskBottomLeft)
        {
            _lastbottomLeft = maskBottomLeft;
            needRefresh = true;
        }

        if (_size != maskSize)
        {
            _size = maskSize;
            needRefresh = true;
        }

        if (needRefresh)
        {
            RefreshMesh();
            RefreshCamera();
        }
    }

    void RefreshMesh()
    {
        // Corners run counter-clockwise from bottom-left in local space. With UVs 0..1 the whole
        // render texture stretches across the rectangle, drawn as two triangles (0,2,3) and
        // (0,1,2).
        Vector2 q0 = maskBottomLeft;
        Vector2 q1 = new Vector2(maskBottomLeft.x + maskSize.x, maskBottomLeft.y);
        Vector2 q2 = new Vector2(maskBottomLeft.x + maskSize.x, maskBottomLeft.y + maskSize.y);
        Vector2 q3 = new Vector2(maskBottomLeft.x, maskBottomLeft.y + maskSize.y);

        Vector2 p0 = new Vector2(0, 0);
        Vector2 p1 = new Vector2(1, 0);
        Vector2 p2 = new Vector2(1, 1);
        Vector2 p3 = new Vector2(0, 1);

        mesh.vertices = new Vector3[] { q0, q1, q2, q3 };
        mesh.uv = new Vector2[] { p0, p1, p2, p3 };
        mesh.triangles = new int[] { 0, 2, 3, 0, 1, 2 };
        mesh.colors = new Color[] { Color.white, Color.white, Color.white, Color.white };
    }

    void RefreshCamera()
    {
        // Half the height as orthographic size and width/height as aspect make the camera see
        // exactly maskSize units. Example: size (320,200) at (0,0) gives size 100, aspect 1.6,
        // position (160,100,-100) before the offset.
        maskCamera.orthographicSize = maskSize.y * 0.5f;
        maskCamera.aspect = maskSize.x / maskSize.y;
        cameraTransform.localPosition = new Vector3(
            maskBottomLeft.x + maskSize.x * 0.5f + cameraOffset.x,
            maskBottomLeft.y + maskSize.y * 0.5f + cameraOffset.y, -100);
    }
    
    void OnDrawGizmosSelected()
    {
        Gizmos.DrawWireCube(transform.position + new Vector3(maskSize.x * 0.5f, maskSize.y * 0.5f) + (Vector3)maskBottomLeft, maskSize);
    }

    //开启/屏蔽遮罩
    public void MaskEnabled(bool open)
    {
        cameraGameObject.SetActive(open);
        maskGameObject.SetActive(open);
    }

    //播放任意门动画
    public void PlayAnima(System.Action callBack)
    {
        // Subscribes before Play so the end event is not missed; the handler unsubscribes itself.
        playCallBack = callBack;
        dokodemo.CallBack_PlayOver += OnAnimaPlayOver;
        dokodemo.Play(false);
    }

    //任意门动画播放完毕
    private void OnAnimaPlayOver()
    {
        dokodemo.CallBack_PlayOver -= OnAnimaPlayOver;

        // The callback is cleared after one call, so each PlayAnima reports at most once.
        if (playCallBack != null)
        {
            playCallBack();
            playCallBack = null;
        }
    }

    protected override void SetSize()
    {
        // The node's size is taken from the mask rectangle, not from a sprite.
        spriteWidth = maskSize.x;
        spriteHeight = maskSize.y;
    }

    public override void ResetObject()
    {
        // Reactivated before the base reset, undoing the deactivation done in Uninstall.
        myGameObject.SetActive(true);

        base.ResetObject();
    }

    public override void Uninstall(System.Action onComplete)
    {
        // Hides the mask and the node before the base uninstall runs its completion callback.
        MaskEnabled(false);
        myGameObject.SetActive(false);
        base.Uninstall(onComplete);
    }
}
