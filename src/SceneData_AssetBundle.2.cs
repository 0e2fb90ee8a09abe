/*
 * Loads a scene packed in a .unity3d asset bundle. The constructor resolves the local path, remote
 * path, time stamp and MD5 from a static C_ResourcePath. getAssetBundle starts WaitForAssetBundle
 * on SWDApplication, which opens the bundle and then loads the level by name. SetResourcePath must
 * be called before any instance is built, and every scene shares the static loader and path.
 */
using UnityEngine;
using System.IO;
using System.Collections;

public class SceneData_AssetBundle : ISceneData
{
    /// <summary>
    /// resetAssetBundle swaps this loader for every instance at once.
    /// </summary>
    private static AssetBundleLoader m_AssetBundleLoader = new AssetBundleLoader();
    private static C_ResourcePath m_WebResourcePath;
    private WWW www;

    public SceneData_AssetBundle(string Name)
        : base(Name)
    {
        // Only the lookup key gets the extension. The base constructor already stored the bare
        // name, so "town" keeps m_Name "town" but resolves paths for "town.unity3d".
        Name += ".unity3d";
        m_GameObjectLocalPath = m_WebResourcePath.GetLocalPath(Name);
        m_GameObjectAssetPath = m_WebResourcePath.GetPath(Name);
        m_GameObjectAssetTime = m_WebResourcePath.GetTime(Name);
        m_FileMD5 = m_WebResourcePath.GetMD5(Name);
        if (m_GameObjectAssetPath == null || m_GameObjectAssetPath.Length == 0)
        {
            Debug.LogWarning("在SceneData_AssetBundle中無法取得[" + Name + "]對應的目錄");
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
        if (m_GameObjectLocalPath == null || m_GameObjectLocalPath.Length == 0)
        {
            Debug.LogWarning("SceneData_AssetBundle.IsLoad->資源[" + m_Name + "]沒有對應的網路位址");
            return false;
        }
        // This succeeds only when a local path exists. The answer is whatever the shared loader's
        // DownLoadAssetBundle returns for this entry.
        return m_AssetBundleLoader.DownLoadAssetBundle(m_Name, m_GameObjectAssetPath, m_GameObjectLocalPath, m_GameObjectAssetTime, m_FileMD5);
    }

    override public void getAssetBundle(string SceneName,ResourceEventDelegate resourceEvent, object Data)
    {
       
		SWDApplication.instance.StartCoroutine(WaitForAssetBundle(SceneName,resourceEvent, Data));
    }

    public IEnumerator WaitForAssetBundle(string SceneName , ResourceEventDelegate resourceEvent, object Data)
    {
        Debug.Log("file://" + m_GameObjectLocalPath);
        www = m_AssetBundleLoader.GetWWW(m_GameObjectLocalPath,getTimeVersion());

        // yield return 1 waits one frame, so the callback gets the current progress once per frame
        // until the request finishes.
        while (!www.isDone)
        {
            resourceEvent.Invoke(www.progress, Data);
            yield return 1;
        }
		// Reading assetBundle loads the bundle, so its scene can be found by name. LoadLevelAsync
		// below is attempted even when the request reported an error.
		AssetBundle bundle = www.assetBundle;
		if (www.error != null) {
			Debug.Log(www.error);
		} else { 
		  	Debug.Log (SceneName);
			resourceEvent.Invoke(1.0f, Data);
		}
		AsyncOperation async = Application.LoadLevelAsync(SceneName);
		yield return async;
				
		// Unload(false) releases the bundle's data but keeps objects already loaded from it, so
		// the new level stays intact.
		if (bundle != null)
			bundle.Unload(false);
		Debug.Log ("file://"+m_GameObjectLocalPath + " End");
    }
    public bool CheckVersion()
    {
        // The PlayerPrefs key is the last two path segments: "cache/scenes/town.unity3d" gives
        // "scenes/town.unity3d". A path with no '/' throws IndexOutOfRangeException. The result is
        // true only when the stored string equals the asset time.
        string[] Keyword = m_GameObjectLocalPath.Split('/');
        string key = Keyword[Keyword.Length - 2] + '/' + Keyword[Keyword.Length - 1];
        return PlayerPrefs.GetString(key).Equals(m_GameObjectAssetTime);
    }
    private int getTimeVersion()
    {
        // Hyphens, spaces and colons are removed, then the 8 characters from index 4 are parsed.
        // "1111-2222 3333:44" becomes "11112222333344", and its slice "22223333" gives 22223333.
        // Fewer than 12 characters or non-digits make Substring or int.Parse throw.
        string strTimeVersion = m_GameObjectAssetTime.Replace("-", string.Empty);
        strTimeVersion = strTimeVersion.Replace(" ", string.Empty);
        strTimeVersion = strTimeVersion.Replace(":", string.Empty);
        return int.Parse(strTimeVersion.Substring(4, 8));
    }
    static public void resetAssetBundle()
    {
        m_AssetBundleLoader = new AssetBundleLoader();
    }
} //SceneData_AssetBundle
