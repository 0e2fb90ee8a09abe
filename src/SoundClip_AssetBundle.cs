/*
 * Fetches an AudioClip from an .assetbundle file. The constructor resolves paths, time and MD5
 * from a static C_ResourcePath. getAssetBundle returns the cached clip at once or starts
 * WaitForAssetBundle, which waits for the request and takes the bundle's main asset as the clip.
 * Unload releases the bundle and clears the cache.
 */
using UnityEngine;
using System.Collections;

public class SoundClip_AssetBundle : ISoundClip
{
    private static AssetBundleLoader m_AssetBundleLoader = new AssetBundleLoader();
    private static C_ResourcePath m_WebResourcePath;
    /// <summary>
    /// The cached clip. When non-null, getAssetBundle answers synchronously and Unload has
    /// something to release.
    /// </summary>
    private AudioClip m_AudioClip;
    private WWW www;

    public SoundClip_AssetBundle(string Name)
        : base(Name)
    {
      
        // Lookups use "name.assetbundle", while m_Name keeps the bare name.
        Name += ".assetbundle";
		
        m_GameObjectLocalPath = m_WebResourcePath.GetLocalPath(Name);
        m_GameObjectAssetPath = m_WebResourcePath.GetPath(Name);
        m_GameObjectAssetTime = m_WebResourcePath.GetTime(Name);
        m_FileMD5 = m_WebResourcePath.GetMD5(Name);
        if (m_GameObjectAssetPath == null || m_GameObjectAssetPath.Length == 0)
        {
            Debug.LogWarning("在SoundClip_AssetBundle中無法取得[" + Name + "]對應的目錄");
        }
    }

    static public void SetResourcePath(C_ResourcePath Path)
    {
        m_WebResourcePath = Path;
    }

    /// <summary>
    /// 確認檔案是否被下載完了
    /// </summary>
    override public bool IsLoaded()
    {
        // Only the local path is checked. The result then comes from the shared loader's
        // DownLoadAssetBundle.
        if (m_GameObjectLocalPath == null || m_GameObjectLocalPath.Length == 0)
        {
            Debug.LogWarning("SoundClip_AssetBundle.IsLoad->資源[" + m_Name + "]沒有對應的網路位址");
            return false;
        }
        return m_AssetBundleLoader.DownLoadAssetBundle(m_Name, m_GameObjectAssetPath, m_GameObjectLocalPath, m_GameObjectAssetTime, m_FileMD5);
    }

    override public void getAssetBundle(ResourceEventDelegate resourceEvent, object Data)
    {
        if (m_AudioClip != null)
        {
            resourceEvent.Invoke(m_AudioClip, Data);
        }
        else
        {
            SWDApplication.instance.StartCoroutine(WaitForAssetBundle(resourceEvent, Data));
        }
    }

    public IEnumerator WaitForAssetBundle(ResourceEventDelegate resourceEvent, object Data)
    {
        Debug.Log("file://" + m_GameObjectLocalPath);

        // Reuses the existing request unless it is missing or finished with an error, so only a
        // failed download is retried.
        if(www == null || (www.isDone && www.error != null))
            www = m_AssetBundleLoader.GetWWW(m_GameObjectLocalPath,getTimeVersion());
        while (!www.isDone)
        {
            yield return 1;
        }
        // Errors are only logged and the coroutine carries on.
        if (www.error != null)
        {
            Debug.Log(www.error);
        }
        if (www.assetBundle == null)
        {
            Debug.Log("www.assetBundle is null ");
        }
        // A null bundle leaves the clip null, and the callback still runs.
        m_AudioClip = www.assetBundle == null ? null : (AudioClip)www.assetBundle.mainAsset;
        if (m_AudioClip == null)
            Debug.Log("can't get Texture2D");
		resourceEvent.Invoke(m_AudioClip, Data);

		Debug.Log ("file://"+m_GameObjectLocalPath + " End");
    }
    public bool CheckVersion()
    {
        // The PlayerPrefs key is the last two local-path segments, such as
        // "sound/hit.assetbundle". Fewer than two segments throws.
        string[] Keyword = m_GameObjectLocalPath.Split('/');
        string key = Keyword[Keyword.Length - 2] + '/' + Keyword[Keyword.Length - 1];
        return PlayerPrefs.GetString(key).Equals(m_GameObjectAssetTime);
    }
    override public void Unload()
    {
        // Does nothing when no clip is cached. Otherwise the bundle is unloaded through the held
        // request, and both fields are cleared.
        if (m_AudioClip == null)
            return;
        m_AudioClip = null;
        www.assetBundle.Unload(false);
        www = null;
    }
    private int getTimeVersion()
    {
        // Strips hyphens, spaces and colons, then parses the 8 characters from index 4. It throws
        // when the time string is too short or not numeric.
        string strTimeVersion = m_GameObjectAssetTime.Replace("-", string.Empty);
        strTimeVersion = strTimeVersion.Replace(" ", string.Empty);
        strTimeVersion = strTimeVersion.Replace(":", string.Empty);
        return int.Parse(strTimeVersion.Substring(4, 8));
    }
    static public void resetAssetBundle()
    {
        m_AssetBundleLoader = new AssetBundleLoader();
    }
}
