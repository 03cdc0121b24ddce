/*
 * Shows a loading screen while a target scene and its data load. LoadSecen stores the target
 * scene, a JSON string and an index in static fields, then loads the scene named Loading. Start
 * releases cached resources, shows a loading image and a tip chosen from config files, loads the
 * target scene additively and hands the JSON to the first ILoaderOnScene found. Update blends
 * scene and loader progress and destroys this object once the loader reports it is done.
 */
using LitJson;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class VLoading : MonoBehaviour
{
    private static string loadSceneName = string.Empty;
    private static string dataJsonText = string.Empty;
    /// <summary>
    /// 1-based tip index; when above zero it also limits the image choice to entries whose
    /// lock_content is 0.
    /// </summary>
    private static int loadingIndex = 0;
    private AsyncOperation async;
    private ILoaderOnScene loader;
    /// <summary>
    /// Share of overall progress given to the scene load; the loader supplies the remaining 0.9.
    /// </summary>
    private float loadSceneWeight = 0.1f;
    private XNSprite xSprite;
    /// <summary>
    /// Runs synchronously up to the yield on the additive load, so async is already set when the
    /// first Update reads it.
    /// </summary>
    private IEnumerator Start()
    {
        // 释放数据
        XSpriteSource.GetSingleton().Release(false);
        TextureLib.instance.Release("all");
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
        // 随机选张加载图
        string _s = MiddleApi.getFileDataFromConfig("loading/loading_image.json");
        var _tArray = JSON.Parse(_s)["module_define"].AsArray;
        int _imageIndex = -1;

        // A forced tip pairs only with unlocked images; otherwise any image may be drawn,
        // including one whose lock_content forces its own tip below.
        if (loadingIndex > 0)
        {
            List<int> ramList = new List<int>();
            for (int i = 0; i < _tArray.Count; i++)
            {
                if (_tArray[i]["lock_content"].AsInt == 0)
                {
                    ramList.Add(i);
                }
            }
            // Random.Range with int arguments excludes the upper bound, so the index stays within
            // ramList.
            _imageIndex = ramList[UnityEngine.Random.Range(0, ramList.Count)];
        }
        else
        {
            _imageIndex = UnityEngine.Random.Range(0, _tArray.Count);
        }

        var _tClass = _tArray[_imageIndex].AsObject;
        var _imageText = _tClass["loading_image"].ToString();
        var _imagePosition = new Vector2(_tClass["image_offset_x"].AsFloat, _tClass["image_offset_y"].AsFloat);

        int lockContene = _tClass["lock_content"].AsInt;

        LoadAndAddSpriteRender("res/" + _imageText, _imagePosition);

        // 随机选取Tip文字
        _s = MiddleApi.getFileDataFromConfig("loading/loading_content.json");
        _tArray = JSON.Parse(_s)["module_define"].AsArray;

        // Tip precedence: explicit loadingIndex, then the chosen image's lock_content, then a
        // random tip whose not_random is not "1". e.g. loadingIndex 3 picks entry 2; loadingIndex
        // 0 with lock_content 2 picks entry 1.
        int _contentIndex = -1;
        if (loadingIndex > 0)
        {
            _contentIndex = loadingIndex - 1;
        }
        else if (lockContene > 0)
        {
            _contentIndex = lockContene - 1;
        }
        else
        {
            List<int> ramList = new List<int>();
            for (int i = 0; i < _tArray.Count; i++)
            {
                if (_tArray[i]["not_random"].ToString() != "1")
                {
                    ramList.Add(i);
                }
            }
            _contentIndex = ramList[UnityEngine.Random.Range(0, ramList.Count)];
        }

        _tClass = _tArray[_contentIndex].AsObject;
        string _tipText = _tClass["loading_content"];
        var _tipPosition = new Vector2(_tClass["content_offset_x"].AsFloat, _tClass["content_offset_y"].AsFloat);
        int _tipFontSize = _tClass["content_font_size"].AsInt;
        CreateLabel(_tipText, _tipFontSize, _tipPosition);

        async = Application.LoadLevelAdditiveAsync(loadSceneName);
        yield return async;
        // 清除场景名
        loadSceneName = string.Empty;
        // Takes the first loaded MonoBehaviour implementing ILoaderOnScene; from then on Update
        // includes its progress.
        var monos = GameObject.FindObjectsOfType<MonoBehaviour>();
        for (int i = 0; i < monos.Length; i++)
        {
            if (monos[i] is ILoaderOnScene)
            {
                loader = (monos[i] as ILoaderOnScene);
                break;
            }
        }
        loader.StartLoad(dataJsonText);
        yield return 0;
    }

    private void Update()
    {
        // Before a loader is found only the scene share counts. e.g. scene progress 1 and loader
        // progress 0.5 give 0.1 + 0.5 * 0.9 = 0.55.
        float curProgress = 0;
        if (loader == null)
        {
            curProgress = async.progress * loadSceneWeight;
        }
        else
        {
            curProgress = async.progress * loadSceneWeight + loader.GetProgress() * (1 - loadSceneWeight);
        }
        if (xSprite != null)
        {
            // Maps progress onto the animation: 0.55 with 21 frames gives round(0.55 * 20) = 11.
            int curFrame = Mathf.RoundToInt(curProgress * (xSprite.TotalFrameInCurrentAction - 1));
            xSprite.SequenceFrame = curFrame;
        }
        if (loader != null && loader.IsDone())
        {
            if (xSprite != null)
            {
                Destroy(xSprite.gameObject);
            }
            // The image and label are children of this object, so they are destroyed with it.
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Creates an animated sprite child on the Loading layer and keeps it in xSprite, which Update
    /// steps by progress.
    /// </summary>
    private void LoadAndAddXprite(string path, Vector2 position)
    {
        if (XLoader.instance.dataloader == null)
        {
            XLoader.instance.dataloader = new LoadScript();
        }

        GameObject sobj = new GameObject("xSprite");
        xSprite = sobj.AddComponent<XNSprite>();
        sobj.transform.parent = transform;
        sobj.transform.localPosition = position;
        sobj.transform.localScale = Vector3.one;
        sobj.layer = LayerMask.NameToLayer("Loading");
        xSprite.SetSpriteDync(path, string.Empty, "Unlit/Transparent Colored");
    }

    /// <summary>
    /// Decodes a PNG from StreamingAssets into a sprite with a bottom-centre pivot at one pixel per
    /// unit, shown on the Loading layer as a child of this object.
    /// </summary>
    private void LoadAndAddSpriteRender(string path, Vector2 position)
    {
        int _size = 0;
        byte[] data = MiddleApi.getFileDataFromStreamingAssets(path + ".png", ref _size);
        Texture2D texture = new Texture2D(0, 0, TextureFormat.ARGB32, false);
        texture.LoadImage(data);
        Sprite _sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0), 1.0f);
        GameObject sobj = new GameObject("Sprite");
        sobj.transform.parent = transform;
        sobj.transform.localPosition = position;
        sobj.transform.localScale = Vector3.one;
        sobj.layer = LayerMask.NameToLayer("Loading");
        SpriteRenderer _spriteRender = sobj.AddComponent<SpriteRenderer>();
        _spriteRender.castShadows = false;
        _spriteRender.receiveShadows = false;
        _spriteRender.sprite = _sprite;
    }

    /// <summary>
    /// Builds an NGUI label child on the Loading layer; ResizeFreely lets it grow to fit the tip
    /// text.
    /// </summary>
    private void CreateLabel(string text, int fontSize, Vector2 position)
    {
        GameObject _labelObj = new GameObject("Label");
        UILabel _ulabel = _labelObj.AddComponent<UILabel>();
        _labelObj.transform.parent = transform;
        _labelObj.transform.localPosition = position;
        _labelObj.transform.localScale = Vector3.one;
        _labelObj.layer = LayerMask.NameToLayer("Loading");
        _labelObj.AddComponent<FontAutoChang4UILabel>();
        _ulabel.text = text;
        _ulabel.fontSize = fontSize;
        _ulabel.overflowMethod = UILabel.Overflow.ResizeFreely;
        _ulabel.keepCrispWhenShrunk = UILabel.Crispness.Never;
    }

    /// <summary>
    /// Stores the request in static fields, which keep their values across the scene load, for
    /// Start to read.
    /// </summary>
    public static void LoadSecen(string sName, string dataJson, int index)
    {
        loadSceneName = sName;
        dataJsonText = dataJson;
        loadingIndex = index;
        Application.LoadLevel("Loading");
    }

}
