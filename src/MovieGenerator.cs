/*
 * Registry of movie entries keyed by name, filled from the "Movie" update list. IMovie gives each
 * entry its name and the list data fields. The generator picks Movie_Resource in Developer mode
 * and Movie_AssetBundle otherwise. It then collects the bundle entries whose recorded time differs
 * from the server's. It offers no fetch call; entries are reached through getNeedUpdateDB or the
 * reset and unload calls.
 */
using System.Collections.Generic;
using UnityEngine;
//=============================================================================
public abstract class IMovie
{
  /// <summary>
  /// Holds the bare name as registered. Subclasses add the extension only when looking up list
  /// data.
  /// </summary>
  protected string m_Name;
  protected string m_GameObjectAssetPath;
  protected string m_GameObjectLocalPath;
  protected string m_GameObjectAssetTime;
  protected string m_FileMD5;
  //--------------------------------------
  public abstract bool IsLoaded();
  public abstract void Unload();
  //--------------------------------------
  public IMovie(string Name)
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
public static class MovieGenerator
{
  private static ENUM_ResourceType   m_ResourceType       = ENUM_ResourceType.Developer;
  private static Dictionary<string,IMovie> m_MovieDB = new Dictionary<string,IMovie>();
  private static List<IMovie> m_NeedUpdateDB = new List<IMovie>();
  //--------------------------------------
  // 程式啟動時讀入Movie的資料,避免程式在運作中,才讀資料
  //--------------------------------------
  //--------------------------------------
  private static float m_NecessaryDataTimer = 0.0f;
  //--------------------------------------
  public static void InitMovieDB(ENUM_ResourceType RType)
  {
    // A new table replaces the old one, so entries from an earlier Init are dropped without
    // Unload.
    m_MovieDB      = new Dictionary<string,IMovie>();
    m_ResourceType = RType;

    List<string> _AllFileName = C_ResourcePathMgr.GetResourcePath("Movie").GetAllFileName();
    // Stops at the first null name.
    foreach (string _StrFileName in _AllFileName)
    {
      if (null == _StrFileName )
        break;
      AddResource(RType,_StrFileName);
    }

    // Rebuilt after registration so it covers every entry just added.
    setNeedUpdateDB();


    // 必要程式一定要讀入的方式,是依靠TimeOut強制讀到圖事來退出
    if (ENUM_ResourceType.RunTime == RType)
      IsNecessaryDataLoaded();
  }
  //--------------
  public static bool IsNecessaryDataLoaded()
  {
    m_NecessaryDataTimer += Time.deltaTime;
    bool _IsLoaded = true;

    if (_IsLoaded == false)
    {
      if ( m_NecessaryDataTimer > 20.0f )
      {
        Debug.LogWarning(
            "MovieGenerator.IsNecessaryDataLoaded 超過時間,資源無法下載"
            );
        m_NecessaryDataTimer = 0.0f;
      }
    }

    return _IsLoaded;
  }
  //--------------------------------------
  public static void AddResource(ENUM_ResourceType RType ,string AtlasName)
  {
    if (AtlasName == null || AtlasName.Length == 0)
      return;

    // A repeated name keeps its first entry.
    if (m_MovieDB.ContainsKey(AtlasName))
      return;

    if (ENUM_ResourceType.Developer == RType)
    {
      m_MovieDB.Add(AtlasName,new Movie_Resource(AtlasName));
    }
    else
    {
      m_MovieDB.Add(AtlasName,new Movie_AssetBundle(AtlasName));
    }
  }
  //--------------------------------------
	public static List<IMovie> getNeedUpdateDB()
	{
		return m_NeedUpdateDB;
	}
  //--------------------------------------
	public static void setNeedUpdateDB()
	{
		// Cleared first, so the list reflects only the current table. Developer-mode entries are
		// never added.
		m_NeedUpdateDB.Clear();
		foreach( IMovie _Value in m_MovieDB.Values )
		{
			if(_Value is Movie_AssetBundle)
			{
				Movie_AssetBundle _Movie_AssetBundle = _Value as Movie_AssetBundle;
				if(_Movie_AssetBundle.CheckVersion() == false)
				{
					m_NeedUpdateDB.Add(_Value);
				}
			}
		}
	}
  //--------------------------------------
	public static void resetMovieDB()
	{
		// Refills with the mode stored by the last Init. The need-update list keeps its old
		// contents until setNeedUpdateDB runs again.
		m_MovieDB.Clear();
		List<string> _AllFileName = C_ResourcePathMgr.GetResourcePath("Movie").GetAllFileName();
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
    foreach( IMovie _Value in m_MovieDB.Values)
    {
      _Value.Unload();
    }
    Resources.UnloadUnusedAssets();
  }
}
