/*
 * Abstract base for scene-map atlas sources. Subclasses fill the path, time and MD5 fields.
 * Callers check IsLoaded, receive a UIAtlas through the callback passed to getAssetBundle, and
 * call Unload to release it.
 */
using UnityEngine;

/*
 * 場景地圖圖集的基底類別,
 * 由SceneMap_Resource與SceneMap_AssetBundle繼承
 */
public abstract class ISceneMap
{
    protected string m_Name;
    protected string m_GameObjectAssetPath;
    protected string m_GameObjectLocalPath;
    protected string m_GameObjectAssetTime;
    protected string m_FileMD5;

    /// <summary>
    /// The callback gets the atlas, which may be null on failure, together with the Data object the
    /// caller passed in.
    /// </summary>
    public delegate void ResourceEventDelegate(UIAtlas atlas, object Data);

    public ISceneMap(string Name)
    {
        m_Name = Name;
    }

    public abstract bool IsLoaded();
    public abstract void getAssetBundle(ResourceEventDelegate resourceEvent, object Data);
    public abstract void Unload();

    public string GetName()
    {
        return m_Name;
    }
} //ISceneMap
