/*
 * Keeps a table of artist portrait atlases, keyed by name, and hands a requested atlas to the
 * caller's callback. InitArtistPortraitDB fills the table from the file names listed under the
 * "ArtistPortrait" resource path. In Developer mode each entry is an ArtistPortrait_Resource
 * loaded through Resources; in every other mode it is a downloaded ArtistPortrait_AssertBundle.
 * Init then lists the bundles whose stored time does not match the listed one. GetArtistPortrait
 * adds unknown names with the type remembered from the last init, and SetResourcePath must run
 * before any bundle entry is built.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public static class ArtistPortraitGenerator
{
    static ENUM_ResourceType m_ResourceType;
    /// <summary>
    /// One entry per atlas name, because AddResource skips names already present.
    /// </summary>
    static Dictionary<string, IArtistPortrait> m_ArtistPortraitDB = new Dictionary<string, IArtistPortrait>();
    /// <summary>
    /// Rebuilt by setNeedUpdateDB. It holds only bundle entries whose CheckVersion failed, so it is
    /// empty in Developer mode.
    /// </summary>
    static List<IArtistPortrait> m_NeedUpdateDB = new List<IArtistPortrait>();
    static float m_NecessaryDataTimer = 0.0f;

    public static void InitArtistPortraitDB(ENUM_ResourceType RType)
    {
        // Reinitialising throws away every earlier entry without unloading it.
        m_ArtistPortraitDB = new System.Collections.Generic.Dictionary<string, IArtistPortrait>();
        m_ResourceType = RType;

        if (C_ResourcePathMgr.GetResourcePath("ArtistPortrait") == null)
            return;

        foreach (string Filename in C_ResourcePathMgr.GetResourcePath("ArtistPortrait").GetAllFileName())
        {
            // The first null name ends the scan, so names listed after it are never added.
            if (Filename == null)
                break;

            AddResource(RType, Filename);
        }

        // Runs after the table is filled, because it checks only the entries present at this
        // point.
        setNeedUpdateDB();

        if (RType == ENUM_ResourceType.RunTime)
        {
            IsNecessaryDataLoaded();
        }
    }

    /// <summary>
    /// 確保必要資料已經載入 
    /// </summary>
    public static bool IsNecessaryDataLoaded()
    {

        m_NecessaryDataTimer += Time.deltaTime;
        bool NecessaryDataLoaded = true;

        if (!NecessaryDataLoaded && m_NecessaryDataTimer > 20.0f)
        {
            Debug.LogWarning("ArtistPortraitGenerator.IsNecessaryDataLoaded 超過時間,資源無法下載");
            m_NecessaryDataTimer = 0.0f;
        }

        return NecessaryDataLoaded;
    }

    public static void GetArtistPortrait(string AtlasName, IArtistPortrait.ResourceEventDelegate resourceEvent, System.Object Data)
    {
        if (string.IsNullOrEmpty(AtlasName))
        {
            return;
        }

        // An unknown name is added on demand, which makes the indexer below succeed for any
        // non-empty name.
        if (!m_ArtistPortraitDB.ContainsKey(AtlasName))
        {
            AddResource(m_ResourceType, AtlasName);
        }

        m_ArtistPortraitDB[AtlasName].getAssetBundle(resourceEvent, Data);
    }

    public static void AddResource(ENUM_ResourceType RType, string AtlasName)
    {
        if (AtlasName == null || AtlasName.Length == 0)
        {
            return;
        }

        // A duplicate name keeps its first entry, along with any atlas that entry has already
        // loaded.
        if (m_ArtistPortraitDB.ContainsKey(AtlasName))
        {
            return;
        }

        if (RType == ENUM_ResourceType.Developer)
        {
            m_ArtistPortraitDB.Add(AtlasName, new ArtistPortrait_Resource(AtlasName));
        }
        else
        {
            m_ArtistPortraitDB.Add(AtlasName, new ArtistPortrait_AssertBundle(AtlasName));
        }
    }

    public static List<IArtistPortrait> getNeedUpdateDB()
    {
        return m_NeedUpdateDB;
    }

    public static void setNeedUpdateDB()
    {
        m_NeedUpdateDB.Clear();
        foreach (IArtistPortrait ArtistPortraitData in m_ArtistPortraitDB.Values)
        {
            if (ArtistPortraitData is ArtistPortrait_AssertBundle)
            {
                ArtistPortrait_AssertBundle Data = (ArtistPortraitData as ArtistPortrait_AssertBundle);
                // Developer entries are never checked. A bundle is listed when the time saved in
                // PlayerPrefs differs from the time on its resource path.
                if (!Data.CheckVersion())
                {
                    m_NeedUpdateDB.Add(ArtistPortraitData);
                }

            }
        }
    }

    public static void resetArtistPortraitDB()
    {
        m_ArtistPortraitDB.Clear();
        // Uses the resource type saved by InitArtistPortraitDB and leaves the need-update list
        // unchanged.
        foreach (string Filename in C_ResourcePathMgr.GetResourcePath("ArtistPortrait").GetAllFileName())
        {
            if (Filename == null)
                break;
            
            AddResource(m_ResourceType, Filename);
        }
    }

    public static void Unload()
    {
        foreach (IArtistPortrait ArtistPortrait in m_ArtistPortraitDB.Values)
        {
            ArtistPortrait.Unload();
        }

        // Runs after every entry has released its atlas or bundle, so the assets those entries
        // held can now be freed.
        Resources.UnloadUnusedAssets();
    }
}

public class ArtistPortrait_AssertBundle : IArtistPortrait
{
    /// <summary>
    /// Shared by all instances and read in the constructor, so it must be set through
    /// SetResourcePath first.
    /// </summary>
    static C_ResourcePath m_WebResourcePath;
    /// <summary>
    /// One loader serves every bundle; resetAssetBundle replaces it.
    /// </summary>
    static AssetBundleLoader m_AssetBundleLoader = new AssetBundleLoader();
    AssetBundle m_GameObjectRequest;
    WWW www;

    public ArtistPortrait_AssertBundle(string Name)
        : base(Name)
    {
        // The base constructor has already received the bare name. Only the path, time and MD5
        // lookups use the name with the ".assetbundle" suffix.
        Name += ".assetbundle";

        m_GameObjectLocalPath = m_WebResourcePath.GetLocalPath(Name);
        m_GameObjectAssetPath = m_WebResourcePath.GetPath(Name);
        m_GameObjectAssetTime = m_WebResourcePath.GetTime(Name);
        m_FileMD5 = m_WebResourcePath.GetMD5(Name);

        if (m_GameObjectAssetPath == null || m_GameObjectAssetPath.Length == 0)
        {
            Debug.LogWarning("在ArtistPortrait_AssertBundle中無法取得[" + Name + "]對應的目錄");
        }
    }

    public static void SetResourcePath(C_ResourcePath Path)
    {
        m_WebResourcePath = Path;
    }

    public override bool IsLoaded()
    {
        if (m_GameObjectAssetPath == null || m_GameObjectAssetPath.Length == 0)
        {
            Debug.LogWarning("ArtistPortrait_AssertBundle.IsLoad->資源[" + m_Name + "]沒有對應的網路位址");
            return false;
        }

        bool ret = m_AssetBundleLoader.DownLoadAssetBundle(m_Name, m_GameObjectAssetPath, m_GameObjectLocalPath, m_GameObjectAssetTime, m_FileMD5);

        return ret;
    }

    public override void getAssetBundle(ResourceEventDelegate resourceEvent, System.Object Data)
    {
        // Once a bundle has loaded, the callback runs at once. Otherwise the coroutine below
        // delivers it on a later frame.
        if (m_GameObjectRequest != null)
        {
            m_GameObjectRequest = www.assetBundle;

            GameObject mainAsset = (GameObject)m_GameObjectRequest.mainAsset;
            UIAtlas atlas = mainAsset.GetComponent<UIAtlas>();

            resourceEvent(atlas, Data);
        }
        else
        {
            // The coroutine runs on SWDApplication.instance, so that object must exist whenever a
            // bundle is not yet cached.
            SWDApplication.instance.StartCoroutine(WaitForAssetBundle(resourceEvent, Data));
        }
    }

    public IEnumerator WaitForAssetBundle(ResourceEventDelegate resourceEvent, System.Object Data)
    {
        // The WWW is created once per instance and reused by later waits until Unload clears it; a
        // failed download is made again.
        if (www == null || (www.isDone && www.error != null))
            www = m_AssetBundleLoader.GetWWW(m_GameObjectLocalPath, getTimeVersion());

        while (!www.isDone)
        {
            yield return 1;
        }

        if (www.error != null)
            UnityEngine.Debug.Log(www.error);
        if (www.assetBundle == null)
        {
            UnityEngine.Debug.Log("www.assetBundle is null ");
            resourceEvent(null, Data);
            yield break;
        }

        // A failed download is logged, and a null bundle hands a null atlas to the callback.
        m_GameObjectRequest = www.assetBundle;

        GameObject mainAsset = (GameObject)m_GameObjectRequest.mainAsset;        
        UIAtlas atlas = mainAsset.GetComponent<UIAtlas>();
        if (atlas == null)
        {
            UnityEngine.Debug.Log("can't get atlas");
        }
        resourceEvent(atlas, Data);
        
    }

    public bool CheckVersion()
    {
        string[] DirName = m_GameObjectLocalPath.Split('/');
        // The key is built from the last two path segments, so "x/y/z.assetbundle" gives
        // "y/z.assetbundle". The local path needs at least one '/', or the index becomes -1 and
        // throws.
        string KeyName = DirName[DirName.Length - 2] + "/" + DirName[DirName.Length - 1];

        return PlayerPrefs.GetString(KeyName).Equals(m_GameObjectAssetTime);
    }

    public override void Unload()
    {
        if (m_GameObjectRequest == null)
            return;

        // Unload(false) frees the bundle but keeps objects already taken from it, such as an atlas
        // still held by a caller.
        m_GameObjectRequest.Unload(false);
        www = null;
        m_GameObjectRequest = null;
    }

    int getTimeVersion()
    {
        string returnTime = m_GameObjectAssetTime.Replace("-", string.Empty);
        returnTime = returnTime.Replace(" ", string.Empty);
        returnTime = returnTime.Replace(":", string.Empty);

        // Strips '-', ' ' and ':', then takes eight digits from index 4. For example, "1234-56-78
        // 90:12:34" becomes "12345678901234", which yields 56789012. The time string must leave at
        // least twelve characters after stripping.
        return int.Parse(returnTime.Substring(4, 8));
    }

    public static void resetAssetBundle()
    {
        m_AssetBundleLoader = new AssetBundleLoader();
    }
}

public class ArtistPortrait_Resource : IArtistPortrait
{
    UIAtlas m_UIAtlas;

    public ArtistPortrait_Resource(string Name)
        : base(Name)
    {
        // For the name "A", the load path is "Assetbundles/Atlas/ArtistPortrait/A".
        string ResourcePath = "Atlas/ArtistPortrait/" + Name;
        m_GameObjectAssetPath = "Assetbundles/" + ResourcePath;
    }

    public override bool IsLoaded()
    {
        if (Resources.Load(m_GameObjectAssetPath, typeof(UIAtlas)) == null)
        {
            Debug.LogWarning("ArtistPortrait_Resource指定的料件不存在:" + m_GameObjectAssetPath);
            return false;
        }
        return true;
    }

    public override void getAssetBundle(ResourceEventDelegate resourceEvent, System.Object Data)
    {
        // The atlas is loaded once and reused by later calls until Unload clears it.
        if (m_UIAtlas == null)
        {
            m_UIAtlas = (UIAtlas)Resources.Load(m_GameObjectAssetPath, typeof(UIAtlas));
        }

        if (m_UIAtlas == null)
        {
            Debug.LogError("Resources.Load can't find " + m_GameObjectAssetPath + " data");
            return;
        }

        resourceEvent(m_UIAtlas, Data);
    }

    public override void Unload()
    {
        // Only the reference is dropped, so the next getAssetBundle loads the atlas again through
        // Resources.Load.
        m_UIAtlas = null;
    }
}
