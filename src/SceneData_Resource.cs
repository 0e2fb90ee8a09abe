/*
 * Development-mode scene entry that loads the scene by name and reports the loader's progress to
 * the callback.
 */
using UnityEngine;

public class SceneData_Resource : ISceneData
{
	public SceneData_Resource(string Name) : base(Name)
	{
		// Unity Resource下的Sprite都有封包成AssetBundles
		string _PackageFileName = "Scene/" + Name ;
		this.m_GameObjectAssetPath = "Assetbundles/" + _PackageFileName;
	}
	//--------------------------------------
	public override bool IsLoaded()
	{
		Debug.LogWarning("SceneData_Resource.IsLoaded"+ m_GameObjectAssetPath + "=" + Resources.Load(this.m_GameObjectAssetPath));
		return true;
	}
	//--------------------------------------
	public override void getAssetBundle(string SceneName,ISceneData.ResourceEventDelegate resourceEvent, object Data)
	{
		Debug.Log("SceneData_Resource.getAssetBundle" + m_GameObjectAssetPath);
		// The level starts loading only while LoadingProgress equals exactly 0.001f. Every call
		// reports the current value, whether or not loading started.
		if (AssetBundleLoader.LoadingProgress == 0.001f)
		{
			Application.LoadLevelAsync(SceneName);
		}

		resourceEvent( AssetBundleLoader.LoadingProgress, Data);
	}
}
