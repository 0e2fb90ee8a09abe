/*
 * Keeps a name-to-ISceneMap table for scene-map atlases. InitSceneMapDB fills it from the
 * "SceneMap" resource path, stores the resource type and recomputes the outdated list. GetSceneMap
 * serves a request and registers unknown names on demand. Unload releases every entry, and
 * resetSceneMapDB rebuilds the table with the stored type.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 這是用來處理場景地圖圖案的類別..
/// 有別於一般情況的
/// </summary>
public static class SceneMapGenerator
{
    //裡面放的是字典陣列
    private static Dictionary<string, ISceneMap> m_SceneMapDB = new Dictionary<string, ISceneMap>();
    private static List<ISceneMap> m_NeedUpdateDB= new List<ISceneMap>();
    
    /// <summary>
    /// Used by GetSceneMap and resetSceneMapDB. It keeps the enum's default value until
    /// InitSceneMapDB has run.
    /// </summary>
    private static ENUM_ResourceType m_ResourceType;
	/// <summary>
	/// Shared across every IsNecessaryDataLoaded call and grows by each call's frame time.
	/// </summary>
	private static float m_NecessaryDataTimer = 0f;
    
	/// <summary> 起始化場景地圖
    /// 這函式的作用是抓取工程檔裡面的場景地圖
    /// </summary>
    public static void InitSceneMapDB(ENUM_ResourceType RType)
    {
        m_SceneMapDB = new Dictionary<string, ISceneMap>();
        m_ResourceType = RType;
        // When the path is missing, the table stays empty and m_NeedUpdateDB keeps whatever it
        // held before.
        if(C_ResourcePathMgr.GetResourcePath("SceneMap")==null)
            return;
        foreach (string AreaMapName in C_ResourcePathMgr.GetResourcePath("SceneMap").GetAllFileName())
        {
            // A null name ends the loop, so no later name in the listing is registered.
            if (AreaMapName == null)
                break;
            AddResource(RType, AreaMapName);
        }
        setNeedUpdateDB();
        if (RType == ENUM_ResourceType.RunTime)
        {
            IsNecessaryDataLoaded();
        }
    }
    
	/// <summary> 確認是否必要資料都已經讀取完成
	/// 起始化完成之前必須先呼叫這個函式,
	/// 確認必要的資料已經讀取完成..而且一定是RunTime結構才會成立
	/// </summary> 
	public static bool IsNecessaryDataLoaded()
	{
		m_NecessaryDataTimer+=Time.deltaTime;
		bool bDataResult=true;
		if(!bDataResult && m_NecessaryDataTimer>20f)
		{	
			Debug.LogWarning("SceneMapGenerator.IsNecessaryDataLoaded 超過時間,資源無法下載");
			m_NecessaryDataTimer=0f;
		}
		return bDataResult;
	}

    /// <summary>
    /// Empty names return without calling the callback. Unknown names are added with the stored
    /// type before use. The callback may run at once or on a later frame, depending on the entry.
    /// </summary>
    public static void GetSceneMap(string AtlasName,ISceneMap.ResourceEventDelegate resourceEvent, object Data)
    {
        if (string.IsNullOrEmpty(AtlasName))
            return;
        if (!m_SceneMapDB.ContainsKey(AtlasName))
        {
            AddResource(m_ResourceType, AtlasName);
        }
        m_SceneMapDB[AtlasName].getAssetBundle(resourceEvent, Data);
    }
    

    public static void AddResource(ENUM_ResourceType RType , string AtlasName)
    {
        // Null, empty or already-present names are ignored silently. Developer picks the
        // Resources-based class, and every other type picks the asset-bundle class.
        if (AtlasName == null || AtlasName.Length == 0 || m_SceneMapDB.ContainsKey(AtlasName))
            return;
        //地圖的確認只會在連線模式裡作動
        if (RType == ENUM_ResourceType.Developer)
        {
            m_SceneMapDB.Add(AtlasName, new SceneMap_Resource(AtlasName));
        }
        else
        {
            m_SceneMapDB.Add(AtlasName, new SceneMap_AssetBundle(AtlasName));
        }
    }

    public static List<ISceneMap> getNeedUpdateDB()
    {
        return m_NeedUpdateDB;
    }

    /// <summary>
    /// Only asset-bundle entries are checked, so Resource entries never appear in the list.
    /// </summary>
    public static void setNeedUpdateDB()
    {
        m_NeedUpdateDB.Clear();
        foreach (ISceneMap Data in m_SceneMapDB.Values)
        {
            if (Data is SceneMap_AssetBundle)
            {
                SceneMap_AssetBundle data = (Data as SceneMap_AssetBundle);
                if (!data.CheckVersion())
                {
                    m_NeedUpdateDB.Add(Data);
                }
            }
        }
    }
    /// <summary>
    /// Entries are dropped without calling their Unload. The path is not null-checked here, and the
    /// outdated list is not recomputed.
    /// </summary>
    public static void resetSceneMapDB() {
        m_SceneMapDB.Clear();
		foreach (string AreaMapName in C_ResourcePathMgr.GetResourcePath("SceneMap").GetAllFileName())
        {
            if (AreaMapName == null)
                break;
            AddResource(m_ResourceType, AreaMapName);
        }
    }

    public static void Unload()
    {
        // Entries stay in the table, so a later GetSceneMap loads again. UnloadUnusedAssets then
        // frees assets no longer referenced, including atlases whose references were cleared.
        foreach(ISceneMap Data in m_SceneMapDB.Values)
        {
            Data.Unload();
        }
        Resources.UnloadUnusedAssets();
    }
}
