/*
 * Registry of room loaders keyed by name, built from the "Room" update list. IRoom holds the list
 * data and declares an asynchronous fetch whose callback receives the room GameObject and the
 * caller's Data object. The generator chooses Room_Resource in Developer mode and Room_AssetBundle
 * otherwise. It tracks bundles whose stored time is out of step with the server and adds unknown
 * names when GetRoom asks for them. Room_AssetBundle.SetResourcePath has to run before bundle
 * entries are created.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
//=============================================================================
public abstract class IRoom
{
  protected string m_Name;
  protected string m_GameObjectAssetPath;
  protected string m_GameObjectLocalPath;
  protected string m_GameObjectAssetTime;
  protected string m_FileMD5;
  //--------------------------------------
  public delegate void ResourceEventDelegate(GameObject gameObject, object Data);
  //--------------------------------------
  public abstract bool IsLoaded();
  public abstract void getAssetBundle(IRoom.ResourceEventDelegate resourceEvent, object Data);
  public abstract void Unload();
  //--------------------------------------
  public IRoom(string Name)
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
public static class RoomGenerator
{
  private static ENUM_ResourceType   m_ResourceType       = ENUM_ResourceType.Developer;
  private static Dictionary<string,IRoom> m_RoomDB = new Dictionary<string,IRoom>();
  private static List<IRoom> m_NeedUpdateDB = new List<IRoom>();
  //--------------------------------------
  // 程式啟動時讀入Room的資料,避免程式在運作中,才讀資料
  //--------------------------------------
  //--------------------------------------
  private static float m_NecessaryDataTimer = 0.0f;
  //--------------------------------------
  public static void InitRoomDB(ENUM_ResourceType RType)
  {
    // Replaces the table and stores RType for later lazy adds and resets.
    m_RoomDB           = new Dictionary<string,IRoom>();
    m_ResourceType     = RType;

    List<string> _AllFileName = C_ResourcePathMgr.GetResourcePath("Room").GetAllFileName();
    foreach (string _StrFileName in _AllFileName)
    {
      // A null name ends registration early.
      if (null == _StrFileName )
        break;
      AddResource(RType,_StrFileName);
    }

    // Comes after the loop because it needs the full table.
    setNeedUpdateDB();

    // 必要程式一定要讀入的方式,是依靠TimeOut強制讀到圖事來退出
    if (ENUM_ResourceType.RunTime == RType)
      IsNecessaryDataLoaded();
  }
  //--------------
  public static bool IsNecessaryDataLoaded()
  {
    // Adds frame time to the timer and reports loaded.
    m_NecessaryDataTimer += Time.deltaTime;
    bool _IsLoaded = true;

    if (_IsLoaded == false)
    {
      if ( m_NecessaryDataTimer > 20.0f )
      {
        Debug.LogWarning(
            "RoomGenerator.IsNecessaryDataLoaded 超過時間,資源無法下載"
            );
        m_NecessaryDataTimer = 0.0f;
      }
    }

    return _IsLoaded;
  }
  //--------------------------------------
  public static void GetRoom(
    string                        AtlasName,
    IRoom.ResourceEventDelegate   resourceEvent,
    System.Object                 Data)
  {
    if (string.IsNullOrEmpty(AtlasName))
      return;

    // Unknown names are added with the stored mode, so the lookup below finds any non-empty name.
    if ( false == m_RoomDB.ContainsKey(AtlasName))
    {
      AddResource(m_ResourceType,AtlasName);
    }

    m_RoomDB[AtlasName].getAssetBundle(
			resourceEvent,
			Data);
  }
  //--------------------------------------
  public static void AddResource(ENUM_ResourceType RType ,string RoomName)
  {
    if (RoomName == null || RoomName.Length == 0)
      return;

    if (m_RoomDB.ContainsKey(RoomName))
      return;

    // Developer mode reads from Resources, and every other mode reads bundles.
    if (ENUM_ResourceType.Developer == RType)
    {
      m_RoomDB.Add(RoomName,new Room_Resource(RoomName));
    }
    else
    {
      m_RoomDB.Add(RoomName,new Room_AssetBundle(RoomName));
    }
  }
  //--------------------------------------
	public static List<IRoom> getNeedUpdateDB()
	{
		return m_NeedUpdateDB;
	}
  //--------------------------------------
	public static void setNeedUpdateDB()
	{
		m_NeedUpdateDB.Clear();
		foreach( IRoom _Value in m_RoomDB.Values )
		{
			// Only bundle entries whose CheckVersion fails are collected.
			if(_Value is Room_AssetBundle)
			{
				Room_AssetBundle _Room_AssetBundle = _Value as Room_AssetBundle;
				if(_Room_AssetBundle.CheckVersion() == false)
				{
					m_NeedUpdateDB.Add(_Value);
				}
			}
		}
	}
  //--------------------------------------
	public static void resetRoomDB()
	{
		// Keeps the same dictionary and does not rebuild the need-update list.
		m_RoomDB.Clear();
		List<string> _AllFileName = C_ResourcePathMgr.GetResourcePath("Room").GetAllFileName();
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
    foreach( IRoom _Value in m_RoomDB.Values)
    {
      _Value.Unload();
    }
    // Runs after every entry has released its reference.
    Resources.UnloadUnusedAssets();
  }
}
