/*
 * An IUI resource that loads a UI atlas from the Resources folder at "Assetbundles/Atlas/UI/" plus
 * the name. IsLoaded only checks that the atlas exists, getAssetBundle caches it and calls back in
 * the same call, and Unload drops the cached reference.
 */
using UnityEngine;

public class UI_Resource : IUI
{
    private UIAtlas m_UIAtlas;
	
	public UI_Resource(string Name):base(Name)
    {
		// Declared as a local variable, so it only builds the asset path.
		string m_GameObjectLocalPath = "Atlas/UI/" + Name;
        m_GameObjectAssetPath = "Assetbundles/" + m_GameObjectLocalPath;
    }
	
	public override bool IsLoaded()
    {
        if (Resources.Load(m_GameObjectAssetPath,typeof(UIAtlas)) == null)
        {
            Debug.LogWarning("UI_Resource指定的料件不存在:" + m_GameObjectAssetPath);
            return false;
        }
        return true;
    }

    public override void getAssetBundle(ResourceEventDelegate resourceEvent, object Data)
    {
        if (m_UIAtlas == null)
        {
            m_UIAtlas = (UIAtlas)Resources.Load(m_GameObjectAssetPath,typeof(UIAtlas));
        }
        // When the atlas cannot be found, the error is logged and the callback is never called.
        if (m_UIAtlas == null)
        {
            Debug.LogError("Resources.Load can't find " + m_GameObjectAssetPath + " data");
            return;
        }
        resourceEvent(m_UIAtlas, Data);
    }

    public override void Unload()
    {
        m_UIAtlas = null;
    }
}
