/*
 * Scene entry backed by an asset bundle listed under the bare scene name, with no extension added.
 * IsLoaded has the shared loader fetch the file. getAssetBundle opens the local copy and then asks
 * Unity to load the scene by name.
 */
using UnityEngine;

public class SceneData_AssetBundle : ISceneData
{
	AssetBundle         m_GameObjectRequest;
	/// <summary>
	/// SetResourcePath must be called first, because the constructor reads the static list.
	/// </summary>
	public SceneData_AssetBundle(string Name):base(Name)
	{

		//--------------
		m_GameObjectLocalPath  = m_WebResourcePath.GetLocalPath(Name);
		m_GameObjectAssetPath  = m_WebResourcePath.GetPath(Name);
		m_GameObjectAssetTime  = m_WebResourcePath.GetTime(Name);
		m_FileMD5              = m_WebResourcePath.GetMD5(Name);

		if (m_GameObjectAssetPath == null || m_GameObjectAssetPath.Length == 0 )
		{
			Debug.LogWarning("在WorldMapUIData_AssetBundle中無法取得["+ Name + "]對應的目錄");
		}
	}
	private static  AssetBundleLoader m_AssetBundleLoader   = new AssetBundleLoader();

	private static C_ResourcePath              m_WebResourcePath;
	public static void SetResourcePath(C_ResourcePath Path)
	{
		m_WebResourcePath = Path;
	}
	public override bool IsLoaded()
	{
		// 檢查路徑是否已經讀入
		if (m_GameObjectAssetPath == null || m_GameObjectAssetPath.Length == 0)
		{
			Debug.LogWarning( "LoadingSceneData_AssertBundle.IsLoad->資源["+m_Name+ "]沒有對應的網路位址");
			return false;
		}

		return m_AssetBundleLoader.DownLoadAssetBundle(
				m_Name,
				m_GameObjectAssetPath,
				m_GameObjectLocalPath,
				m_GameObjectAssetTime,
				m_FileMD5);
	}
	private WWW www = null;
	public override void getAssetBundle(string SceneName,ISceneData.ResourceEventDelegate resourceEvent, object Data)
	{
		www = m_AssetBundleLoader.GetWWW(
				m_GameObjectLocalPath,
				"");

		// Holding the bundle open keeps its scene available when LoadLevelAsync looks it up by
		// name.
		m_GameObjectRequest = www.assetBundle;
		Application.LoadLevelAsync(SceneName);
	}
} 
