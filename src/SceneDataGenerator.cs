/*
 * Registry of scene entries keyed by scene name, filled from the "Scene" update list. ISceneData
 * differs from the other resource bases: its fetch takes the scene name and its callback reports a
 * float progress. InitUIDB picks SceneData_Resource in Developer mode and SceneData_AssetBundle
 * otherwise. GetSceneData registers unknown names and then passes the name on as the scene to
 * load. No version list is kept here.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
//=============================================================================
public abstract class ISceneData
{
  protected string m_Name;
  protected string m_GameObjectLocalPath;
  protected string m_GameObjectAssetPath;
  protected string m_GameObjectAssetTime;
  protected string m_FileMD5;
  //--------------------------------------
  public delegate void ResourceEventDelegate(float progress, object data);
  //--------------------------------------
  public abstract bool IsLoaded();
  public abstract void getAssetBundle(string SceneName, ISceneData.ResourceEventDelegate resourceEvent, object Data);
  //--------------------------------------
  public ISceneData(string Name)
  {
    m_Name = Name;
  }
  //--------------------------------------
  public string GetName()
  {
    return m_Name;
  }
}
//=============================================================================
public static partial class SceneDataGenerator
{
  private static ENUM_ResourceType  m_ResourceType       = ENUM_ResourceType.Developer;
  private static Dictionary<string,ISceneData> m_SceneDataDB = new Dictionary<string,ISceneData>();
  //--------------------------------------
  // 程式啟動時讀入Scene的資料,避免程式在運作中,才讀資料
  //--------------------------------------
  //--------------------------------------
  private static float m_NecessaryDataTimer = 0.0f;
  //--------------------------------------
  public static void InitUIDB(ENUM_ResourceType RType)
  {
    // Replaces the table and stores RType for names added later.
    m_SceneDataDB      = new Dictionary<string,ISceneData>();

    m_ResourceType     = RType;

    List<string> _AllFileName = C_ResourcePathMgr.GetResourcePath("Scene").GetAllFileName();
    foreach (string _StrFileName in _AllFileName)
    {
      // The first null name ends the loop.
      if (null == _StrFileName )
        break;
      AddResource(RType,_StrFileName);
    }

    // 必要程式一定要讀入的方式,是依靠TimeOut強制讀到圖事來退出
    if (ENUM_ResourceType.RunTime == RType)
      IsNecessaryDataLoaded();
  }
  //--------------
  public static bool IsNecessaryDataLoaded()
  {
    // Accumulates frame time and reports loaded.
    m_NecessaryDataTimer += Time.deltaTime;
    bool _IsLoaded = true;

    if (_IsLoaded == false)
    {
      if ( m_NecessaryDataTimer > 20.0f )
      {
        Debug.LogWarning(
            "SceneDataGenerator.IsNecessaryDataLoaded 超過時間,資源無法下載"
            );
        m_NecessaryDataTimer = 0.0f;
      }
    }

    return _IsLoaded;
  }
  //--------------------------------------
  public static void GetSceneData(
    string                      AtlasName,
    ISceneData.ResourceEventDelegate   resourceEvent,
    System.Object                        Data)
  {
    if (string.IsNullOrEmpty(AtlasName))
      return;

    // An unknown name is registered and then loaded in this same call.
    if ( false == m_SceneDataDB.ContainsKey(AtlasName))
    {
      AddResource(m_ResourceType,AtlasName);
      Debug.LogWarning("在SceneDataGenerator.GetGameSceneData中找不到對應的[" + AtlasName +"]資料");
    }

    // The registry key doubles as the scene name passed to the entry.
    m_SceneDataDB[AtlasName].getAssetBundle(AtlasName,
			resourceEvent,
			Data);
  }
  //--------------------------------------
  public static void AddResource(ENUM_ResourceType RType ,string UIName)
  {
    if (UIName == null || UIName.Length == 0)
      return;

    // A repeated name keeps its first entry.
    if (m_SceneDataDB.ContainsKey(UIName))
      return;

    if (ENUM_ResourceType.Developer == RType)
    {
      m_SceneDataDB.Add(UIName,new SceneData_Resource(UIName));
    }
    else
    {
      m_SceneDataDB.Add(UIName,new SceneData_AssetBundle(UIName));
    }
  }
}
