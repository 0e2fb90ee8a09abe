using System.IO;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// 一個資源類別的 AssetBundle 讀取者: 從 persistentDataPath + 類別目錄讀取 "名稱.unity3d",
/// 讀過的 AssetBundle 保留到 Clear 為止。檔案不存在時回傳 null,由 ResourceManager 改從 Resources 讀取
/// </summary>
public class ResourceLoader
{
    private string m_Path;
    private Dictionary<string, AssetBundle> m_AssetBundles = new Dictionary<string, AssetBundle>();

    /// <param name="path">類別目錄,例如 "/Sound/"</param>
    public ResourceLoader(string path)
    {
        m_Path = path;
    }

    /// <summary>
    /// 取得 AssetBundle 的主資源
    /// </summary>
    public Object GetResourceObj(string name)
    {
        AssetBundle bundle = LoadAssetBundle(name);
        if (bundle == null)
            return null;
        return bundle.mainAsset;
    }

    /// <summary>
    /// 取得 AssetBundle 本身
    /// </summary>
    public Object GetAssetBundleObj(string name)
    {
        return LoadAssetBundle(name);
    }

    private AssetBundle LoadAssetBundle(string name)
    {
        AssetBundle bundle;
        if (m_AssetBundles.TryGetValue(name, out bundle) && bundle != null)
            return bundle;

        string filePath = Application.persistentDataPath + m_Path + name + ".unity3d";
        if (!File.Exists(filePath))
            return null;

        bundle = AssetBundle.CreateFromFile(filePath);
        if (bundle != null)
            m_AssetBundles[name] = bundle;
        return bundle;
    }

    /// <summary>
    /// 釋放所有讀過的 AssetBundle (已產生的物件保留)
    /// </summary>
    public void Clear()
    {
        foreach (AssetBundle bundle in m_AssetBundles.Values)
        {
            if (bundle != null)
                bundle.Unload(false);
        }
        m_AssetBundles.Clear();
    }
}
