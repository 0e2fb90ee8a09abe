/*
 * Abstract base for UI atlas sources. Subclasses fill the path, time and MD5 fields, report
 * availability in IsLoaded and hand a UIAtlas with the caller's Data to the callback in
 * getAssetBundle.
 */
using UnityEngine;

/*
 * UI圖集的基底類別,
 * 由UI_Resource與UI_AssertBundle繼承
 */
public abstract class IUI
{
    protected string m_Name;
    protected string m_GameObjectAssetPath;
    protected string m_GameObjectLocalPath;
    protected string m_GameObjectAssetTime;
    protected string m_FileMD5;

    public delegate void ResourceEventDelegate(UIAtlas atlas, object Data);

    public IUI(string Name)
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
} //IUI
