/*
 * Declares the abstract base for a named prefab source. Subclasses implement the load check,
 * loading and unloading, and deliver the GameObject with the caller's Data through the callback.
 */
using UnityEngine;
using LitJson;
using ICSharpCode.SharpZipLib.Zip;

public abstract class IGameObjectPrefab
{
	public delegate void ResourceEventDelegate(GameObject gameObject, object Data);
	protected string m_Name;
	protected string m_GameObjectAssetPath;
	protected string m_GameObjectLocalPath;
	protected string m_GameObjectAssetTime;
	protected string m_FileMD5;

	public abstract bool IsLoaded();
	public abstract void getAssetBundle(ResourceEventDelegate resourceEvent, object Data);
	public abstract void Unload();

	public IGameObjectPrefab(string Name)
	{
		m_Name = Name;
	}

	public string GetName()
	{
		return m_Name;
	}
}
