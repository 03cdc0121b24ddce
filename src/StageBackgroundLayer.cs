/*
 * Scrolls parallax background layers by moving each element's transform left at player speed times
 * its own factor, and wraps it after its width so the sprite repeats. Init must run before any
 * update: it snapshots each element's starting x and allocates the per-element scroll offsets.
 * Hide parks the layer off view; ShowAndInit restores the saved position and re-runs Init.
 * CreateForLoadConfig builds the elements from a JSON config, a texture and sprite data. The
 * utility class loads those three files from streaming assets, and its static dictionaries map
 * background ids, orders and file names read from a separate config.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using LitJson;
using System.Text;

/// <summary>
/// 场景背景图层，用于不同速度的视差背景（天空、平地、建筑、树木等等）
/// </summary>
public class StageBackgroundLayer : MonoBehaviour
{
    /// <summary>
    /// 向后滚动的元素
    /// </summary>
    public List<BGElement> elements;
    /// <summary>
    /// Starting x of each element, captured by Init; an element's x is always this value minus its
    /// wrapped offset in moved.
    /// </summary>
    private float[] sp_rawX;
    protected float[] sp_w;
    protected Transform[] sp_tran;
    protected MGameMain gameMain;
    protected int spCount;

    //缓存对象
    protected Transform cacheTransform;
    protected GameObject myGameObject;
    /// <summary>
    /// 已经向后移动过的距离
    /// </summary>
    private float[] moved;
    private float verticalShift;
    /// <summary>
    /// 是否暂时隐藏了位置更新，相关条目保持原位不动
    /// </summary>
    private bool hide;
    //保存原始位置
    private Vector3 savePos;

    void Awake()
    {
        cacheTransform = transform;
        myGameObject = gameObject;
        gameMain = MGameMain.GetInstance();
        
    }

    /// <summary>
    /// 隐藏和临时停止位置更新
    /// </summary>
    public void Hide()
    {
        hide = true;
        savePos = cacheTransform.localPosition;
        // The layer is parked far above view rather than deactivated; the old position is kept in
        // savePos for ShowAndInit.
        cacheTransform.localPosition = new Vector3(0, 3000, 0);
        for (int i = 0; i < spCount; i++ )
        {
            // Children are snapped to x 0, which the Init in ShowAndInit then records as each
            // element's new starting x.
            sp_tran[i].localPosition = new Vector2(0, sp_tran[i].localPosition.y);
        }
    }
    /// <summary>
    /// 重设位置并恢复
    /// </summary>
    public void ShowAndInit()
    {
        hide = false;
        cacheTransform.localPosition = savePos;
        // Init resets every offset in moved to zero and re-reads the children's current x values.
        Init();
    }

    public virtual void Init()
    {
        // Must run after elements is filled, either in the inspector or by CreateForLoadConfig; it
        // replaces every array, so any earlier scroll offsets are discarded.
        spCount = elements.Count;
        sp_rawX = new float[spCount];
        sp_tran = new Transform[spCount];
        moved = new float[spCount];
        for (int i = 0; i < spCount; i++ )
        {
            sp_tran[i] = elements[i].sprite;
            sp_rawX[i] = sp_tran[i].localPosition.x;
        }
    }


    /// <summary>
    /// 根据速度更新位置
    /// </summary>
    public virtual void BGUpdate()
    {
        // Returns early before Init (spCount still 0) and while the layer is hidden.
        if (spCount == 0 || hide)
        {
            return;
        }
        float speed = gameMain.Player.GetNowSpeed();

        for (int i = 0; i < spCount; i++)
        {
            // smoothDeltaTime evens out single-frame spikes; e.g. speed 400, factor 0.5 and a 0.02
            // s frame scroll the element 4 units.
            float moveDir = speed * elements[i].moveFactor * Time.smoothDeltaTime;
            moved[i] += moveDir;

            // Wraps by one width per frame: with width 512, an offset of 515 becomes 3, so the
            // sprite jumps back exactly one tile; negative speed never triggers the wrap.
            if (moved[i] >= elements[i].width)
            {
                moved[i] -= elements[i].width;
            }

            float newX = sp_rawX[i] - moved[i];
            sp_tran[i].localPosition = new Vector2(newX, sp_tran[i].localPosition.y);

        }
    }

    /// <summary>
    /// 自定义速度更新
    /// </summary>
    /// <param name="speed"></param>
    public void BGUpdateForCustomSpeed(float speed)
    {
        // Unlike BGUpdate, this ignores the hide flag and uses raw deltaTime with the caller's
        // speed.
        if (spCount == 0)
        {
            return;
        }
   
        for (int i = 0; i < spCount; i++)
        {
            float moveDir = speed * elements[i].moveFactor * Time.deltaTime;
            moved[i] += moveDir;

            if (moved[i] >= elements[i].width)
            {
                moved[i] -= elements[i].width;
            }

            float newX = sp_rawX[i] - moved[i];
            sp_tran[i].localPosition = new Vector2(newX, sp_tran[i].localPosition.y);

        }
    }

    public virtual void BGHightUpdate(float shift)
    {
        verticalShift = shift;
        for (int i = 0; i < spCount; i++)
        {
            Vector2 targetPos = sp_tran[i].localPosition;
            // Element i gets y = -shift*i/spCount, so deeper indices shift further; with shift 90
            // and 3 elements, y is 0, -30 and -60.
            sp_tran[i].localPosition = new Vector2(targetPos.x, -shift * i / (spCount));
        }
    }

    public float GetBGHightShift()
    {
        return verticalShift;
    }

    /// <summary>
    /// 从资源文件夹建立沙盘背景
    /// </summary>
    public void CreateForLoadConfig(string configJson, Texture2D texture, byte[] xSpriteData)
    {
        //构造文件中读取信息
        //速度比+图片高度+是否缩放
        List<float> sp_moveFactor = new List<float>();
        List<int> sp_height = new List<int>();
        List<bool> sp_scaleToMeter = new List<bool>();

        // The config is a JSON object holding arrays under "speedProbs", "shifts" and "scales";
        // arrays under other keys are iterated but add nothing.
        JSONClass wrapped = (JSONClass)JSON.Parse(configJson);
        foreach (KeyValuePair<string, JSONNode> outerKV in wrapped)
        {
            JSONArray ja = (JSONArray)outerKV.Value;
            foreach (JSONData data in ja)
            {
                if (outerKV.Key == "speedProbs")
                {
                    sp_moveFactor.Add(data.AsFloat);
                }
                else if (outerKV.Key == "shifts")
                {
                    sp_height.Add(data.AsInt);
                }
                else if (outerKV.Key == "scales")
                {
                    // A scale entry of 1 means scale to game height; any other integer means no
                    // scaling.
                    sp_scaleToMeter.Add(data.AsInt == 1);
                }
            }
            
        }

        elements = new List<BGElement>();
        // One material is shared by every generated element, so all of them draw from the same
        // texture.
        Shader shaderForTexture = Shader.Find("Evnolor/Sprite");
        
        Material materialForTexture = new Material(shaderForTexture);
        materialForTexture.mainTexture = texture;
        // The element count follows speedProbs; shifts and scales need at least as many entries,
        // or the indexing below throws.
        for (int i = 0; i < sp_moveFactor.Count; i++)
        {
            //构造GameObject
            GameObject go = new GameObject("bg_item" + i);
            go.transform.parent = cacheTransform;
            XSprite xs = go.AddComponent<XSprite>();
            //构造材质
            MeshRenderer mr = go.GetComponent<MeshRenderer>();
            mr.castShadows = false;
            mr.receiveShadows = false;

            mr.material = materialForTexture;
            xs.LoadDataByBytes(xSpriteData, materialForTexture);
            // The loop index serves as both the sprite's action and its sorting order, so later
            // entries draw above earlier ones within the Background layer.
            xs.Action = i;
            xs.SortingLayer = "Background";
            xs.SortingOrder = i;
            xs.LoopTimes = -1;
            BGElement be = new BGElement();
            be.sprite = go.transform;
            be.moveFactor = sp_moveFactor[i];
            // The "shifts" value becomes the distance after which BGUpdate wraps this element.
            be.width = sp_height[i];
            elements.Add(be);
            if (sp_scaleToMeter[i])
            {
                // Scale is relative to a 640-unit height; a gameHeight of 960 gives a scale of
                // 1.5.
                be.sprite.localScale = new Vector3(gameMain.gameHeight / 640f, gameMain.gameHeight / 640f, 1);
            }
        }
    }
}

/// <summary>
/// Serializable so a list of these can be edited in the inspector on StageBackgroundLayer.
/// </summary>
[Serializable]
public class BGElement
{
    /// <summary>
    /// 背景图
    /// </summary>
    public Transform sprite;
    /// <summary>
    /// 图片高度
    /// </summary>
    public float width;
    /// <summary>
    /// 移动速度比
    /// </summary>
    public float moveFactor;
}

/// <summary>
/// 关于StageBackgroundLayer的常用扩展功能
/// </summary>
public static class StageBackgroundUtility
{
    /// <summary>
    /// All three maps are rebuilt from scratch by LoadBackgoundIdConfig and stay null until it
    /// runs.
    /// </summary>
    public static Dictionary<string, int> idToOrder;
    public static Dictionary<int, string> orderToID;
    public static Dictionary<string, string> fileNames; 

    public static void LoadBackgoundIdConfig(string pathForConfig)
    {
        idToOrder = new Dictionary<string, int>();
        orderToID = new Dictionary<int, string>();
        fileNames = new Dictionary<string, string>();

        string dataJson = MiddleApi.getFileDataFromConfig(pathForConfig);
        JSONArray ja = JSON.Parse(dataJson).AsArray;

        for (int i = 0; i < ja.Count; i++)
        {
            string id = ja[i]["id"].ToString();
            int order = ja[i]["order"].AsInt;
            string fileName = ja[i]["name"].ToString();

            // Dictionary.Add throws on a repeated key, so every id and every order in the config
            // must be unique.
            idToOrder.Add(id, order);
            orderToID.Add(order, id);
            fileNames.Add(id, fileName);
        }
    }

    public static string GetFileName(string id)
    {
        return fileNames[id];
    }

    public static string GetFileName(int order)
    {
        // Looks up by order through orderToID first; an unknown order or id throws
        // KeyNotFoundException.
        return fileNames[orderToID[order]];
    }


    public static void CreateForLoadConfigPath(this StageBackgroundLayer sbl, string pathForStreamingAssets)
    {
        int size = 0;
        // All three files share one base path and differ only by extension; size is overwritten by
        // each read.
        byte[] configData = MiddleApi.getFileDataFromStreamingAssets(pathForStreamingAssets + ".bgconfig", ref size);
        string configJson = Encoding.UTF8.GetString(configData);

        byte[] xSpriteData = MiddleApi.getFileDataFromStreamingAssets(pathForStreamingAssets + ".sin", ref size);

        // Starts as an empty texture; LoadImage resizes it to the PNG's dimensions.
        Texture2D texture = new Texture2D(0, 0);
        texture.LoadImage(MiddleApi.getFileDataFromStreamingAssets(pathForStreamingAssets + ".png", ref size));
        sbl.CreateForLoadConfig(configJson, texture, xSpriteData);

    }

}
