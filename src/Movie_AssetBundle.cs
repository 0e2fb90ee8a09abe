/*
 * Describes one movie file listed as "<name>.mp4" in the "Movie" update list and lets the shared
 * bundle loader fetch it. Entries can be built only after SetResourcePath, since the constructor
 * reads that static list.
 */
using System;
using UnityEngine;

public class Movie_AssetBundle : IMovie
{
  private AssetBundle m_GameObjectRequest;
  //-------------------------------------
  public Movie_AssetBundle(string Name):base(Name)
  {
    // For example, "intro" is looked up as "intro.mp4". An unlisted name leaves path, time and MD5
    // empty.
    Name += ".mp4";
    //--------------
    m_GameObjectLocalPath  = m_WebResourcePath.GetLocalPath(Name);
    m_GameObjectAssetPath  = m_WebResourcePath.GetPath(Name);
    m_GameObjectAssetTime  = m_WebResourcePath.GetTime(Name);
    m_FileMD5              = m_WebResourcePath.GetMD5(Name);

    if (m_GameObjectAssetPath == null || m_GameObjectAssetPath.Length == 0 )
    {
      Debug.LogWarning("在Movie_AssetBundle中無法取得["+ Name + "]對應的目錄");
    }
  }
  //-------------------------------------
  private static  AssetBundleLoader m_AssetBundleLoader = new AssetBundleLoader();
  private static C_ResourcePath     m_WebResourcePath;
  //-------------------------------------
  public static void SetResourcePath(C_ResourcePath Path)
  {
    m_WebResourcePath = Path;
  }
  //---------------------------------------
  public override bool IsLoaded()
  {
    // 檢查路徑是否已經讀入
    if (m_GameObjectAssetPath == null || m_GameObjectAssetPath.Length == 0)
    {
      Debug.LogWarning( "Movie_AssetBundle.IsLoad->資源["+m_Name+ "]沒有對應的網路位址");
      return false;
    }

    // Without a listed path it fails at once. Otherwise the result is whatever the shared loader
    // reports for this entry's paths, time and MD5.
    return m_AssetBundleLoader.DownLoadAssetBundle(
                                m_Name,
                                m_GameObjectAssetPath,
                                m_GameObjectLocalPath,
                                m_GameObjectAssetTime,
                                m_FileMD5);
  }
  //---------------------------------------
  public bool CheckVersion()
  {
    // Compares the PlayerPrefs value under the last two local path segments, e.g.
    // "Movie/intro.mp4", with the list time. A missing key reads as empty and counts as outdated.
    string [] _path = m_GameObjectLocalPath.Split('/');
    string _PathName = _path[_path.Length-2] + "/" +  _path[_path.Length-1];
    string _Time = PlayerPrefs.GetString(_PathName);
    return( _Time.Equals(m_GameObjectAssetTime) );
  }
  //-------------------------------------
  public override void Unload()
  {
    if (  null == m_GameObjectRequest )
      return;

    m_GameObjectRequest.Unload(false);
    m_GameObjectRequest = null;
  }
	//--------------------------------------
	private int getTimeVersion()
	{
		string _TimeVersipn = m_GameObjectAssetTime.Replace("-",string.Empty);
		_TimeVersipn = _TimeVersipn.Replace(" ",string.Empty);
		_TimeVersipn = _TimeVersipn.Replace(":",string.Empty);
		return int.Parse(_TimeVersipn.Substring(4,8)) ;
	}
	//-------------------------------------
	public static void resetAssetBundle()
	{
		m_AssetBundleLoader = new AssetBundleLoader();
	}
}
