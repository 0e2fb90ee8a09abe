/*
 * Loads one prefab from an asset bundle listed in the "GameObjectPrefab" update list and delivers
 * its main GameObject through a callback. The constructor copies the list entry for
 * "<name>.assetbundle". IsLoaded hands those details to a loader shared by all instances.
 * getAssetBundle either answers at once from a cached bundle or starts a coroutine that opens the
 * local file. CheckVersion compares the server time with one kept in PlayerPrefs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameObjectPrefab_AssetBundle : IGameObjectPrefab
{
  private AssetBundle m_GameObjectRequest;
  private WWW www;
  //-------------------------------------
  public GameObjectPrefab_AssetBundle(string Name):base(Name)
  {
    // The base class keeps the bare name and only the lookup key carries the extension, e.g.
    // "chair" looks up "chair.assetbundle".
    Name += ".assetbundle";
    //--------------
    m_GameObjectLocalPath  = m_WebResourcePath.GetLocalPath(Name);
    m_GameObjectAssetPath  = m_WebResourcePath.GetPath(Name);
    m_GameObjectAssetTime  = m_WebResourcePath.GetTime(Name);
    m_FileMD5              = m_WebResourcePath.GetMD5(Name);

    // An unlisted name leaves all four fields empty. IsLoaded and WaitForAssetBundle check the
    // path before using them.
    if (m_GameObjectAssetPath == null || m_GameObjectAssetPath.Length == 0 )
    {
      Debug.LogWarning("在GameObjectPrefab_AssertBundle中無法取得["+ Name + "]對應的目錄");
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
      Debug.LogWarning( "GameObjectPrefab_AssertBundle.IsLoad->資源["+m_Name+ "]沒有對應的網路位址");
      return false;
    }

    return m_AssetBundleLoader.DownLoadAssetBundle(
                                m_Name,
                                m_GameObjectAssetPath,
                                m_GameObjectLocalPath,
                                m_GameObjectAssetTime,
                                m_FileMD5);
  }
  //-------------------------------------
  public override void getAssetBundle(IGameObjectPrefab.ResourceEventDelegate resourceEvent,object Data)
  {
    if (m_GameObjectRequest != null)
    {
      // A cached bundle means www finished earlier, so the callback runs synchronously in this
      // call.
      m_GameObjectRequest = this.www.assetBundle;
      GameObject _AssetObject = (GameObject)m_GameObjectRequest.mainAsset;
      resourceEvent(_AssetObject,Data);
    }else
    {
      // Otherwise the callback runs in a later frame, from the coroutine.
      SWDApplication.instance.StartCoroutine(WaitForAssetBundle(resourceEvent,Data));
    }
  }
  //-------------------------------------
  public IEnumerator WaitForAssetBundle(IGameObjectPrefab.ResourceEventDelegate resourceEvent,object Data)
  {
    // A name absent from the server list has no path or time to load with.
    if (m_GameObjectAssetPath == null || m_GameObjectAssetPath.Length == 0)
    {
      resourceEvent(null,Data);
      yield break;
    }

    // A request that is still running is reused, so a second call made before the first finishes
    // waits on the same download. Only a missing or failed request is replaced.
    if (this.www == null || (this.www.isDone && this.www.error != null))
    {
      this.www =  m_AssetBundleLoader.GetWWW(m_GameObjectLocalPath,this.getTimeVersion());
    }

    while (!this.www.isDone)
    {
      yield return 1;
    }

    // Failures are only logged. The callback still runs, with null when no bundle or main asset
    // was obtained.
    if ( www.error != null )
    {
      Debug.Log(www.error);
    }

    if ( this.www.assetBundle == null )
    {
      Debug.Log("www.assetBundle is null ");
    }

    this.m_GameObjectRequest = this.www.assetBundle;
    GameObject textAsset = (m_GameObjectRequest != null) ? (GameObject)m_GameObjectRequest.mainAsset : null;

    if ( textAsset == null )
    {
      Debug.Log("can't get GameObject");
    }
    resourceEvent(textAsset,Data);
  }
  //---------------------------------------
  public bool CheckVersion()
  {
    // The key is the last two path segments, e.g. ".../GameObjectPrefab/chair.assetbundle" gives
    // "GameObjectPrefab/chair.assetbundle". An absent key reads as empty, so an unrecorded file
    // counts as outdated. The local path must contain a '/'.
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

    // Passing false keeps objects already taken from the bundle alive. Clearing www makes the next
    // request open the file again.
    m_GameObjectRequest.Unload(false);
    this.www = null;
    m_GameObjectRequest = null;
  }
	//--------------------------------------
	private int getTimeVersion()
	{
		// Strips '-', ' ' and ':' and keeps 8 characters from index 4. For example, "1234-56-78
		// 90:12:34" becomes "12345678901234" and returns 56789012. At least 12 characters must
		// remain, and that span must be digits.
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
