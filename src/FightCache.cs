/*
 * Builds a table from map id to map text out of a password-protected zip read through MiddleApi,
 * then initializes ResourcesData. LoadCache must run before GetMapData. Each zip entry is decoded
 * as UTF-8 text keyed by its entry name, and the maps array in MapInfo.json links each id to one
 * of those entries.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;
using System.Text;
using LitJson;

public class FightCache {
	private static Dictionary<string, string> mapData;

	public FightCache(){}

	//加载地图索引缓存
	public static void LoadCache(){
		byte[] buffer = MiddleApi.getFileDataFromConfigWithBytes("map/SD.dorapkg");
		if (buffer == null) {
			Debug.LogError("Load Data is Null!!!!!!!!!!!!!!!!!!!!!!!! File Size:"+0);
			return;
		}
		Dictionary<string, string> cacheMap = new Dictionary<string, string>();
		using (MemoryStream stream = new MemoryStream(buffer)) {
			using (ZipInputStream s = new ZipInputStream(stream)) {
				s.Password = "ZIP_PASSWORD_PLACEHOLDER";
				ZipEntry entry;	
				while ((entry = s.GetNextEntry()) != null) {
					byte[] d = new byte[entry.Size];
					ICSharpCode.SharpZipLib.Core.StreamUtils.ReadFully(s, d);
					string text = System.Text.Encoding.UTF8.GetString(d);
					// Entry names must be unique, because a repeated name makes Add throw.
					cacheMap.Add(entry.Name, text);
				}
				
			}
		}
		
		if (cacheMap.ContainsKey("MapInfo.json")) {
			JSONNode mapsInfoNode = JSON.Parse(cacheMap["MapInfo.json"]);
			JSONArray mapArray = mapsInfoNode["maps"].AsArray;
			mapData = new Dictionary<string, string>();
			for ( int i = 0 ; i < mapArray.Count ; i ++) {
				string id = (string)mapArray[i]["id"];
				// The entry name is map_file plus .md, so a map_file of m1 reads entry m1.md, and
				// a missing entry throws.
				string file = (string)mapArray[i]["map_file"]+".md";
				mapData.Add(id, cacheMap[file]);
			}
		}
		
		ResourcesData.InitGlobalData();
	}

	public static string GetMapData(string id){
		// Throws for an unknown id, and mapData stays null if LoadCache never ran or MapInfo.json
		// was absent.
		return mapData [id];
	}
}
