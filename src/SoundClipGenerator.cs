/*
 * Keeps a name-to-ISoundClip table for sounds. InitSoundClipDB fills it from the "Sound" resource
 * path, stores the resource type and recomputes the outdated list. GetSound returns a clip through
 * a callback and registers unknown names on demand. Unload releases every clip, and resetSoundDB
 * rebuilds the table with the stored type.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 這是用來處理聲音檔的類別..
/// 他的用法是利用GetSound進行..
/// </summary>
public static class SoundClipGenerator
{
    //裡面放的是字典陣列
	private static Dictionary<string, ISoundClip> m_SoundClipDB = new Dictionary<string, ISoundClip>();
	private static List<ISoundClip> m_NeedUpdateDB= new List<ISoundClip>();
    
    /// <summary>
    /// Used by GetSound and resetSoundDB. It holds the enum's default until InitSoundClipDB sets
    /// it.
    /// </summary>
    private static ENUM_ResourceType m_ResourceType;
	private static float m_NecessaryDataTimer = 0f;
    
	/// <summary> 起始化聲音資料
    /// 這函式的作用是抓取工程檔裡面的聲音檔
    /// </summary>
    public static void InitSoundClipDB(ENUM_ResourceType RType)
    {
		m_SoundClipDB = new Dictionary<string, ISoundClip>();
        m_ResourceType = RType;

        // The "Sound" path is not null-checked here. A null name ends the loop, leaving later
        // names unregistered.
        foreach (string strSoundName in C_ResourcePathMgr.GetResourcePath("Sound").GetAllFileName())
        {
            if (strSoundName == null)
                break;
            AddResource(RType, strSoundName);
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
		// Each call adds the frame's delta time to the shared timer.
		m_NecessaryDataTimer+=Time.deltaTime;
		bool bDataResult=true;
		if(!bDataResult && m_NecessaryDataTimer>20f)
		{	
			Debug.LogWarning("MonsterGenerator.IsNecessaryDataLoaded 超過時間,資源無法下載");
			m_NecessaryDataTimer=0f;
		}
		return bDataResult;
	}

	/// <summary>
	/// Empty names return with no callback. Unknown names are registered with the stored type and
	/// then requested like any other.
	/// </summary>
	public static void GetSound(string AtlasName,ISoundClip.ResourceEventDelegate resourceEvent, object Data)
    {
        if (string.IsNullOrEmpty(AtlasName))
            return;
        if (!m_SoundClipDB.ContainsKey(AtlasName))
        {
            AddResource(m_ResourceType, AtlasName);
        }
		m_SoundClipDB[AtlasName].getAssetBundle(resourceEvent, Data);
    }
    

    public static void AddResource(ENUM_ResourceType RType , string SoundName)
    {
        // Duplicates, null and empty names are ignored. Developer gives the Resources-based clip,
        // and any other type the asset-bundle clip.
        if (SoundName == null || SoundName.Length == 0 || m_SoundClipDB.ContainsKey(SoundName))
            return;

        if (RType == ENUM_ResourceType.Developer)
        {
			m_SoundClipDB.Add(SoundName, new SoundClip_Resource(SoundName));
        }
        else
        {
			m_SoundClipDB.Add(SoundName, new SoundClip_AssetBundle(SoundName));
        }
    }

	public static List<ISoundClip> getNeedUpdateDB()
    {
        return m_NeedUpdateDB;
    }

    /// <summary>
    /// Only asset-bundle clips whose PlayerPrefs version differs from their asset time are listed.
    /// The list is cleared first.
    /// </summary>
    public static void setNeedUpdateDB()
    {
        m_NeedUpdateDB.Clear();
		foreach (ISoundClip Data in m_SoundClipDB.Values)
        {
            if (Data is SoundClip_AssetBundle)
            {
				SoundClip_AssetBundle scData = (Data as SoundClip_AssetBundle);
                if (!scData.CheckVersion())
                {
                    m_NeedUpdateDB.Add(Data);
                }
            }
        }
    }
    public static void resetSoundDB() {
        // Drops every entry without calling its Unload and does not recompute the outdated list.
        m_SoundClipDB.Clear();

		foreach (string strSoundName in C_ResourcePathMgr.GetResourcePath("Sound").GetAllFileName())
        {
            if (strSoundName == null)
                break;
            AddResource(m_ResourceType, strSoundName);
        }
    }

    public static void Unload()
    {
        // Entries remain registered, so a later GetSound reloads them. UnloadUnusedAssets frees
        // the clips no longer referenced.
        foreach (ISoundClip Data in m_SoundClipDB.Values)
        {
            Data.Unload();
        }
        Resources.UnloadUnusedAssets();
    }
}
