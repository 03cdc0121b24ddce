/*
 * Static helpers: segment and rectangle intersection tests, weighted random choice, delayed-call
 * coroutines, config and stage-data reads, comment stripping and StreamingAssets paths.
 */
using UnityEngine;
using System.Collections;
using System.Text.RegularExpressions;

public class VTools{
    /// <summary>
    /// Same replacement rule as RemoveComment: line comments vanish, quoted strings stay and any
    /// other match becomes one space.
    /// </summary>
    private static MatchEvaluator jp = new MatchEvaluator((m) => {
        if (m.Value.StartsWith("//"))
        {
            return string.Empty;
        }
        else if (m.Value.StartsWith("\""))
            return m.Value;
        else return " ";
    });

    //检测做区间
    private static bool CheckOnRange(float needCheck, float range1, float range2) {
        if (range1 < range2) {
            return needCheck >= range1 && needCheck <= range2;
        } else {
            return needCheck >= range2 && needCheck <= range1;
        }
    }

    //检测线段相交: segment a1-a2 against b1-b2, ends included; parallel segments never cross
    public static bool Intersection(Vector2 a1, Vector2 a2, Vector2 b1, Vector2 b2, out Vector2 intersection) {
        // ta and tb are the fractions along each segment where the lines meet. e.g. (0,0)-(2,2)
        // against (0,2)-(2,0): cross -8, ta = tb = 0.5, intersection (1,1).
        Vector2 da = a2 - a1;
        Vector2 db = b2 - b1;
        Vector2 d = b1 - a1;
        float cross = da.x * db.y - da.y * db.x;
        intersection = Vector2.zero;
        if (cross == 0) {
            return false;
        }
        float ta = (d.x * db.y - d.y * db.x) / cross;
        float tb = (d.x * da.y - d.y * da.x) / cross;
        if (!CheckOnRange(ta, 0, 1) || !CheckOnRange(tb, 0, 1)) {
            return false;
        }
        intersection = a1 + da * ta;
        return true;
    }

    //检测rect相交
    public static bool CheckRectIntersect(Rect r1, Rect r2) {
        // Uses >=, so rectangles that only touch at an edge count as intersecting.
        if (r1.x + r1.width >= r2.x && r1.y + r1.height >= r2.y && r2.x + r2.width >= r1.x && r2.y + r2.height >= r1.y) {
            return true;
        }
        return false;
    }

    //按照权重返回
    public static int RandomForWeight(float[] weight) {
        // Builds cumulative bounds and picks the first bound above a roll in [0, total]. e.g.
        // weights {1, 3} give bounds {1, 4}, and a roll of 2.5 returns 1. Returns -1 when no bound
        // exceeds the roll, as when every weight is zero.
        float total = 0;
        float[] totalRange = new float[weight.Length];
        for (int i = 0; i < weight.Length; i++) {
            total += weight[i];
            totalRange[i] = total;
        }
        total = Random.Range(0f, total);
        for (int i = 0; i < totalRange.Length; i++) {
            if (total < totalRange[i]) {
                return i;
            }
        }
        return -1;
    }

	//s秒后执行方法
	public static IEnumerator WaitInvoke(float time, System.Action func){
		// Runs only when passed to StartCoroutine; func is called after the given seconds.
		yield return new WaitForSeconds (time);
		func ();
	}

	public static IEnumerator WaitInvokeNextFrame(System.Action func){
		yield return 0;
		func ();
	}

	//读取配置,把文本交给回调
	public static IEnumerator LoadConfig(string path, System.Action<string> onLoaded){
		// Reads synchronously and calls back before the first yield, so the coroutine finishes in
		// one step.
		onLoaded (MiddleApi.getFileDataFromConfig (path));
		yield break;
	}

	//加载场景的原数据
	public static string[] LoadStageDataString(string[] ids){
		string[] result = null;
		result = new string[ids.Length];
		for (int i = 0; i < result.Length; i++) {
			try{
				// A failing id is logged and leaves null in its slot; the array always has one
				// entry per id.
				result [i] = FightCache.GetMapData(ids[i]);
			}catch(System.Exception ){
				Debug.LogError(ids[i]+"加载错误");
			}
		}
		return result;
	}

    //删除注释
    public static string RemoveComment(string s)
    {
        // (?ms): m lets $ end a line comment at its line end, and s lets a block comment span
        // lines. Quoted strings are kept, line comments removed, and block comments and whitespace
        // runs each become one space. e.g. x = 1; // note becomes x = 1; with a trailing space.
        return Regex.Replace(s, @"(?ms)""[^""]*""|//.*?$|/\*.*?\*/|\s+",
                                                m => {
                                                    if (m.Value.StartsWith("//"))
                                                    {
                                                        return string.Empty;
                                                    }
                                                    else if (m.Value.StartsWith("\""))
                                                        return m.Value;
                                                    else return " ";
                                                });
    }

    public static string GetStreamingAssetsPath()
    {
        // URL of the assets folder inside an Android package, read through jar:file.
        return "jar:file://" + Application.dataPath + "!/assets/";
    }
    private static string GetAssetPathForWWW(string rPath)
    {
        string _apath = Application.streamingAssetsPath + "/" + rPath;
        return _apath;
    }
}
