/*
 * Keeps a name-to-IUI table for UI atlases. InitUIDB fills it from the "UI" resource path, stores
 * the resource type and recomputes the outdated list. GetUI serves an atlas through a callback and
 * adds unknown names on demand. Unload releases every entry, and resetUIDB rebuilds the table with
 * the stored type.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// UI資料管理員,這是一個系統類別,用來處理載入UI的問題
/// 一開始讀取的時候會藉由InitUIDB先從C_ResourcePathMgr裡面把目錄找出來
/// </summary>
public static class UIGenerator
{
    //裡面放的是字典陣列
	private static Dictionary<string, IUI> m_UIDB = new Dictionary<string, IUI>();
	private static List<IUI> m_NeedUpdateDB= new List<IUI>();
    
    /// <summary>
    /// Read by GetUI and resetUIDB. It keeps the enum's default until InitUIDB assigns it.
    /// </summary>
    private static ENUM_ResourceType m_ResourceType;
	private static float m_NecessaryDataTimer = 0f;
    
	/// <summary> 起始化UI資料
    /// 這函式的作用是抓取工程檔裡面的UI檔
    /// </summary>
    public static void InitUIDB(ENUM_ResourceType RType)
    {
        m_UIDB = new Dictionary<string, IUI>();
        m_ResourceType = RType;

        // The "UI" path is not null-checked. A null name stops the scan, so later names are not
        // registered.
        foreach (string strUIName in C_ResourcePathMgr.GetResourcePath("UI").GetAllFileName())
        {
            if (strUIName == null)
                break;
            AddResource(RType, strUIName);
        }
        setNeedUpdateDB();
        if (RType == ENUM_ResourceType.RunTime)
        {
            IsNecessaryDataLoaded();
        }
    }
    
	/// <summary> 確認是否必要資料都已經讀取完成
	/// 起始化完成之前必須先呼叫這個函式,
	/// 確認必要的資料已經讀取完成..而且一定是RunTime結構才會成立
	/// </summary> 
	public static bool IsNecessaryDataLoaded()
	{
		m_NecessaryDataTimer+=Time.deltaTime;
		bool bDataResult=true;
		if(!bDataResult && m_NecessaryDataTimer>20f)
		{	
			Debug.LogWarning("UIGenerator.IsNecessaryDataLoaded 超過時間,資源無法下載");
			m_NecessaryDataTimer=0f;
		}
		return bDataResult;
	}

    public static void GetUI(string AtlasName,IUI.ResourceEventDelegate resourceEvent, object Data)
    {
        // Empty names return without calling the callback. Unknown names are added with the stored
        // type before the request is forwarded.
        if (string.IsNullOrEmpty(AtlasName))
            return;
        if (!m_UIDB.ContainsKey(AtlasName))
        {
            AddResource(m_ResourceType, AtlasName);
        }
		m_UIDB[AtlasName].getAssetBundle(resourceEvent, Data);
    }
    

    public static void AddResource(ENUM_ResourceType RType , string AtlasName)
    {
        // Null, empty and duplicate names are skipped. Developer selects UI_Resource and every
        // other type selects UI_AssertBundle.
        if (AtlasName == null || AtlasName.Length == 0 || m_UIDB.ContainsKey(AtlasName))
            return;

        if (RType == ENUM_ResourceType.Developer)
        {
			m_UIDB.Add(AtlasName, new UI_Resource(AtlasName));
        }
        else
        {
			m_UIDB.Add(AtlasName, new UI_AssertBundle(AtlasName));
        }
    }

	public static List<IUI> getNeedUpdateDB()
    {
        return m_NeedUpdateDB;
    }

    public static void setNeedUpdateDB()
    {
        // Only UI_AssertBundle entries whose CheckVersion fails are collected, after the list is
        // cleared.
        m_NeedUpdateDB.Clear();
		foreach (IUI Data in m_UIDB.Values)
        {
			if (Data is UI_AssertBundle)
            {
				UI_AssertBundle scData = (Data as UI_AssertBundle);
                if (!scData.CheckVersion())
                {
                    m_NeedUpdateDB.Add(Data);
                }
            }
        }
    }
    public static void resetUIDB() {
        // Existing entries are dropped without Unload, and the outdated list is left as it was.
        m_UIDB.Clear();

		foreach (string strUIName in C_ResourcePathMgr.GetResourcePath("UI").GetAllFileName())
        {
            if (strUIName == null)
                break;
            AddResource(m_ResourceType, strUIName);
        }
    }

    public static void Unload()
    {
        // Entries stay in the table for reuse. UnloadUnusedAssets frees the atlases that nothing
        // references any more.
        foreach (IUI Data in m_UIDB.Values)
        {
            Data.Unload();
        }
        Resources.UnloadUnusedAssets();
    }
}
