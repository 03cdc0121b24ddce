/*
 * A stage node that shows a rectangular window onto another view: a dedicated camera renders its
 * culling mask into a render texture, and a quad on a child "Mask" object displays that texture.
 * Start builds the quad, material and texture, and LateUpdate rebuilds the quad and camera framing
 * whenever bottomLeft or size change. A separate hit box (hitCenter, hitSize) is exposed through
 * GetRectOnWorld. HitRole clears hitActivated, turns the mask and camera on and invokes the
 * handler set by SetHitHandle. ResetObject and Uninstall add and remove the node from the game
 * flow's list.
 */
using UnityEngine;

/// <summary>
/// 杆堂传送门
/// </summary>
public class DokodemoTransfer : StageNodeBase {


    public Camera maskCamera;
    public LayerMask cameraCullingMask;
    public Vector2 bottomLeft = new Vector2(0,0);
    public Vector2 size = new Vector2(320,200);

    /// <summary>
    /// 碰撞条件，如果为true第一次Hit碰撞时触发传送，否则跳过不检测。
    /// </summary>
    [HideInInspector]
    public bool hitActivated;
    public Vector2 hitCenter  ;
    public Vector2 hitSize  ;

    private Transform cameraTransform;
    private GameObject cameraGameObject;
    private GameObject maskGameObject;
    private Vector2 _lastbottomLeft;
    private Vector2 _size;

    private Mesh mesh;

    private System.Action<DokodemoTransfer> callback_hit;

    protected override void Node_Init()
    {
        base.Node_Init();
        cameraTransform = maskCamera.transform;
        cameraGameObject = maskCamera.gameObject;
        // The mask object is created in Node_Init, while its layer, parent, mesh and renderer are
        // set up in Start.
        maskGameObject = new GameObject("Mask");
    }

    void Start()
    {
        maskGameObject.layer = LayerMask.NameToLayer("Mask");
        var tr = maskGameObject.transform;
        tr.parent = this.transform;
        tr.localPosition = Vector3.zero;
        var _renderer = maskGameObject.AddComponent<MeshRenderer>();
        mesh = new Mesh();
        var _filter = maskGameObject.AddComponent<MeshFilter>();
        _filter.mesh = mesh;
        _renderer.castShadows = false;
        _renderer.receiveShadows = false;
        _renderer.sortingLayerName = "Mask";
        // The texture is sized once from the initial size, so later size changes reshape the quad
        // and camera but not the texture resolution.
        var renderTexture = new RenderTexture((int)size.x,(int)size.y,0,RenderTextureFormat.ARGB32);
        var _material = new Material(Shader.Find("Particles/Alpha Blended"));
        _material.mainTexture = renderTexture;
        _material.SetColor("_TintColor",new Color(0.5f,0.5f,0.5f,1f));
        _renderer.material = _material;
        maskCamera.cullingMask = (int)cameraCullingMask;
        maskCamera.targetTexture = renderTexture;
        RefreshMesh();
        RefreshCamera();
        // Snapshots the values just applied so LateUpdate rebuilds only after the next change.
        _lastbottomLeft = bottomLeft;
        _size = size;
    }

    void LateUpdate()
    {
        bool refreshSign = false;
        if (_lastbottomLeft != bottomLeft)
        {
            _lastbottomLeft = bottomLeft;
            refreshSign = true;
        }
        if (_size != size)
        {
            _size = size;
            refreshSign = true;
        }
        if (refreshSign)
        {
            RefreshMesh();
            RefreshCamera();
        }
    }

    void RefreshMesh()
    {
        // Corners run counter-clockwise from bottomLeft in local space, e.g. bottomLeft (0,0) and
        // size (320,200) give (0,0), (320,0), (320,200), (0,200); the UVs map the whole texture
        // onto them.
        var p0 = bottomLeft;
        var p1 = new Vector2(bottomLeft.x + size.x, bottomLeft.y);
        var p2 = new Vector2(bottomLeft.x + size.x, bottomLeft.y + size.y);
        var p3 = new Vector2(bottomLeft.x, bottomLeft.y + size.y);

        var uv0 = new Vector2(0, 0);
		var uv1 = new Vector2(1, 0);
		var uv2 = new Vector2(1, 1);
        var uv3 = new Vector2(0, 1);

        mesh.vertices = new Vector3[]{p0,p1,p2,p3};
        mesh.uv = new Vector2[]{uv0,uv1,uv2,uv3};
        // Triangles 0-2-3 and 0-1-2 split the quad along the diagonal from corner 0 to corner 2.
        mesh.triangles = new int[]{0,2,3,0,1,2};
        mesh.colors = new Color[] {Color.white, Color.white, Color.white, Color.white};
    }

    void RefreshCamera()
    {
        // For an orthographic camera, half the height as size and width/height as aspect make it
        // see exactly the rectangle; centring it on the rectangle at local z -100 lines it up with
        // the quad, e.g. (160,100,-100) for the defaults.
        maskCamera.orthographicSize = size.y * 0.5f;
        maskCamera.aspect = size.x / size.y;
        cameraTransform.localPosition = new Vector3(bottomLeft.x + size.x * 0.5f,bottomLeft.y + size.y * 0.5f,-100f);
    }


    void OnDrawGizmosSelected()
    {
        Gizmos.DrawWireCube(this.transform.position + Vector3.up * size.y * 0.5f,size);
        Gizmos.color = Color.cyan;
        Gizmos.DrawWireCube(this.transform.position + new Vector3(hitCenter.x * Mathf.Abs(transform.localScale.x),hitCenter.y * Mathf.Abs(transform.localScale.y)) + Vector3.up * hitSize.y * 0.5f,hitSize);
    }

    /// <summary>
    /// 在主角跑过MaskCamera的范围时首次被碰撞到时调用。
    /// </summary>
    /// <param name="callback">Callback.</param>
    public void SetHitHandle(System.Action<DokodemoTransfer> callback)
    {
        callback_hit = callback;
    }

    public void MaskEnabled(bool open)
    {
        this.cameraGameObject.SetActive(open);
        this.maskGameObject.SetActive(open);
    }

    public void HitRole()
    {
        // Cleared first so the hit fires only once until ResetObject sets it again.
        hitActivated = false;
        MaskEnabled(true);
        if (callback_hit != null)
        {
            callback_hit(this);
        }
    }

    public Rect GetRectOnWorld()
    {
        // Uses the local position but the lossy scale; the box is horizontally centred on the
        // offset x and extends up from the offset y. E.g. position (100,0), scale 2, hitCenter
        // (10,0), hitSize (40,30) gives x 80, y 0, width 80, height 30.
        var position = (Vector2)Transform.localPosition;
        var scale = (Vector2)Transform.lossyScale;
        var width = hitSize.x * Mathf.Abs(scale.x);
        var height = hitSize.y * Mathf.Abs(scale.y);
        var offsetX = hitCenter.x * Mathf.Abs(scale.x);
        var offsetY = hitCenter.y * Mathf.Abs(scale.y);
        return new Rect(position.x + offsetX - width * 0.5f,position.y + offsetY,width,height);
    }
    #region NodeBase implements

    protected override void SetSize()
    {
        spriteWidth = size.x;
        spriteHeight = size.y;
    }

    public override void ResetObject()
    {
        // Re-arms the hit and shows the node with its mask hidden before adding it to the game
        // flow's transfer list and running the base reset.
        hitActivated = true;
        myGameObject.SetActive(true);
        MaskEnabled(false);
        MGameMain.GetInstance().gameFlow.AddDokodemoTransferAtList(this);
        base.ResetObject();
    }

    public override void Uninstall(System.Action onComplete)
    {
        // Drops the handler and disarms the hit before removing the node from the game flow's
        // list.
        callback_hit = null;
        hitActivated = false;
        myGameObject.SetActive(false);
        MGameMain.GetInstance().gameFlow.RemoveDokodemoAtList(this);
        base.Uninstall(onComplete);
    }

    #endregion
}
