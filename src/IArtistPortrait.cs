/*
 * Abstract base for a named portrait resource whose subclasses define loading, loaded state and
 * unloading; getAssetBundle takes a callback typed to receive a UIAtlas and the caller's Data.
 */
using UnityEngine;

public abstract class IArtistPortrait
{
	public delegate void ResourceEventDelegate(UIAtlas atlas, object Data);

	protected string m_Name;
	protected string m_GameObjectAssetPath;
	protected string m_GameObjectLocalPath;
	protected string m_GameObjectAssetTime;
	protected string m_FileMD5;
	public IArtistPortrait(string Name) { m_Name = Name; }
	public string GetName() { return m_Name; }
	public abstract bool IsLoaded();
	public abstract void getAssetBundle(ResourceEventDelegate resourceEvent, object Data);

	public abstract void Unload();
}
