/*
 * Static registry that maps prefab names to loaders, choosing a Resources-based loader in
 * Developer mode and an asset-bundle loader otherwise. InitGameObjectPrefabDB fills it from the
 * "GameObjectPrefab" update list, then builds the list of bundles whose stored time differs from
 * the server's. GetGameObjectPrefab later adds any name it has not seen and hands the request to
 * that entry. In other modes, GameObjectPrefab_AssetBundle.SetResourcePath must run before entries
 * are added, because the bundle constructor reads that static path.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
//=============================================================================


//=============================================================================
public static class GameObjectPrefabGenerator
{
  /// <summary>
  /// Remembered by Init so later lazy adds and resets create the same kind of loader.
  /// </summary>
  private static ENUM_ResourceType   m_ResourceType       = ENUM_ResourceType.Developer;
  private static Dictionary<string,IGameObjectPrefab> m_GameObjectPrefab = new Dictionary<string,IGameObjectPrefab>();
  private static List<IGameObjectPrefab> m_NeedUpdateDB = new List<IGameObjectPrefab>();
  //--------------------------------------
  // 程式啟動時讀入GameObjectPrefab的資料,避免程式在運作中,才讀資料
  //--------------------------------------
  //--------------------------------------
  private static float m_NecessaryDataTimer = 0.0f;
  //--------------------------------------
  public static void InitGameObjectPrefabDB(ENUM_ResourceType RType)
  {
    m_GameObjectPrefab = new Dictionary<string,IGameObjectPrefab>();
    m_ResourceType     = RType;

    List<string> _AllFileName = C_ResourcePathMgr.GetResourcePath("GameObjectPrefab").GetAllFileName();
    // Registration stops at the first null name, so any later names are skipped.
    foreach (string _StrFileName in _AllFileName)
    {
      if (null == _StrFileName )
        break;
      AddResource(RType,_StrFileName);
    }

    // Runs after the loop because it scans the whole table.
    setNeedUpdateDB();

    // 必要程式一定要讀入的方式,是依靠TimeOut強制讀到圖事來退出
    if (ENUM_ResourceType.RunTime == RType)
      IsNecessaryDataLoaded();
  }
  //--------------
  public static bool IsNecessaryDataLoaded()
  {
    // Adds this frame's time to the shared timer and reports the data as loaded.
    m_NecessaryDataTimer += Time.deltaTime;
    bool _IsLoaded = true;

    if (_IsLoaded == false)
    {
      if ( m_NecessaryDataTimer > 20.0f )
      {
        Debug.LogWarning(
            "GameObjectPrefabGenerator.IsNecessaryDataLoaded 超過時間,資源無法下載"
            );
        m_NecessaryDataTimer = 0.0f;
      }
    }

    return _IsLoaded;
  }
  //--------------------------------------
  public static void GetGameObjectPrefab(
    string                                    AtlasName,
    IGameObjectPrefab.ResourceEventDelegate   resourceEvent,
    System.Object                             Data)
  {
    if (string.IsNullOrEmpty(AtlasName))
      return;

    if ( false == m_GameObjectPrefab.ContainsKey(AtlasName))
    {
     // An unknown name gets a loader of the remembered kind, so the indexer below finds it.
     AddResource(m_ResourceType,AtlasName);
    }

    m_GameObjectPrefab[AtlasName].getAssetBundle(
			resourceEvent,
			Data);
  }
  //--------------------------------------
  public static void AddResource(ENUM_ResourceType RType ,string EnemyName)
  {
    if (EnemyName == null || EnemyName.Length == 0)
      return;

    // A duplicate is ignored, keeping the first loader and any asset it holds.
    if (m_GameObjectPrefab.ContainsKey(EnemyName))
      return;

    if (ENUM_ResourceType.Developer == RType)
    {
      m_GameObjectPrefab.Add(EnemyName,new GameObjectPrefab_Resource(EnemyName));
    }
    else
    {
      m_GameObjectPrefab.Add(EnemyName,new GameObjectPrefab_AssetBundle(EnemyName));
    }
  }
  //--------------------------------------
	public static List<IGameObjectPrefab> getNeedUpdateDB()
	{
		return m_NeedUpdateDB;
	}
  //--------------------------------------
	public static void setNeedUpdateDB()
	{
		m_NeedUpdateDB.Clear();
		foreach( IGameObjectPrefab _Value in m_GameObjectPrefab.Values )
		{
			// Only bundle entries are version-checked, so in Developer mode the list stays empty.
			if(_Value is GameObjectPrefab_AssetBundle)
			{
				GameObjectPrefab_AssetBundle _GameObjectPrefab_AssetBundle = _Value as GameObjectPrefab_AssetBundle;
				if(_GameObjectPrefab_AssetBundle.CheckVersion() == false)
				{
					m_NeedUpdateDB.Add(_Value);
				}
			}
		}
	}
	//--------------------------------------
	public static void resetGameObjectPrefabDB()
	{
		// Refills the same table instance. The need-update list is not rebuilt here.
		m_GameObjectPrefab.Clear();
		List<string> _AllFileName = C_ResourcePathMgr.GetResourcePath("GameObjectPrefab").GetAllFileName();
		foreach (string _StrFileName in _AllFileName)
		{
			if (null == _StrFileName )
				break;
			AddResource(m_ResourceType,_StrFileName);
		}
	}
  //--------------------------------------
  public static void Unload()
  {
    foreach( IGameObjectPrefab _Value in m_GameObjectPrefab.Values)
    {
      _Value.Unload();
    }
    // Runs after each entry has dropped its asset, so objects no longer referenced can be freed.
    Resources.UnloadUnusedAssets();
  }
}
