/*
 * Downloads per-type file lists from a patch server, keeps them by asset type, and works out which
 * files still need updating. LoadAllAssetBundlePath is a coroutine that builds the server base
 * path and fetches three kinds of list: the BigData update list, one FileInfo list per type into
 * m_BigDataBundlePath, and one update list per type into m_AllAssetBundlePath. Each response goes
 * through LoadFromFile or LoadBigDataFromFile, and both record request failures in the shared
 * m_LoadError flag. If nothing failed, InitAssetBundleData merges all file names into m_PatchData
 * and setNeedUpdateDB filters them into m_NeedUpdateDB. setNeedUpdateDB then sets
 * InitialResourceDone, so read getNeedUpdateDB only once that flag is true.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Security.Cryptography;


public static class C_AssetBundleMgr
{ 
    /// <summary>
    /// Update lists keyed by type, filled by LoadFromFile and cleared at the start of each
    /// LoadAllAssetBundlePath run.
    /// </summary>
    static Dictionary<AssetBundleType, C_AssetBundlePath> m_AllAssetBundlePath = new Dictionary<AssetBundleType, C_AssetBundlePath>();
    /// <summary>
    /// Per-type FileInfo lists, filled by LoadBigDataFromFile and read by GetMD5Code. Not cleared
    /// in this class, and the add guard keeps an existing entry, so a second load run keeps the
    /// lists from the first.
    /// </summary>
    static Dictionary<AssetBundleType, C_AssetBundlePath> m_BigDataBundlePath  = new Dictionary<AssetBundleType, C_AssetBundlePath>();
   
    /// <summary>
    /// BigData is -1, so loops from 0 up to Max never reach it; Max is 10, the count of the other
    /// members.
    /// </summary>
    public enum AssetBundleType
    {
        BigData = -1,
        Sound = 0,		
        ArtistPortrait = 1,
		Avatar = 2,
		CloseUp = 3,
		GameObjectPrefab = 4,
		Room = 5,
		SceneMap = 6,
		UI = 7,
        Effect = 8,
        Scenes = 9,
		Max,
	}

    public static bool DBF_Encode = true;
    public static ENUM_ResourceType NowResourceType = ENUM_ResourceType.RunTime;

    /// <summary>
    /// The query string is the server time in ticks, taken once when the class is first used, so
    /// every request in one run shares it. The leading slash is part of the name.
    /// </summary>
    public static string XMLFileName = "/UpdateList.xml?" + S_Tools.GetServerDateTime().Ticks.ToString();
    /// <summary>
    /// Appended directly after a type name, e.g. Avatar gives "AvatarFileInfo.xml?" followed by the
    /// ticks.
    /// </summary>
    public static string FileInfoFileName = "FileInfo.xml?" + S_Tools.GetServerDateTime().Ticks.ToString();
    //================================
    //Server Path
    public static string PatchServerIP = string.Empty;
    public static string AssetbundlesFilePath = string.Empty;

    public static bool InitialResourceDone = false;
   
    /// <summary>
    /// Keyed by base file name without extension (see GetFileName); rebuilt by InitAssetBundleData
    /// and resetDB.
    /// </summary>
    static Dictionary<string, PatchData> m_PatchData = new Dictionary<string, PatchData>();
    /// <summary>
    /// Filled by setNeedUpdateDB; getNeedUpdateDB returns this same list object, which is cleared
    /// in place on each recompute.
    /// </summary>
    static List<PatchData> m_NeedUpdateDB = new List<PatchData>();
    /// <summary>
    /// Set by either load helper on a request error and checked only after all lists are fetched.
    /// </summary>
    static bool m_LoadError = false;

    /// <summary>
    /// Sum of the sizes of update-list responses that LoadFromFile parsed successfully; it is not
    /// reset between runs.
    /// </summary>
    public static long DownLoadSize = 0;
    public static void ShowDownLoadSize()
    {
        // Converts bytes to mebibytes by dividing by 1024 twice, e.g. 3145728 bytes gives 3.
        float mb = (DownLoadSize/(float)1024)/(float)1024;
        Debug.Log("DownLoadSize [" + DownLoadSize + "]Bytes [" + mb + "] MB");
    }

	public static string GetPatchServerIP()
	{
		// Also caches the IP in the static field as a side effect.
		PatchServerIP = SWDApplication.instance.localListTmp.IP;
		return PatchServerIP;
	}

    public static string GetPatchServerFilePath()
    {
        // Joins IP, patch folder and app version, then adds the fixed platform folder. E.g. IP
        // "h", Patch "p" and version "1.0" give "h/p/1.0/android" with no trailing slash; callers
        // add the next separator.
        AssetbundlesFilePath = GetPatchServerIP() + "/" + SWDApplication.instance.localListTmp.Patch + "/" + SWDApplication.instance.version + "/";
        AssetbundlesFilePath += "android";  // android

        return AssetbundlesFilePath;
    }


	//DBF版本更新用=========================================================
    public static string GetXMLFileName()
	{
        // Only Simplified Chinese with version info gets a versioned list name, e.g. strDBF "7"
        // gives "/UpdateList7.xml" with no tick query. Every other case falls back to XMLFileName.
        if(SWDApplication.instance.language == LanguageType.SimplifiedChinese && SWDApplication.instance.tempDataSystem.sUpdateListVersion != null) 
		{
			string path = "/UpdateList" + SWDApplication.instance.tempDataSystem.sUpdateListVersion.strDBF + ".xml";
			return path;
		}
		else 
		{
			return XMLFileName;
		}
	}


    /// <summary>
    /// Same rule as GetXMLFileName, but the suffix comes from the caller, e.g. type "3" gives
    /// "/UpdateList3.xml".
    /// </summary>
    public static string GetVersionServerXMLFileName(string type)
    {
        if(SWDApplication.instance.language == LanguageType.SimplifiedChinese && SWDApplication.instance.tempDataSystem.sUpdateListVersion != null) {
            string path = "/UpdateList" + type + ".xml";

            return path;
        }

        return XMLFileName;
    }




    //====================================================================
	public static IEnumerator LoadAllAssetBundlePath()
	{
		// Without version info nothing is fetched, but the flag is still set so waiting code can
		// go on with no updates.
		if(SWDApplication.instance.tempDataSystem.sUpdateListVersion == null) {
			InitialResourceDone = true;
			yield return null;
			yield break;
		}
		
		// Simplified Chinese needs strDBF, so an empty one ends the run the same way.
		if(String.IsNullOrEmpty(SWDApplication.instance.tempDataSystem.sUpdateListVersion.strDBF) && SWDApplication.instance.language == LanguageType.SimplifiedChinese) {
			InitialResourceDone = true;
			yield return null;
			yield break;
		}
		
		// Turns the busy indicator on. Both error exits below turn it off again, and the success
		// path turns it off in setNeedUpdateDB.
		SWDApplication.instance.SwitchConnecttingEnable(true);

		// Only the update lists are reset; m_BigDataBundlePath keeps earlier entries.
		m_AllAssetBundlePath.Clear();
		m_LoadError = false;

		AssetbundlesFilePath = GetPatchServerFilePath();

		SWDApplication.UniDebug("C_AssetBundleMgr LoadAllAssetBundlePath");
		
		//BigData============================================================
		WWW www = new WWW(AssetbundlesFilePath + "/BigData/" + XMLFileName);
		// Yielding the WWW suspends the coroutine until the request finishes, and the loop
		// re-checks isDone each frame before the result is read. Every request below uses the same
		// pattern.
		yield return www;
		while(!www.isDone)
			yield return 0;
		SWDApplication.UniDebug("www:" + AssetbundlesFilePath + "/BigData/" + XMLFileName);

		// Only this first request aborts at once, and InitialResourceDone stays false on this
		// path. Later failures are collected in m_LoadError, so the remaining lists still
		// download.
		if(www.error != null) {
			SWDApplication.UniDebug(www.error);
            SWDApplication.instance.SwitchConnecttingEnable(false);
			SWDApplication.UniDebug("Show Network Error Window");
			yield break;
		}
		// Stores the BigData update list, which InitAssetBundleData walks first.
		LoadFromFile(C_AssetBundleMgr.AssetBundleType.BigData, www, AssetbundlesFilePath + "/BigData/");


		// Fetches one FileInfo list per type from a URL of the type name plus FileInfoFileName,
		// e.g. "/BigData/" + "ArtistPortraitFileInfo.xml?ticks". These lists fill
		// m_BigDataBundlePath and hold the MD5 values that GetMD5Code reads.
		www = new WWW(AssetbundlesFilePath + "/BigData/" + AssetBundleType.ArtistPortrait + FileInfoFileName);
		yield return www;
		while(!www.isDone)
			yield return 0;
		LoadBigDataFromFile(C_AssetBundleMgr.AssetBundleType.ArtistPortrait, www, AssetbundlesFilePath + "/BigData/");

		www = new WWW(AssetbundlesFilePath + "/BigData/" + AssetBundleType.Avatar + FileInfoFileName);
		yield return www;
		while(!www.isDone)
			yield return 0;
		LoadBigDataFromFile(C_AssetBundleMgr.AssetBundleType.Avatar, www, AssetbundlesFilePath + "/BigData/");

		www = new WWW(AssetbundlesFilePath + "/BigData/" + AssetBundleType.CloseUp + FileInfoFileName);
		yield return www;
		while(!www.isDone)
			yield return 0;
		LoadBigDataFromFile(C_AssetBundleMgr.AssetBundleType.CloseUp, www, AssetbundlesFilePath + "/BigData/");

		www = new WWW(AssetbundlesFilePath + "/BigData/" + AssetBundleType.Effect + FileInfoFileName);
		yield return www;
		while(!www.isDone)
			yield return 0;
		LoadBigDataFromFile(C_AssetBundleMgr.AssetBundleType.Effect, www, AssetbundlesFilePath + "/BigData/");

		www = new WWW(AssetbundlesFilePath + "/BigData/" + AssetBundleType.GameObjectPrefab + FileInfoFileName);
		yield return www;
		while(!www.isDone)
			yield return 0;
		LoadBigDataFromFile(C_AssetBundleMgr.AssetBundleType.GameObjectPrefab, www, AssetbundlesFilePath + "/BigData/");

		www = new WWW(AssetbundlesFilePath + "/BigData/" + AssetBundleType.Room + FileInfoFileName);
		yield return www;
		while(!www.isDone)
			yield return 0;
		LoadBigDataFromFile(C_AssetBundleMgr.AssetBundleType.Room, www, AssetbundlesFilePath + "/BigData/");

		www = new WWW(AssetbundlesFilePath + "/BigData/" + AssetBundleType.SceneMap + FileInfoFileName);
		yield return www;
		while(!www.isDone)
			yield return 0;
		LoadBigDataFromFile(C_AssetBundleMgr.AssetBundleType.SceneMap, www, AssetbundlesFilePath + "/BigData/");

		www = new WWW(AssetbundlesFilePath + "/BigData/" + AssetBundleType.Scenes + FileInfoFileName);
		yield return www;
		while(!www.isDone)
			yield return 0;
		LoadBigDataFromFile(C_AssetBundleMgr.AssetBundleType.Scenes, www, AssetbundlesFilePath + "/BigData/");

		www = new WWW(AssetbundlesFilePath + "/BigData/" + AssetBundleType.Sound + FileInfoFileName);
		yield return www;
		while(!www.isDone)
			yield return 0;
		LoadBigDataFromFile(C_AssetBundleMgr.AssetBundleType.Sound, www, AssetbundlesFilePath + "/BigData/");

		www = new WWW(AssetbundlesFilePath + "/BigData/" + AssetBundleType.UI + FileInfoFileName);
		yield return www;
		while(!www.isDone)
			yield return 0;
		LoadBigDataFromFile(C_AssetBundleMgr.AssetBundleType.UI, www, AssetbundlesFilePath + "/BigData/");
		//======================================================================


		//下載檔案==================================================================
        //DBF版本更新用=========================================================
		S_UpdateListVersion sVersionList = SWDApplication.instance.tempDataSystem.sUpdateListVersion;
		
		// Each type's list name takes that type's own version string. Outside Simplified Chinese,
		// GetVersionServerXMLFileName ignores it and returns XMLFileName.
		www = new WWW(AssetbundlesFilePath + "/Sound/" + GetVersionServerXMLFileName(sVersionList.strSound));
		yield return www;
		while(!www.isDone)
			yield return 0;
		LoadFromFile(C_AssetBundleMgr.AssetBundleType.Sound, www, AssetbundlesFilePath + "/Sound/");

		www = new WWW(AssetbundlesFilePath + "/ArtistPortrait/" + GetVersionServerXMLFileName(sVersionList.strArtistPortrait));
		yield return www;
		while(!www.isDone)
			yield return 0;
		LoadFromFile(C_AssetBundleMgr.AssetBundleType.ArtistPortrait, www, AssetbundlesFilePath + "/ArtistPortrait/");
		
		www = new WWW(AssetbundlesFilePath + "/Avatar/" + GetVersionServerXMLFileName(sVersionList.strAvatar));
		yield return www;
		while(!www.isDone)
			yield return 0;
		LoadFromFile(C_AssetBundleMgr.AssetBundleType.Avatar, www, AssetbundlesFilePath + "/Avatar/");

		www = new WWW(AssetbundlesFilePath + "/CloseUp/" + GetVersionServerXMLFileName(sVersionList.strCloseUp));
		yield return www;
		while(!www.isDone)
			yield return 0;
		LoadFromFile(C_AssetBundleMgr.AssetBundleType.CloseUp, www, AssetbundlesFilePath + "/CloseUp/");

		www = new WWW(AssetbundlesFilePath + "/GameObjectPrefab/" + GetVersionServerXMLFileName(sVersionList.strGameObjectPrefab));
		yield return www;
		while(!www.isDone)
			yield return 0;
		LoadFromFile(C_AssetBundleMgr.AssetBundleType.GameObjectPrefab, www, AssetbundlesFilePath + "/GameObjectPrefab/");

		www = new WWW(AssetbundlesFilePath + "/Room/" + GetVersionServerXMLFileName(sVersionList.strRoom));
		yield return www;
		while(!www.isDone)
			yield return 0;
		LoadFromFile(C_AssetBundleMgr.AssetBundleType.Room, www, AssetbundlesFilePath + "/Room/");

		www = new WWW(AssetbundlesFilePath + "/SceneMap/" + GetVersionServerXMLFileName(sVersionList.strSceneMap));
		yield return www;
		while(!www.isDone)
			yield return 0;
		LoadFromFile(C_AssetBundleMgr.AssetBundleType.SceneMap, www, AssetbundlesFilePath + "/SceneMap/");

		www = new WWW(AssetbundlesFilePath + "/UI/" + GetVersionServerXMLFileName(sVersionList.strUI));
		yield return www;
		while(!www.isDone)
			yield return 0;
		LoadFromFile(C_AssetBundleMgr.AssetBundleType.UI, www, AssetbundlesFilePath + "/UI/");

        www = new WWW(AssetbundlesFilePath + "/Effect/" + GetVersionServerXMLFileName(sVersionList.strEffect));
		yield return www;
		while(!www.isDone)
			yield return 0;
		LoadFromFile(C_AssetBundleMgr.AssetBundleType.Effect, www, AssetbundlesFilePath + "/Effect/");
        
        www = new WWW(AssetbundlesFilePath + "/Scenes/" + GetVersionServerXMLFileName(sVersionList.strScenes));
		yield return www;
		while(!www.isDone)
			yield return 0;
		LoadFromFile(C_AssetBundleMgr.AssetBundleType.Scenes, www, AssetbundlesFilePath + "/Scenes/");
		//=======================================================================
		
		if(m_LoadError) {
            SWDApplication.instance.SwitchConnecttingEnable(false);
			SWDApplication.UniDebug("Show Network Error Window");
			yield break;
		}

		//set need update data
		InitAssetBundleData();

	}
	
	/// <summary>
	/// Parses one update-list response and registers it for its type. A request error sets
	/// m_LoadError and adds nothing. A response with no UpdateList element is still registered with
	/// empty lists, so lookups find the type but no files. LoadXml throws on malformed text, which
	/// ends the calling coroutine.
	/// </summary>
	private static void LoadFromFile(AssetBundleType ResourceName, WWW www, string root_url)
	{
		if(www.error != null) {
			SWDApplication.UniDebug(www.error);
			m_LoadError = true;
			return;
		}
		C_AssetBundlePath Data = new C_AssetBundlePath();
		
		if (Data.ParserFromString(www.text, root_url, ResourceName))
		{
			SWDApplication.UniDebug("從[" + www.url + "]載入[" + Data.GetSize() + "]筆資料");
			DownLoadSize += www.size;
		}
		else
		{
			SWDApplication.UniDebug("從[" + www.url + "]載入失敗");
		}
		// An existing entry for the type wins, and the new Data is dropped.
		if(m_AllAssetBundlePath.ContainsKey(ResourceName) == false)
			m_AllAssetBundlePath.Add(ResourceName,Data);
	}
	

	/// <summary>
	/// Follows the same flow as LoadFromFile for a FileInfo response. It parses with
	/// ParserBigDataFromString, stores into m_BigDataBundlePath and does not add to DownLoadSize.
	/// </summary>
	private static void LoadBigDataFromFile(AssetBundleType ResourceName, WWW www, string root_url)
	{
		if(www.error != null) {
			SWDApplication.UniDebug(www.error);
			m_LoadError = true;
			return;
		}
		C_AssetBundlePath Data = new C_AssetBundlePath();
		
		if (Data.ParserBigDataFromString(www.text, root_url, ResourceName))
		{
			SWDApplication.UniDebug("從[" + www.url + "]載入[" + Data.GetSize() + "]筆資料");
		}
		else
		{
			SWDApplication.UniDebug("從[" + www.url + "]載入失敗");
		}

		if(m_BigDataBundlePath.ContainsKey(ResourceName) == false)
			m_BigDataBundlePath.Add(ResourceName,Data);
	}

	/// <summary>
	/// Returns null with a warning when the type was never loaded. InitAssetBundleData and resetDB
	/// use the result directly, so they need a completed load.
	/// </summary>
	public static C_AssetBundlePath GetAssetBundlePath(AssetBundleType type)
	{
		if(m_AllAssetBundlePath.ContainsKey(type))
			return m_AllAssetBundlePath[type];

		SWDApplication.UniWarningDebug("下載資源列表中沒有此項["+type+"]記錄");
		
		return null;
	}

	/// <summary>
	/// Same lookup as GetAssetBundlePath, on the FileInfo lists.
	/// </summary>
	public static C_AssetBundlePath GetBigDataBundlePath(AssetBundleType type)
	{
		if(m_BigDataBundlePath.ContainsKey(type))
			return m_BigDataBundlePath[type];

		SWDApplication.UniWarningDebug("大檔下載資源列表中沒有此項["+type+"]記錄");
		
		return null;
	}

    /// <summary>
    /// Merges base file names from every update list into a fresh m_PatchData, BigData first and
    /// then each type in a fixed order, then recomputes m_NeedUpdateDB. AddPatchData skips names
    /// already present, so a name in two lists keeps the earlier type's entry. E.g. "Hero" in both
    /// BigData and Avatar is tied to the BigData path object.
    /// </summary>
    public static void InitAssetBundleData()
    {
        m_PatchData = new Dictionary<string, PatchData>();

        foreach (string FileName in GetAssetBundlePath(AssetBundleType.BigData).GetAllFileName())
        {
            // An empty name ends this type's loop entirely, so names after it in the list are not
            // added.
            if (string.IsNullOrEmpty(FileName))
                break;

            AddPatchData(FileName, GetAssetBundlePath(AssetBundleType.BigData));
        }

        foreach (string FileName in GetAssetBundlePath(AssetBundleType.Sound).GetAllFileName())
        {
            if (string.IsNullOrEmpty(FileName))
                break;

            AddPatchData(FileName, GetAssetBundlePath(AssetBundleType.Sound));
        }

        foreach (string FileName in GetAssetBundlePath(AssetBundleType.ArtistPortrait).GetAllFileName())
        {
            if (string.IsNullOrEmpty(FileName))
                break;

            AddPatchData(FileName, GetAssetBundlePath(AssetBundleType.ArtistPortrait));
        }

        foreach (string FileName in GetAssetBundlePath(AssetBundleType.Avatar).GetAllFileName())
        {
            if (string.IsNullOrEmpty(FileName))
                break;

            AddPatchData(FileName, GetAssetBundlePath(AssetBundleType.Avatar));
        }

        foreach (string FileName in GetAssetBundlePath(AssetBundleType.CloseUp).GetAllFileName())
        {
            if (string.IsNullOrEmpty(FileName))
                break;

            AddPatchData(FileName, GetAssetBundlePath(AssetBundleType.CloseUp));
        }

        foreach (string FileName in GetAssetBundlePath(AssetBundleType.GameObjectPrefab).GetAllFileName())
        {
            if (string.IsNullOrEmpty(FileName))
                break;

            AddPatchData(FileName, GetAssetBundlePath(AssetBundleType.GameObjectPrefab));
        }

        foreach (string FileName in GetAssetBundlePath(AssetBundleType.Room).GetAllFileName())
        {
            if (string.IsNullOrEmpty(FileName))
                break;

            AddPatchData(FileName, GetAssetBundlePath(AssetBundleType.Room));
        }

        foreach (string FileName in GetAssetBundlePath(AssetBundleType.SceneMap).GetAllFileName())
        {
            if (string.IsNullOrEmpty(FileName))
                break;

            AddPatchData(FileName, GetAssetBundlePath(AssetBundleType.SceneMap));
        }

        foreach (string FileName in GetAssetBundlePath(AssetBundleType.UI).GetAllFileName())
        {
            if (string.IsNullOrEmpty(FileName))
                break;

            AddPatchData(FileName, GetAssetBundlePath(AssetBundleType.UI));
        }

        foreach (string FileName in GetAssetBundlePath(AssetBundleType.Effect).GetAllFileName())
        {
            if (string.IsNullOrEmpty(FileName))
                break;
                
            AddPatchData(FileName, GetAssetBundlePath(AssetBundleType.Effect));
        }

        foreach (string FileName in GetAssetBundlePath(AssetBundleType.Scenes).GetAllFileName())
        {
            if (string.IsNullOrEmpty(FileName))
                break;
                
            AddPatchData(FileName, GetAssetBundlePath(AssetBundleType.Scenes));
        }

        setNeedUpdateDB();
    }

    /// <summary>
    /// Ignores empty names and keeps the first PatchData for a name; later duplicates are dropped
    /// without a message.
    /// </summary>
    public static void AddPatchData(string DataName, C_AssetBundlePath Path)
    {
        if (DataName == null || DataName.Length == 0)
            return;

        if (m_PatchData.ContainsKey(DataName))
            return;

        m_PatchData.Add(DataName, new PatchData(DataName, Path));
    }
 
    /// <summary>
    /// Returns the live list, not a copy, so its contents change when setNeedUpdateDB runs again.
    /// </summary>
    public static List<PatchData> getNeedUpdateDB()
    {
        return m_NeedUpdateDB;
    }

    /// <summary>
    /// Picks out-of-date entries in two phases chosen by the "ResourcePatchDone" user pref. While
    /// the pref is 0, only big-data entries whose CheckVersion fails are listed; otherwise only
    /// non-big-data ones are. One call never lists both kinds.
    /// </summary>
    public static void setNeedUpdateDB()
    {
        m_NeedUpdateDB.Clear();

        foreach (PatchData data in m_PatchData.Values)
        {
            // The pref is read again for each entry rather than once per call.
            if(SWDApplication.instance.gsScript.LoadUserPrefInt("ResourcePatchDone") == 0)
            {
                if (data.IsBigData() && (data.CheckVersion() == false ))
                {
                    m_NeedUpdateDB.Add(data);
                }
            }
            else
            {
                if (data.IsBigData() == false && (data.CheckVersion() == false))
                {
                    m_NeedUpdateDB.Add(data);
                }
            }               
        }
        // Ends a load run started by LoadAllAssetBundlePath: turns the busy indicator off and sets
        // the done flag.
        SWDApplication.instance.SwitchConnecttingEnable(false);
		InitialResourceDone = true;
		
        SWDApplication.UniWarningDebug("Need Update Data : " + m_NeedUpdateDB.Count);

    }

    /// <summary>
    /// Rebuilds m_PatchData from the Sound list only and leaves m_NeedUpdateDB as it was. Unlike
    /// InitAssetBundleData, it stops only on a null name; empty names reach AddPatchData, which
    /// skips them.
    /// </summary>
    public static void resetDB()
    {
        m_PatchData.Clear();

        foreach (string FileName in GetAssetBundlePath(AssetBundleType.Sound).GetAllFileName())
        {
            if (FileName == null) 
                break;

            AddPatchData(FileName, GetAssetBundlePath(AssetBundleType.Sound));
        }
    }

    public static void resetGeneratorAssetBundleLoader()
    {
    }


    /// <summary>
    /// Finds the MD5 of "&lt;fileName&gt;.zip" in the FileInfo list of the type whose enum name
    /// exactly equals type. E.g. ("Avatar", "Hero") looks up "Hero.zip" in the Avatar list. Returns
    /// an empty string when the list or the file is missing.
    /// </summary>
    public static string GetMD5Code(string type, string fileName)
    {
        AssetBundleType _type = AssetBundleType.BigData;
        // The loop covers 0 to Max-1, so BigData never matches. An unknown name leaves the default
        // BigData, which m_BigDataBundlePath does not hold because only per-type lists are added,
        // giving a warning and an empty result.
        for (int i = 0; i < (int)AssetBundleType.Max; i++)
        {
            string _string = ((AssetBundleType)i).ToString();
            if (_string.Equals(type))
            {
                _type = (AssetBundleType)i;
            }
        }



        C_AssetBundlePath path = GetBigDataBundlePath(_type);
        if (path != null)
        {
            string md5 = path.GetMD5(fileName+".zip");
            return md5;
        }  

        return string.Empty;
    }
}
