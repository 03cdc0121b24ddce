/*
 * InitGlobalData fills every static table here and must run before any of them is read. It first
 * reads the theme list, then the floor config. For each floor ID it stores horizontal points and a
 * sort order, plus one sprite and size per theme, using default_sprite when other_themes has no
 * entry for that theme. Sprites are paths of the form "atlas:frame". LoadSpriteAtPathOrDictionary
 * slices a whole atlas PNG into sprites using its JSON frame list and caches every slice, so each
 * atlas is decoded once per call to InitGlobalData.
 */
using System.Collections.Generic;
using UnityEngine;
using LitJson;

public class ResourcesData {
    /// <summary>
    /// 云朵对应的水平点数据
    /// </summary>
    public static Vector2[] cloundHorizontalPoints = new Vector2[]
    {
        new Vector2(0,57),
        new Vector2(124,57)
    };
    // 物品id->（物品index->物品sprite）
    public static Dictionary<int, Dictionary<int, Sprite>> floorSprites;
    // 物品id->（物品index->物品尺寸）
    public static Dictionary<int, Dictionary<int, Vector2>> floorSizes;
    // 物品id->水平点
    public static Dictionary<int, Vector2[]> floorHorizontalPoints;
    // 物品ID->排序值（不同类型的物体可以用sort order来管理前后关系）
    public static Dictionary<int, int> floorSortOrders;
    /// <summary>
    /// 主题索引列表
    /// </summary>
    public static List<int> themeIndexs;
    /// <summary>
    /// 主题名称列表
    /// </summary>
    public static List<string> themeNames;

    // 中间平台ID读取
    public static int[] middleBottomFloorIDs;

    public static void InitGlobalData()
    {
        //---------主题配置表-----------
        themeIndexs = new List<int>();
        themeNames = new List<string>();
        string themeJsonStr = MiddleApi.getFileDataFromConfig("map/theme_config.json");
        JSONArray jsonConfigArray = JSON.Parse(themeJsonStr)["themes"].AsArray;
        for (int i = 0; i < jsonConfigArray.Count; i++)
        {
            int themeIndex = jsonConfigArray[i]["index"].AsInt;
            string themeName = jsonConfigArray[i]["theme"].ToString();
            themeIndexs.Add(themeIndex);
            themeNames.Add(themeName);
        }

        //----------地板配置表------------
        Dictionary<string, Sprite> spPool = new Dictionary<string, Sprite>();
        Dictionary<string, Vector2> sizePool = new Dictionary<string, Vector2>();

        string floorJsonStr = MiddleApi.getFileDataFromConfig("map/floor_config.json");
        JSONClass resourceCfgObject = JSON.Parse(floorJsonStr).AsObject;
        JSONArray set = resourceCfgObject["floors"].AsArray;

        floorSprites = new Dictionary<int, Dictionary<int, Sprite>>();
        floorSizes = new Dictionary<int, Dictionary<int, Vector2>>();
        floorHorizontalPoints = new Dictionary<int, Vector2[]>();
        floorSortOrders = new Dictionary<int, int>();

        for (int i = 0; i < set.Count; i++)
        {
            JSONClass arrayJsonObj = set[i].AsObject;

            int floorIndex = arrayJsonObj["id"].AsInt;
            int floorSortOrder = arrayJsonObj["sort_order"].AsInt;

            JSONArray hLinePoints = arrayJsonObj["h_hit_line"].AsArray;
            // The list is flat x,y pairs. For example, [0,57,124,57] becomes (0,57) and (124,57),
            // and integer division drops an odd trailing value.
            Vector2[] hVectors = new Vector2[hLinePoints.Count / 2];
            for (int j = 0; j < hVectors.Length; j++)
            {
                hVectors[j] = new Vector2(hLinePoints[j * 2].AsInt, hLinePoints[j * 2 + 1].AsInt);
            }

            // Dictionary.Add throws if a floor ID appears twice in the config.
            floorHorizontalPoints.Add(floorIndex, hVectors);
            floorSortOrders.Add(floorIndex, floorSortOrder);

            Dictionary<int, Sprite> themesSp = new Dictionary<int, Sprite>();
            Dictionary<int, Vector2> themesSize = new Dictionary<int, Vector2>();

            string defaultTheme = arrayJsonObj["default_sprite"].ToString();
            JSONClass otherThemes = arrayJsonObj["other_themes"].AsObject;
            for (int k = 0; k < themeIndexs.Count; k++)
            {
                string indexKey = themeIndexs[k].ToString();
                // An empty or missing entry for a theme falls back to the floor's default_sprite
                // path.
                string floorPath = string.IsNullOrEmpty(otherThemes[indexKey].ToString()) ? defaultTheme : otherThemes[indexKey].ToString();
                Sprite floorSp = LoadSpriteAtPathOrDictionary(floorPath, ref spPool, ref sizePool);

                themesSp.Add(themeIndexs[k], floorSp);
                // The size lookup works only if floorPath exactly matches an "atlas:frame" key
                // that the loader stored. Otherwise it throws KeyNotFoundException.
                themesSize.Add(themeIndexs[k], sizePool[floorPath]);
            }

            floorSprites.Add(floorIndex, themesSp);
            floorSizes.Add(floorIndex, themesSize);
        }

        JSONClass mid = resourceCfgObject["midlle_bottom"].AsObject;
        int mid1 = mid["1"].AsInt;
        int mid2 = mid["2"].AsInt;
        int mid3 = mid["3"].AsInt;
        // The config keys "1", "2" and "3" map to array indices 0, 1 and 2.
        middleBottomFloorIDs = new int[] { mid1, mid2, mid3 };
    }

    /// <summary>
    /// 加载地板配置表
    /// </summary>
    static Sprite LoadSpriteAtPathOrDictionary(string path, ref Dictionary<string, Sprite> spPool, ref Dictionary<string, Vector2> sizePool)
    {
        // Any frame of an atlas already sliced is returned from the cache without touching the
        // files again.
        if (spPool.ContainsKey(path))
            return spPool[path];//图片已经分割

        float time_start = Time.realtimeSinceStartup;
        // The part before the colon names the atlas, used for both its .txt frame list and its
        // .png image. The whole path is the cache key.
        string[] str = path.Split(':');

        //检查是否有图集
        if (!MiddleApi.hasFileInConfig("map/floor/" + str[0] + ".txt"))
            Debug.LogError("加载地板配置文件出错 : " + path);
        if (!MiddleApi.hasFileInStreamingAssets("res/floor/" + str[0] + ".png"))
            Debug.LogError("加载地板图片文件出错 : " + path);

        int count = 0;
        var fileDataStreamingAssets = MiddleApi.getFileDataFromStreamingAssets("res/floor/" + str[0] + ".png", ref count);
        //创建空的Texture，使用ARGB32格式
        Texture2D temp = new Texture2D(0, 0, TextureFormat.ARGB32, false, true);

        //将PNG资源导入到Texture2D,此方法会自动调整Texture2D的大小
        temp.LoadImage(fileDataStreamingAssets);
        //计算Y的偏移
        int texHeight = temp.height;

        string floorJsonStr = MiddleApi.getFileDataFromConfig("map/floor/" + str[0] + ".txt");
        JSONClass textArrays = JSON.Parse(floorJsonStr)["frames"].AsObject;
        foreach (var pair in textArrays)
        {
            string key = pair.Key.ToString();
            JSONClass arrayObj = pair.Value.AsObject;
            JSONClass frame = arrayObj["frame"].AsObject;

            int x = frame["x"].AsInt;
            int y = frame["y"].AsInt;
            int w = frame["w"].AsInt;
            int h = frame["h"].AsInt;

            Vector2 spPivotNormal = Vector2.zero;
            Vector2 spSize = new Vector2(w, h);

            if (!string.IsNullOrEmpty(arrayObj["spriteSourceSize"].ToString()) && !string.IsNullOrEmpty(arrayObj["sourceSize"].ToString()))
            {
                JSONClass source = arrayObj["spriteSourceSize"].AsObject;
                int sourceX = source["x"].AsInt;
                int sourceY = source["y"].AsInt;
                int sourceW = source["w"].AsInt;
                int sourceH = source["h"].AsInt;

                JSONClass size = arrayObj["sourceSize"].AsObject;
                int sizeW = size["w"].AsInt;
                int sizeH = size["h"].AsInt;
                // The pivot is normalized and shifted by the trimmed offset inside the original
                // image. For example, sourceX 2 with sourceW 100 gives x -0.02. sizeH 120, sourceH
                // 100 and sourceY 5 give y -(120-100-5)/100 = -0.15. The stored size becomes the
                // untrimmed source size.
                spPivotNormal = new Vector2((float)-sourceX / sourceW, (float)-(sizeH - sourceH - sourceY) / sourceH);
                spSize = new Vector2(sizeW, sizeH);
            }

            // Frame y is counted from the image top, while Unity rects count from the bottom. For
            // example, texHeight 512, y 10 and h 100 give a rect y of 402. With 1 pixel per unit,
            // one pixel equals one world unit.
            Sprite sprite = Sprite.Create(temp, new Rect(x, texHeight - y - h, w, h), spPivotNormal, 1f, 1, SpriteMeshType.Tight);

            string spKey = str[0] + ':' + key;
            spPool.Add(spKey, sprite);
            sizePool.Add(spKey, spSize);
        }

        time_start = Time.realtimeSinceStartup - time_start;
        Debug.Log("----->分割精灵" + time_start);
        // A path whose frame is not in the atlas's frame list throws KeyNotFoundException here.
        return spPool[path];
    }
}
