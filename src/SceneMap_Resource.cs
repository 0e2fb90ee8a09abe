/*
 * Serves a scene-map atlas from the project's Resources folder. It loads lazily on the first
 * getAssetBundle call, caches the atlas, and only drops the reference on Unload.
 */
using UnityEngine;

/*
 * 此類別用來繼承自ISceneMap,
 * 目的是用來處裡非assetbundle的檔案..
 * 比方說直接從Resource抓出來的
 */
public class SceneMap_Resource : ISceneMap
{
    /// <summary>
    /// The cached atlas. Null until the first successful load and again after Unload.
    /// </summary>
    UIAtlas m_UIAtlas;
    public SceneMap_Resource(string Name)
        :base(Name)
    {
        // "forest" becomes the Resources path "Assetbundles/Atlas/Scene/forest".
        string LastName = "Atlas/Scene/" + Name;
		
		m_GameObjectAssetPath = "Assetbundles/"+LastName;
    }
    override public bool IsLoaded()
    {
       // Performs a full typed load as an existence test and does not keep the result.
       if (Resources.Load(m_GameObjectAssetPath, typeof(UIAtlas)) == null)
        {
            Debug.LogWarning("SceneMap_Resource指定的料件不存在:" + m_GameObjectAssetPath);
            return false;
        }
        return true;
    }
    override public void getAssetBundle(ResourceEventDelegate resourceEvent, object Data)
    {
        
        if (m_UIAtlas == null)
        {
            m_UIAtlas = (UIAtlas)Resources.Load(m_GameObjectAssetPath, typeof(UIAtlas));
        }
        // When the load fails, an error is logged and the callback is never called.
        if (m_UIAtlas == null)
        {
            Debug.LogError("Resources.Load can't find " + m_GameObjectAssetPath + " data");
            return;
        }
        resourceEvent.Invoke(m_UIAtlas, Data);
    }
    override public void Unload()
    {
        // Only the reference is dropped. The memory is freed later by Resources.UnloadUnusedAssets
        // in SceneMapGenerator.Unload.
        m_UIAtlas = null;
    }
} //SceneMap_Resource
