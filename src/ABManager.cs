/*
 * Loads the game's content bundles in two phases. Coro_Download, started through DownloadAB on a
 * caller's MonoBehaviour, first reads an info bundle that names three packages: font, stage
 * background and stage data. If that read fails it falls back to URLs and versions saved in
 * PlayerPrefs by an earlier run. It then fetches each package in turn and reports each outcome to
 * the callback with ids 0, 1 and 2. The resolved packageUrlInfo array is the shared state that
 * every Load... coroutine reads, so those coroutines only work after Coro_Download has filled it;
 * each of them appends to a caller's list and raises over[0] when done.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

    /// <summary>
    /// Main asset of the info bundle; its three entries become slots 0, 1 and 2 of packageUrlInfo.
    /// </summary>
    public class ABInfo : ScriptableObject
    {
        public ABPackagePath font;
        public ABPackagePath stageBg;
        public ABPackagePath stageData;
    }

    /// <summary>
    /// A package URL is the base address plus name, the platform mark and extensions; for example,
    /// name "font" with extensions ".assetbundle" gives ".../font_Android.assetbundle".
    /// </summary>
    [Serializable]
    public class ABPackagePath
    {
        public string name;
        public string extensions;

        public string editorPath;           // archives路径

        public int version;
    }

    public class ABManager
    {
        /// <summary>
        /// Sizes the URL array, the PlayerPrefs keys and the failure callbacks, but the download
        /// steps below address slots 0, 1 and 2 directly, so a different count also needs those
        /// steps changed.
        /// </summary>
        public int packageNumber = 3;

        private ABInfo abInfo;
        /// <summary>
        /// Holds only the package that Coro_Download is fetching right now. GetDownProgress reads
        /// it, while the loader coroutines use their own local WWW, so their progress is not
        /// reported here.
        /// </summary>
        private WWW www;
        private string abserverURL;
        /// <summary>
        /// True when packageUrlInfo came from a complete set, either fresh or from PlayerPrefs; it
        /// decides whether the URLs are written back to PlayerPrefs after the downloads.
        /// </summary>
        private bool infoUpdated;
        private PackageURL[] packageUrlInfo;
        public MapGuiTexture[] mapGuiTextures;

        /// <summary>
        /// The private constructor makes Single the only instance, so all callers share one
        /// packageUrlInfo.
        /// </summary>
        private ABManager() { }

        public static readonly ABManager Single = new ABManager();

        /// <summary>
        /// The coroutine runs on the given MonoBehaviour and stops if that object is destroyed or
        /// deactivated.
        /// </summary>
        public void DownloadAB(MonoBehaviour mono,CallBack_OneABDownOver callback)
        {
            mono.StartCoroutine(Coro_Download(callback));
        }

        /// <summary>
        /// Called once per package with its slot id (0 font, 1 stage background, 2 stage data) and
        /// whether that package loaded.
        /// </summary>
        public delegate void CallBack_OneABDownOver(bool succes, int id);

        IEnumerator Coro_Download(CallBack_OneABDownOver callback)
        {
            // A jar:file URL pointing inside the application archive; every package URL is built
            // by appending to it.
            abserverURL = "jar:file://" + Application.dataPath + "!/assets/polo/";

            WWW updateWWW = new WWW(abserverURL + "Info" + GetPlatformMark() + ".dora");

            yield return updateWWW;

            if (updateWWW.error == null)
            {
                AssetBundle abresource = updateWWW.assetBundle;

                this.abInfo = abresource.mainAsset as ABInfo;

                // Unload(false) frees the bundle but keeps the loaded ABInfo object usable.
                abresource.Unload(false);

                updateWWW.Dispose();

                // PackageURL is a struct, so packageUrlInfo[0].url writes into the array element
                // in place; a new array starts with null URLs and version 0.
                packageUrlInfo = new PackageURL[packageNumber];

                packageUrlInfo[0].url = abserverURL + abInfo.font.name + GetPlatformMark() + abInfo.font.extensions;
                packageUrlInfo[0].version = abInfo.font.version;

                packageUrlInfo[1].url = abserverURL + abInfo.stageBg.name + GetPlatformMark() + abInfo.stageBg.extensions;
                packageUrlInfo[1].version = abInfo.stageBg.version;

                packageUrlInfo[2].url = abserverURL + abInfo.stageData.name + GetPlatformMark() + abInfo.stageData.extensions;
                packageUrlInfo[2].version = abInfo.stageData.version;

                infoUpdated = true;
            }
            else
            {
                infoUpdated = false;

                // The set is rebuilt from the keys PackageURL0..2 and PackageVersion0..2. An entry
                // counts only if its URL is not empty and its version is not -1.
                List<PackageURL> urls = new List<PackageURL>();
                for (int i = 0; i < packageNumber; i++)
                {
                    PackageURL p = new PackageURL();
                    p.url = PlayerPrefs.GetString("PackageURL"+i,string.Empty);
                    p.version = PlayerPrefs.GetInt("PackageVersion"+i,-1);
                    if (p.url != string.Empty && p.version != -1)
                    {
                        urls.Add(p);
                    }
                }

                // A partial set is discarded; with no complete set packageUrlInfo stays unassigned
                // and every package is reported as failed below.
                if (urls.Count == packageNumber)
                {
                    packageUrlInfo = new PackageURL[packageNumber];

                    for(int i = 0;i<packageUrlInfo.Length;i++)
                    {
                        packageUrlInfo[i] = urls[i];
                    }
                    infoUpdated = true;
                } 
            }

            // The field outlives a single call, so after an earlier success a failed info fetch
            // with no stored set reuses the previous URLs instead of reaching this branch.
            if (packageUrlInfo == null)
            {
                for (int i = 0; i < packageNumber; i++)
                {
                    if (callback != null)
                        callback(false, i);
                }
                yield break;
            }

            // Download Font AssetBundle
            www = WWW.LoadFromCacheOrDownload(packageUrlInfo[0].url, packageUrlInfo[0].version);

            // Waits for the download, then one extra frame, before reading the bundle.
            yield return www;
            yield return 0;

            if (www.error == null)
            {
                AssetBundle assetBundle = www.assetBundle;

                // The font counts as loaded only when the bundle is non-null; its main asset
                // becomes the shared TTF font.
                if (assetBundle)
                {
                    FontAutoChang4UILabel.TTFFont = assetBundle.mainAsset as Font;

                    if (callback != null)
                        callback(true, 0);
                }
                else
                {
                    if (callback != null)
                        callback(false, 0);
                }
            }
            else
            {
                Debug.LogError(www.error);
                if (callback != null)
                    callback(false, 0);
            }
            // The same field is reused for the next package, so GetDownProgress follows each
            // download in turn.
            www.Dispose();

            // Download Stage Bg AseetBundle
            www = WWW.LoadFromCacheOrDownload(packageUrlInfo[1].url, packageUrlInfo[1].version);
            yield return www;
            yield return 0;
#pragma warning disable
            if (www.error == null)
            {
                // This bundle is fetched only to put it in the cache and is unloaded at once;
                // LoadStageBgAssetByTypeMode later reads it from the cache with the same version.
                www.assetBundle.Unload(true);
                if (callback != null)
                    callback(true, 1);

            }
            else
            {
                Debug.LogError(www.error);
                if (callback != null)
                    callback(false, 1);

            }
            www.Dispose();


            // Download Stage Data AssetBundle
            www = WWW.LoadFromCacheOrDownload(packageUrlInfo[2].url, packageUrlInfo[2].version);
            yield return www;
            yield return 0;

            if (www.error == null)
            {
                AssetBundle ab = www.assetBundle;
                StageABInfo standardMode = ab.mainAsset as StageABInfo;
                ab.Unload(false);

                if (callback != null)
                    callback(true, 2);
            }
            else
            {
                Debug.LogError(www.error);

                if (callback != null)
                    callback(false, 2);

            }
            www.Dispose();
#pragma warning restore

            // The set is saved even if some package downloads failed. When the info fetch failed
            // and no complete stored set existed, nothing is written and the last stored values
            // remain.
            if (infoUpdated)
            {

                for (int i = 0; i < packageUrlInfo.Length; i++)
                {
                    PlayerPrefs.SetString("PackageURL" + i, packageUrlInfo[i].url);
                    PlayerPrefs.SetInt("PackageVersion" + i, packageUrlInfo[i].version);
                }
                PlayerPrefs.Save();
            }

            // After one more frame the field is cleared, so GetDownProgress returns 0 until the
            // next download.
            yield return 0;
            www.Dispose();
            www = null;
        }

        /// <summary>
        /// Returns progress from 0 to 1 for the current Coro_Download package only, and 0 when none
        /// is running.
        /// </summary>
        public float GetDownProgress()
        {
            if (www != null)
                return www.progress;

            return 0;
        }

        /// <summary>
        /// Appends every background layer named in the bundle's StageBackgroundInfo, in listed
        /// order. over is a one-element done flag, because iterator methods cannot take ref or out
        /// parameters. This loader opens a plain WWW on the URL rather than the versioned cache.
        /// </summary>
        public IEnumerator LoadStageBgAsset(List<StageBackgroundLayer> bgs,bool[] over)
        {
            WWW www = new WWW(packageUrlInfo[1].url);

            yield return www;

            AssetBundle ab = www.assetBundle;

            StageBackgroundInfo info = ab.mainAsset as StageBackgroundInfo;

            int bgn = info.backgroundPrefabNames.Length;

            for (int i = 0; i < bgn; i++)
            {
                StageBackgroundLayer layer = ab.Load(info.backgroundPrefabNames[i], typeof(StageBackgroundLayer)) as StageBackgroundLayer;
                bgs.Add(layer);
            }

            www.Dispose();
            www = null;

            // Unload(false) frees the bundle while the layers already added to bgs stay alive.
            ab.Unload(false);
            // When the caller passes an empty array, no flag is set.
            if (over.Length != 0)
                over[0] = true;
        }

        /// <summary>
        /// Normal adds every background layer, while Coin and Diamond each add the single layer
        /// named for that mode. Any other type adds nothing but still sets the flag.
        /// </summary>
        public IEnumerator LoadStageBgAssetByTypeMode(List<StageBackgroundLayer> bgs, bool[] over, StageBackgroundType type)
        {
            WWW www = WWW.LoadFromCacheOrDownload(packageUrlInfo[1].url, packageUrlInfo[1].version);

            yield return www;

            AssetBundle ab = www.assetBundle;

            StageBackgroundInfo info = ab.mainAsset as StageBackgroundInfo;

            int bgn = info.backgroundPrefabNames.Length;

            switch (type)
            {
                case StageBackgroundType.Normal:
                    {
                        for (int i = 0; i < bgn; i++)
                        {
                            StageBackgroundLayer layer = ab.Load(info.backgroundPrefabNames[i], typeof(StageBackgroundLayer)) as StageBackgroundLayer;
                            bgs.Add(layer);
                        }
                    }
                    break;
                case StageBackgroundType.Coin:
                    {
                        StageBackgroundLayer layer = ab.Load(info.coinBGPrefabNames, typeof(StageBackgroundLayer)) as StageBackgroundLayer;
                        bgs.Add(layer);
                    }
                    break;
                case StageBackgroundType.Diamond:
                    {
                        StageBackgroundLayer layer = ab.Load(info.diamondBGPrefabName, typeof(StageBackgroundLayer)) as StageBackgroundLayer;
                        bgs.Add(layer);
                    }
                    break;
                default:
                    break;
            }
            www.Dispose();
            www = null;

            ab.Unload(false);
            if (over.Length != 0)
                over[0] = true;
        }

        /// <summary>
        /// Each id indexes normalModeStages, so ids {2, 0} add the stages at positions 2 and then
        /// 0. An id outside the array throws before over is set.
        /// </summary>
        public IEnumerator LoadStageDataAssetByUnlimitedMode(List<StageData> sts, bool[] over,int[] ids)
        {
            WWW www = new WWW(packageUrlInfo[2].url);

            yield return www;

            AssetBundle ab = www.assetBundle;

            StageABInfo info = ab.mainAsset as StageABInfo;

            for (int i = 0; i < ids.Length; i++)
            {
                StageData sta = ab.Load(info.normalModeStages[ids[i]], typeof(StageData)) as StageData;
                sts.Add(sta);
            }

            www.Dispose();
            www = null;

            ab.Unload(false);
            if (over.Length != 0)
                over[0] = true;
        }

        /// <summary>
        /// Adds every sky bonus stage in listed order.
        /// </summary>
        public IEnumerator LoadStageDataAssetBySkyBonus(List<StageData> sts, bool[] over)
        {
            WWW www = new WWW(packageUrlInfo[2].url);

            yield return www;

            AssetBundle ab = www.assetBundle;

            StageABInfo info = ab.mainAsset as StageABInfo;

            for (int i = 0; i < info.skyBonusStages.Length; i++)
            {
                StageData sta = ab.Load(info.skyBonusStages[i], typeof(StageData)) as StageData;
                sts.Add(sta);
            }

            www.Dispose();
            www = null;

            ab.Unload(false);
            if (over.Length != 0)
                over[0] = true;
        }

        /// <summary>
        /// Adds every boss bonus stage in listed order.
        /// </summary>
        public IEnumerator LoadStageDataAssetByBossBonus(List<StageData> sts, bool[] over)
        {
            WWW www = new WWW(packageUrlInfo[2].url);

            yield return www;

            AssetBundle ab = www.assetBundle;

            StageABInfo info = ab.mainAsset as StageABInfo;

            for (int i = 0; i < info.bossBonusStages.Length; i++)
            {
                StageData sta = ab.Load(info.bossBonusStages[i], typeof(StageData)) as StageData;
                sts.Add(sta);
            }

            www.Dispose();
            www = null;

            ab.Unload(false);
            if (over.Length != 0)
                over[0] = true;
        }

        /// <summary>
        /// Adds exactly one stage, the tutorial one.
        /// </summary>
        public IEnumerator LoadStageDataAssetByTutorial(List<StageData> sts, bool[] over)
        {
            WWW www = new WWW(packageUrlInfo[2].url);

            yield return www;

            AssetBundle ab = www.assetBundle;

            StageABInfo info = ab.mainAsset as StageABInfo;
 
            StageData sta = ab.Load(info.tutorialStage, typeof(StageData)) as StageData;
            sts.Add(sta);
            
            www.Dispose();
            www = null;

            ab.Unload(false);
            if (over.Length != 0)
                over[0] = true;
        }

        /// <summary>
        /// Each coin-mode group adds one stage picked at random from its Paths. Integer
        /// Random.Range excludes the upper bound, so with 3 paths the index is 0, 1 or 2; every
        /// group needs at least one path.
        /// </summary>
        public IEnumerator LoadStageDataAssetByCoinMode(List<StageData> sts, bool[] over)
        {
            WWW www = WWW.LoadFromCacheOrDownload(packageUrlInfo[2].url, packageUrlInfo[2].version);

            yield return www;

            AssetBundle ab = www.assetBundle;

            StageABInfo info = ab.mainAsset as StageABInfo;

            for (int i = 0; i < info.coinModeStages.Length; i++)
            {
                StageData sta = ab.Load(info.coinModeStages[i].Paths[UnityEngine.Random.Range(0, info.coinModeStages[i].Paths.Length)], typeof(StageData)) as StageData;
                sts.Add(sta);
            }

            www.Dispose();
            www = null;

            ab.Unload(false);
            if (over.Length != 0)
                over[0] = true;
        }

        /// <summary>
        /// Uses the same random pick per group as coin mode, over diamondModeStages, through the
        /// versioned cache.
        /// </summary>
        public IEnumerator LoadStageDataAssetByDiamondMode(List<StageData> sts, bool[] over)
        {
            WWW www = WWW.LoadFromCacheOrDownload(packageUrlInfo[2].url, packageUrlInfo[2].version);

            yield return www;

            AssetBundle ab = www.assetBundle;

            StageABInfo info = ab.mainAsset as StageABInfo;

            for (int i = 0; i < info.diamondModeStages.Length; i++)
            {
                StageData sta = ab.Load(info.diamondModeStages[i].Paths[UnityEngine.Random.Range(0, info.diamondModeStages[i].Paths.Length)], typeof(StageData)) as StageData;
                sts.Add(sta);
            }

            www.Dispose();
            www = null;

            ab.Unload(false);
            if (over.Length != 0)
                over[0] = true;
        }

        /// <summary>
        /// stage indexes missionModeStages directly and must be inside its range.
        /// </summary>
        public IEnumerator LoadStageDataAssetByStoryMode(List<StageData> sts, bool[] over,int stage)
        {
            WWW www = new WWW(packageUrlInfo[2].url);

            yield return www;

            AssetBundle ab = www.assetBundle;

            StageABInfo info = ab.mainAsset as StageABInfo;

            StageData sta = ab.Load(info.missionModeStages[stage], typeof(StageData)) as StageData;
            sts.Add(sta);

            www.Dispose();
            www = null;

            ab.Unload(false);
            if (over.Length != 0)
                over[0] = true;
        }

        /// <summary>
        /// Returns "_Android" in every case, so all bundle names are built for that platform alone.
        /// </summary>
        private string GetPlatformMark()
        {
            return "_Android";
        }

        private struct PackageURL
        {
            public string url;
            public int version;
        }
    }
