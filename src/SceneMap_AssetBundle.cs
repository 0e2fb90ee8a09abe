/*
 * Fetches a scene-map atlas from an .assetbundle file. The constructor resolves paths, time and
 * MD5 from a static C_ResourcePath. getAssetBundle either answers from the bundle already held or
 * starts WaitForAssetBundle, which reuses or opens a request, takes the bundle's main GameObject
 * and hands its UIAtlas to the callback. Unload releases the bundle so the next request downloads
 * again.
 */
using UnityEngine;
using System.Collections;

public class SceneMap_AssetBundle :ISceneMap
{
    private static AssetBundleLoader m_AssetBundleLoader = new AssetBundleLoader();
    private static C_ResourcePath m_WebResourcePath;
    /// <summary>
    /// Non-null only after a successful load, and it marks this entry as cached.
    /// </summary>
    private AssetBundle m_GameObjectRequest;
    private WWW www;

    public SceneMap_AssetBundle(string Name)
        : base(Name)
    {
      
        // Paths for "forest" are looked up as "forest.assetbundle", while m_Name stays "forest".
        Name += ".assetbundle";
        m_GameObjectLocalPath = m_WebResourcePath.GetLocalPath(Name);
        m_GameObjectAssetPath = m_WebResourcePath.GetPath(Name);
        m_GameObjectAssetTime = m_WebResourcePath.GetTime(Name);
        m_FileMD5 = m_WebResourcePath.GetMD5(Name);
        if (m_GameObjectAssetPath == null || m_GameObjectAssetPath.Length == 0)
        {
            Debug.LogWarning("在SceneMap_AssertBundle中無法取得[" + Name + "]對應的目錄");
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
        // This class tests the remote path here, whereas the scene and sound classes test the
        // local path.
        if (m_GameObjectAssetPath == null || m_GameObjectAssetPath.Length == 0)
        {
            Debug.LogWarning("SceneMap_AssertBundle.IsLoad->資源[" + m_Name + "]沒有對應的網路位址");
            return false;
        }
        return m_AssetBundleLoader.DownLoadAssetBundle(m_Name, m_GameObjectAssetPath, m_GameObjectLocalPath, m_GameObjectAssetTime, m_FileMD5);
    }

    override public void getAssetBundle(ResourceEventDelegate resourceEvent, object Data)
    {
        // The cached path answers synchronously, reading the main asset again from the held
        // request.
        if (m_GameObjectRequest != null)
        {
            m_GameObjectRequest = www.assetBundle;
            GameObject ResourseObj = (GameObject)m_GameObjectRequest.mainAsset;
            UIAtlas atlas = ResourseObj.GetComponent<UIAtlas>();
            resourceEvent.Invoke(atlas, Data);
        }
        else
        {
            SWDApplication.instance.StartCoroutine(WaitForAssetBundle(resourceEvent, Data));
        }
    }
    public IEnumerator WaitForAssetBundle(ResourceEventDelegate resourceEvent, object Data)
    {
        // An existing request is reused unless it finished with an error. Two calls during one
        // download share it, and a failed download is retried on the next call.
        if(www == null || (www.isDone && www.error != null))
            www = m_AssetBundleLoader.GetWWW(m_GameObjectLocalPath,getTimeVersion());
        while (!www.isDone)
        {
            yield return 1;
        }
        // On error or a missing bundle the callback gets null. m_GameObjectRequest stays null, so
        // the next call retries.
        if (www.error != null)
        {
            Debug.Log(www.error);
            resourceEvent.Invoke(null, Data);
            yield break;
        }
        if (www.assetBundle == null)
        {
            Debug.Log("www.assetBundle is null ");
            resourceEvent.Invoke(null, Data);
            yield break;
        }
        m_GameObjectRequest = www.assetBundle;
        // The non-GameObject main asset case is not checked before this dereference.
        GameObject ResourseObj = (GameObject)m_GameObjectRequest.mainAsset;
        UIAtlas atlas = ResourseObj.GetComponent<UIAtlas>();
        // A missing UIAtlas component is only logged, and the callback still receives null.
        if (atlas == null)
            Debug.Log("can't get atlas");
        resourceEvent.Invoke(atlas, Data);
    }
    public bool CheckVersion()
    {
        // The version key is the last two segments of the local path, checked against the asset
        // time as in the scene class.
        string[] Keyword = m_GameObjectLocalPath.Split('/');
        string key = Keyword[Keyword.Length - 2] + '/' + Keyword[Keyword.Length - 1];
        return PlayerPrefs.GetString(key).Equals(m_GameObjectAssetTime);
    }

    override public void Unload()
    {
        // Does nothing unless a bundle is held. Clearing both fields makes the next request open a
        // fresh download.
        if (m_GameObjectRequest == null)
            return;
        m_GameObjectRequest.Unload(false);
        www = null;
        m_GameObjectRequest = null;
    }
    private int getTimeVersion()
    {
        // The version is the integer from the 8 characters at index 4 of the asset time after
        // hyphens, spaces and colons are removed.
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
