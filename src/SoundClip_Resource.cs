/*
 * Serves an AudioClip from the project's Resources folder. It loads lazily on the first request,
 * caches the clip until Unload, and calls the callback synchronously.
 */
using UnityEngine;
/*
 * 此類別用來繼承自ISoundClip, 目的是用來處裡非assetbundle的檔案..
 * 比方說直接從Resource抓出來的
 */
public class SoundClip_Resource :ISoundClip
{
	private AudioClip m_AudioClip;
    public SoundClip_Resource(string Name)
        :base(Name)
    {
        // "hit" becomes "Assetbundles/Sound/hit", relative to Resources.
        m_GameObjectAssetPath = "Assetbundles/Sound/" + Name;
    }
    /// <summary>
    /// Loads the asset just to test it. Anything that is not an AudioClip counts as missing.
    /// </summary>
    override public bool IsLoaded()
    {
		//如果不存在
		if (Resources.Load(m_GameObjectAssetPath) as AudioClip ==null)
        {
            Debug.LogWarning("SoundClip_Resource指定的料件不存在:" + m_GameObjectAssetPath);
            return false;
        }
        return true;
    }
    override public void getAssetBundle(ResourceEventDelegate resourceEvent, object Data)
    {
		// Only the first successful request loads; later ones reuse the cached clip.
		if (m_AudioClip == null)
        {
			m_AudioClip = Resources.Load (m_GameObjectAssetPath) as AudioClip;
        }
		// When the clip cannot be loaded, an error is logged and the callback is skipped.
		if (m_AudioClip == null)
        {
            Debug.LogError("Resources.Load can't find " + m_GameObjectAssetPath + " data");
            return;
        }
		resourceEvent.Invoke(m_AudioClip, Data);
    }
    override public void Unload()
    {
		// Clears the cache only. The clip is freed later by Resources.UnloadUnusedAssets in
		// SoundClipGenerator.Unload.
		m_AudioClip = null;
    }
} //SoundClip_Resource
