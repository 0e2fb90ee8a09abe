/*
 * An IUI resource that loads a UI atlas from an asset bundle. The constructor resolves the local
 * path, remote path, time stamp and MD5 from a static C_ResourcePath, so SetResourcePath must run
 * before any instance is built. IsLoaded hands these to a shared static AssetBundleLoader to
 * download. getAssetBundle gives the atlas to the callback at once if a bundle is already held,
 * and otherwise loads one through a WWW coroutine. Unload releases the bundle, and
 * resetAssetBundle replaces the shared loader for all instances.
 */
using UnityEngine;
using System.Collections;

public class UI_AssertBundle : IUI
{
    private static C_ResourcePath m_WebResourcePath;
	private AssetBundle m_GameObjectRequest = null;
	private WWW www = null;
	
	private static AssetBundleLoader m_AssetBundleLoader = new AssetBundleLoader();
	
	/// <summary>
	/// base(Name) runs before the suffix is added, so m_Name has no ".assetbundle" while the path
	/// lookups use the suffixed name.
	/// </summary>
	public UI_AssertBundle(string Name):base(Name)
    {
		Name += ".assetbundle";
        m_GameObjectLocalPath = m_WebResourcePath.GetLocalPath(Name);
        m_GameObjectAssetPath = m_WebResourcePath.GetPath(Name);
        m_GameObjectAssetTime = m_WebResourcePath.GetTime(Name);
        m_FileMD5 = m_WebResourcePath.GetMD5(Name);
        if (m_GameObjectAssetPath == null || m_GameObjectAssetPath.Length <= 0)
        {
            Debug.LogWarning("在UI_AssertBundle中無法取得[" + Name + "]對應的目錄");
        }
    }
    public static void SetResourcePath(C_ResourcePath Path)
    {
        m_WebResourcePath = Path;
    }
	
	public override bool IsLoaded()
    {
        //如果檔案沒有傳回路徑,代表資源目錄檔沒有指定物件,
        //所以不用在網路上下載
        if (m_GameObjectAssetPath == null || m_GameObjectAssetPath.Length <= 0)
        {
            Debug.LogWarning("UI_AssertBundle.IsLoad->資源[" + m_Name + "]沒有對應的網路位址");
            return false;
        }

        return m_AssetBundleLoader.DownLoadAssetBundle(m_Name, m_GameObjectAssetPath, m_GameObjectLocalPath, m_GameObjectAssetTime, m_FileMD5);
    }

    public override void getAssetBundle(ResourceEventDelegate resourceEvent, object Data)
    {
        // With a bundle already held, the bundle is read again from the stored WWW and the atlas
        // is delivered in the same call.
        if (m_GameObjectRequest != null)
        {
            m_GameObjectRequest = www.assetBundle;
            GameObject atlas = (GameObject)m_GameObjectRequest.mainAsset;
            UIAtlas b = atlas.GetComponent<UIAtlas>();
            resourceEvent(b, Data);
        }
        else
        {
            //如果沒有資源可以抓的時候就會開啟一個協程
            SWDApplication.instance.StartCoroutine(WaitForAssetBundle(resourceEvent, Data));
        }
    }
    /// <summary>
    /// Coroutine that polls the WWW each frame until done, then hands the bundle's main asset's
    /// UIAtlas to the callback; a failed download is logged and hands null to the callback.
    /// </summary>
    public IEnumerator WaitForAssetBundle(ResourceEventDelegate resourceEvent, object Data)
    {
		// A new WWW is made only when none exists or the last one finished with an error, so a
		// failed load is retried while a successful one is reused.
		if(www == null || (www.isDone && www.error != null))
		{
			www = m_AssetBundleLoader.GetWWW(m_GameObjectLocalPath, getTimeVersion());
		}
		while (!www.isDone)
		{
		   // Yields once per frame until the request completes.
		   yield return 1;
		}

		if(www.error != null)
		{
			Debug.Log(www.error);	
		}
			
				
		if(www.assetBundle == null)
		{
			Debug.Log("www.assetBundle is null ");	
		}
		if(www.error != null || www.assetBundle == null)
		{
			// Both an error and a missing bundle give the callback null, so callers must handle a
			// null atlas.
			resourceEvent(null, Data);
			yield break;
		}
		m_GameObjectRequest = www.assetBundle;
		
		GameObject mainAsset = (GameObject) m_GameObjectRequest.mainAsset;
		UIAtlas atlas = mainAsset.GetComponent<UIAtlas>();
		
		if(atlas == null)
		{
			Debug.Log("can't get atlas");
		}
		resourceEvent(atlas, Data);
    }
    public bool CheckVersion()
    {
        string[] temp = m_GameObjectLocalPath.Split('/');
        string localPath = temp[temp.Length - 2] + "/" + temp[temp.Length - 1];
        // The PlayerPrefs key is the last two path segments, for example "ui/main.assetbundle",
        // and the check passes only when its stored value equals the resource's time stamp.
        if (PlayerPrefs.GetString(localPath).Equals(m_GameObjectAssetTime))
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public override void Unload()
    {
        if (m_GameObjectRequest == null)
            return;

        // Unload(false) frees the bundle data but keeps assets already loaded from it, and
        // clearing www makes the next load create a fresh request.
        m_GameObjectRequest.Unload(false);
		www = null;
        m_GameObjectRequest = null;
    }

    /// <summary>
    /// After dashes, spaces and colons are removed, the eight characters from index 4 are parsed,
    /// for example "12345678901234" gives 56789012; a string shorter than 12 characters makes
    /// Substring throw.
    /// </summary>
    private int getTimeVersion()
    {
        string timeString = m_GameObjectAssetTime.Replace("-", string.Empty);
        timeString = timeString.Replace(" ", string.Empty);
        timeString = timeString.Replace(":", string.Empty);
        int Time_Version = int.Parse(timeString.Substring(4, 8));

        return Time_Version;

    }

    public static void resetAssetBundle()
    {
        m_AssetBundleLoader = new AssetBundleLoader();
    }
}
