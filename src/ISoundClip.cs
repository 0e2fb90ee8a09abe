/*
 * Abstract base for sound clip sources, with the same shape as ISceneMap but delivering an
 * AudioClip. Subclasses fill the path, time and MD5 fields and implement IsLoaded, getAssetBundle
 * and Unload.
 */
using UnityEngine;

/*
 * 聲音檔的基底類別,
 * 由SoundClip_Resource與SoundClip_AssetBundle繼承
 */
public abstract class ISoundClip
{
    protected string m_Name;
    protected string m_GameObjectAssetPath;
    protected string m_GameObjectLocalPath;
    protected string m_GameObjectAssetTime;
    protected string m_FileMD5;

    /// <summary>
    /// The callback receives the clip, which may be null, plus the caller's Data, unchanged.
    /// </summary>
    public delegate void ResourceEventDelegate(AudioClip clip, object Data);

    public ISoundClip(string Name)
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
} //ISoundClip
