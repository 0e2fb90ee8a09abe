/*
 * Builds and queries the scene table of this partial class. InitSceneDB refills m_SceneDataDB and
 * then recomputes which asset-bundle scenes are out of date. GetScene starts loading one scene by
 * name, and callers read the outdated list through getNeedUpdateDB. InitSceneDB replaces the
 * dictionary, so any entries added earlier are dropped.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 這是專門處理場景切換的類別..用法與UIGenerator並無太大差異
/// 但是此程式只會在它自己的範圍內新增與刪除,
/// 而且比較安全..當他產生的資料與SceneDataGenerator 的資料雷同時
/// 是不會進行任何刪除的
/// </summary>
public static partial class SceneDataGenerator
{
    /// <summary>
    /// Holds only SceneData_AssetBundle entries whose stored version differs from the listed asset
    /// time. It is rebuilt by setNeedUpdateDB.
    /// </summary>
    private static List<ISceneData> m_NeedUpdateDB= new List<ISceneData>();
    
    /// <summary> 起始化場景
    /// 這函式的作用是抓取工程檔裡面的特定場景
    /// </summary>
    public static void InitSceneDB(ENUM_ResourceType RType)
    {
        m_SceneDataDB = new Dictionary<string, ISceneData>();

        // These seven names are registered as Developer entries whatever RType is. The loop below
        // skips them because they are already keys.
        AddResource(ENUM_ResourceType.Developer, "logo");
        AddResource(ENUM_ResourceType.Developer, "swd3");
        AddResource(ENUM_ResourceType.Developer, "login");
        AddResource(ENUM_ResourceType.Developer, "selectrole");
        AddResource(ENUM_ResourceType.Developer, "randcard");
        AddResource(ENUM_ResourceType.Developer, "ResourceUpdate");
		AddResource(ENUM_ResourceType.Developer, "empty");

        // Null names and names already present are skipped with continue, so a null name does not
        // end the scan.
        foreach (string AreaMapName in C_ResourcePathMgr.GetResourcePath("Scenes").GetAllFileName())
        {
            if (AreaMapName == null || m_SceneDataDB.ContainsKey(AreaMapName))
                continue;
            AddResource(RType, AreaMapName);
        }
        setNeedUpdateDB();
        if (RType == ENUM_ResourceType.RunTime)
        { 
        }
    }
    public static void GetScene(string SceneName, object Data)
    {
        // An unknown name only logs a warning; no callback runs and loadedLevelName is left
        // unchanged.
        if (!m_SceneDataDB.ContainsKey(SceneName))
        {
			Debug.LogWarning("要載入的場景不存在:"+SceneName);
            return;
        }
		m_SceneDataDB[SceneName].getAssetBundle(SceneName, new ISceneData.ResourceEventDelegate(sceneCB), Data);
        // The level name is recorded right after loading starts. For asset-bundle scenes the load
        // runs as a coroutine, so the name is set before the level has finished loading.
        SWDApplication.instance.loadedLevelName = SceneName;
    }
    
    public static void setNeedUpdateDB()
    {
        // Clearing first keeps repeated calls from piling up duplicate entries.
        m_NeedUpdateDB.Clear();
        foreach (ISceneData Data in m_SceneDataDB.Values)
        {
            if (Data is SceneData_AssetBundle)
            {
                SceneData_AssetBundle sceneAsset = (Data as SceneData_AssetBundle);
                if (!sceneAsset.CheckVersion())
                {
                    m_NeedUpdateDB.Add(Data);
                }
            }
        }
    }
    /// <summary>
    /// Returns the field itself, so a later setNeedUpdateDB call clears and refills the same list
    /// that earlier callers hold.
    /// </summary>
    public static List<ISceneData> getNeedUpdateDB()
    {
        return m_NeedUpdateDB;
    }

    /// <summary> 
	/// 這個測試回傳函式
	/// 場景並不會載入用
	/// </summary>
	public static void sceneCB(float progress, object data)
	{
		// GetScene passes this as the progress callback. The asset-bundle path calls it once per
		// frame while downloading and once with 1.0 on success.
		Debug.LogWarning("progress:" + progress);
	}

} //SceneDataGenerator
