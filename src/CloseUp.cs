/*
 * Keeps a static registry of close-up atlases keyed by name and passes each UIAtlas to a callback.
 * InitCloseUpDB stores the loading mode and registers every name listed under the "CloseUp"
 * resource path, stopping at the first null name. In Developer mode, entries load a UIAtlas from
 * Resources; in any other mode, they load a downloaded asset bundle in a coroutine and take the
 * UIAtlas component from its main GameObject. GetCloseUp registers unknown names on demand using
 * the stored mode. setNeedUpdateDB lists the bundle entries whose saved time differs from the
 * server's.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using LitJson;
using ICSharpCode.SharpZipLib.Zip;


public abstract class ICloseUp
{
	/// <summary>
	/// Receives the atlas, or null after a failed bundle load, together with the caller's Data
	/// object unchanged.
	/// </summary>
	public delegate void ResourceEventDelegate(UIAtlas atlas, object Data);
	protected string m_Name;
	protected string m_GameObjectAssetPath;
	protected string m_GameObjectLocalPath;
	protected string m_GameObjectAssetTime;
	protected string m_FileMD5;

	public abstract bool IsLoaded();
	public abstract void getAssetBundle(ResourceEventDelegate resourceEvent, object Data);
	public abstract void Unload();

	public ICloseUp(string Name)
	{
		m_Name = Name;
	}

	public string GetName()
	{
		return m_Name;
	}
}

public static class CloseUpGenerator
{
	/// <summary>
	/// Holds the enum's default value until InitCloseUpDB stores the chosen mode.
	/// </summary>
	static ENUM_ResourceType	m_ResourceType = new ENUM_ResourceType();
	static Dictionary<string, ICloseUp> m_CloseUpDB = new Dictionary<string, ICloseUp>();
	static List<ICloseUp>		m_NeedUpdateDB = new List<ICloseUp>();

	static float m_NecessaryDataTimer = 0.0f;
	public static void InitCloseUpDB(ENUM_ResourceType RType)
	{
		// Replacing the dictionary discards earlier entries without unloading them.
		m_CloseUpDB = new Dictionary<string, ICloseUp>();
		m_ResourceType = RType;

		if(C_ResourcePathMgr.GetResourcePath("CloseUp") == null)
			return;

		foreach (string AtlasName in C_ResourcePathMgr.GetResourcePath("CloseUp").GetAllFileName())
		{
			if(AtlasName == null)
				break;
			
			AddResource(RType, AtlasName);
		}
		setNeedUpdateDB();

		// 於遊戲內才做檢查，遊戲外不檢查
		if(RType == ENUM_ResourceType.RunTime)
			IsNecessaryDataLoaded();
	}

	public static bool IsNecessaryDataLoaded()
	{
		m_NecessaryDataTimer += Time.deltaTime;
		bool bResult = true;
		// 過20秒之後不管料件是否成功下載皆先啟動遊戲
		if(bResult == false && m_NecessaryDataTimer > 20.0f)
		{
			Debug.LogWarning("CloseUpGenerator.IsNecessaryDataLoaded 超過時間,資源無法下載");
			m_NecessaryDataTimer = 0.0f;
		}
		return bResult;
	}

	public static void GetCloseUp(string AtlasName, ICloseUp.ResourceEventDelegate resourceEvent, object Data)
	{
		if(string.IsNullOrEmpty(AtlasName))
			return;

		// Unknown names are registered first, so the indexer below finds an entry for every
		// non-empty name.
		if(m_CloseUpDB.ContainsKey(AtlasName) == false)
		{
			AddResource(m_ResourceType, AtlasName);
		}

		m_CloseUpDB[AtlasName].getAssetBundle(resourceEvent, Data);
	}
	
	/// <summary>
	/// Empty and duplicate names are ignored, so an existing entry is never replaced.
	/// </summary>
	public static void AddResource(ENUM_ResourceType RType, string AtlasName)
	{
		if(AtlasName == null || AtlasName.Length == 0)
			return;

		if(m_CloseUpDB.ContainsKey(AtlasName) == true)
			return;

		if(RType == ENUM_ResourceType.Developer)
		{
			m_CloseUpDB.Add(AtlasName, new CloseUp_Resource(AtlasName));
		}
		else
		{
			m_CloseUpDB.Add(AtlasName, new CloseUp_AssetBundle(AtlasName));
		}
	}

	public static List<ICloseUp> getNeedUpdateDB()
	{
		return m_NeedUpdateDB;
	}

	/// <summary>
	/// Only CloseUp_AssetBundle entries whose PlayerPrefs time does not equal the server time are
	/// added. The list is cleared in place, so references held by callers stay current.
	/// </summary>
	public static void setNeedUpdateDB()
	{
		m_NeedUpdateDB.Clear();
		foreach(ICloseUp Element in m_CloseUpDB.Values)
		{
			if(Element is CloseUp_AssetBundle == true)
			{
				CloseUp_AssetBundle ElementtmpSprite = Element as CloseUp_AssetBundle;
				if(ElementtmpSprite.CheckVersion() == false)
					m_NeedUpdateDB.Add(Element);
			}
		}
	}

	/// <summary>
	/// Re-registers every listed name with the stored mode. The need-update list is not rebuilt
	/// here.
	/// </summary>
	public static void resetCloseUpDB()
	{
		m_CloseUpDB.Clear();

		foreach (string AtlasName in C_ResourcePathMgr.GetResourcePath("CloseUp").GetAllFileName())
		{
			if(AtlasName == null)
				break;
			
			CloseUpGenerator.AddResource(m_ResourceType, AtlasName);
		}
	}
	/// <summary>
	/// Unloads each entry but keeps it registered, then frees assets that are no longer referenced.
	/// </summary>
	public static void Unload()
	{
		foreach (ICloseUp tmp in m_CloseUpDB.Values)
		{
			tmp.Unload();
		}

		Resources.UnloadUnusedAssets();
	}
}

public class CloseUp_AssetBundle : ICloseUp
{
	/// <summary>
	/// Must be set through SetResourcePath before any constructor runs, because the constructor
	/// reads it.
	/// </summary>
	static C_ResourcePath m_WebResourcePath;
	static AssetBundleLoader m_AssetBundleLoader = new AssetBundleLoader();
	
	AssetBundle m_GameObjectRequest;
	WWW www;

	public static void SetResourcePath(C_ResourcePath Path)
	{
		m_WebResourcePath = Path;
	}
	public CloseUp_AssetBundle(string Name) : base(Name)
	{
		// Appends the suffix only for the path lookups; m_Name keeps the bare name.
		Name = Name + ".assetbundle";

		m_GameObjectLocalPath = m_WebResourcePath.GetLocalPath(Name);
		m_GameObjectAssetPath = m_WebResourcePath.GetPath(Name);
		m_GameObjectAssetTime = m_WebResourcePath.GetTime(Name);
		m_FileMD5 = m_WebResourcePath.GetMD5(Name);
		
		if(m_GameObjectAssetPath == null || m_GameObjectAssetPath.Length == 0)
		{
			Debug.LogWarning("在CloseUp_AssertBundle中無法取得[" + Name + "]對應的目錄");
		}
	}

	public override bool IsLoaded()
	{
		if(m_GameObjectAssetPath == null || m_GameObjectAssetPath.Length == 0)
		{
			Debug.LogWarning("CloseUp_AssertBundle.IsLoad->資源[" + m_Name + "]沒有對應的網路位址");
			return false;
		}
		return m_AssetBundleLoader.DownLoadAssetBundle(m_Name, m_GameObjectAssetPath, m_GameObjectLocalPath, m_GameObjectAssetTime, m_FileMD5);
	}

    public override void getAssetBundle(ResourceEventDelegate resourceEvent, object Data)
	{
		if(m_GameObjectRequest != null)
		{
			m_GameObjectRequest = www.assetBundle;
			GameObject mainAsset = m_GameObjectRequest.mainAsset as GameObject;
			UIAtlas atlas = mainAsset.GetComponent<UIAtlas>();
			resourceEvent(atlas, Data);
		}
		else
		{
			SWDApplication.instance.StartCoroutine( WaitForAssetBundle(resourceEvent, Data) );
		}
	}
	public IEnumerator WaitForAssetBundle(ResourceEventDelegate resourceEvent, object Data)
	{
		// A new request is made only when none exists or the last one finished with an error. A
		// request that is still pending or has succeeded is shared.
		if(www == null || (www.isDone && www.error != null))
		{
			www = m_AssetBundleLoader.GetWWW(m_GameObjectLocalPath, getTimeVersion());
		}
        while (!www.isDone) 
		{
			yield return 1;
		}

        if (www.error != null)
		{
          Debug.Log(www.error);
		}

		// A failed load still calls back, with null, and leaves m_GameObjectRequest null, so the
		// next call starts the coroutine again.
		if(www.assetBundle == null)
		{
		  Debug.Log("www.assetBundle is null ");
		  resourceEvent(null, Data);
		  yield break;
		}
		
		// Storing the bundle switches later getAssetBundle calls to the immediate path.
		m_GameObjectRequest = www.assetBundle;
		GameObject mainAsset = m_GameObjectRequest.mainAsset as GameObject;
		UIAtlas atlas = mainAsset.GetComponent<UIAtlas>();
		
		if(atlas == null)
		{
			Debug.Log("can't get atlas");
		}

		resourceEvent(atlas, Data);
    }

	/// <summary>
	/// The key is the last two '/' segments of the local path; for example,
	/// "x/closeup/b.assetbundle" gives "closeup/b.assetbundle". Returns true only when the stored
	/// string equals the server time.
	/// </summary>
	public bool CheckVersion()
	{
		string[] Paths = m_GameObjectLocalPath.Split('/');
		string PlayerPrefsKey = Paths[Paths.Length -2] + "/" + Paths[Paths.Length -1];
		return PlayerPrefs.GetString(PlayerPrefsKey).Equals(m_GameObjectAssetTime);
	}
	/// <summary>
	/// Releases the bundle with Unload(false), which keeps objects already taken from it, and
	/// clears both fields so the next request loads anew.
	/// </summary>
	public override void Unload()
	{
		if(m_GameObjectRequest == null)
			return;

		m_GameObjectRequest.Unload(false);
		www = null;
		m_GameObjectRequest = null;
	}

	/// <summary>
	/// Parses the eight characters starting at index 4 after removing '-', ' ' and ':'. For
	/// example, "1234-56-78 90:12:34" gives 56789012.
	/// </summary>
	int getTimeVersion()
	{
		string time = m_GameObjectAssetTime.Replace("-", string.Empty);
		time = time.Replace(" ", string.Empty);
		time = time.Replace(":", string.Empty);
		time = time.Substring(4, 8);
		return int.Parse(time);
	}

	public static void resetAssetBundle()
	{
		m_AssetBundleLoader = new AssetBundleLoader();
	}
}

public class CloseUp_Resource : ICloseUp
{
	UIAtlas m_UIAtlas;
	public CloseUp_Resource(string Name) : base(Name)
	{
		// The Resources path becomes "Assetbundles/Atlas/CloseUp/" followed by the name.
		string tmpDir = "Atlas/CloseUp/" + Name;
		m_GameObjectAssetPath = "Assetbundles/" + tmpDir;
	}

	public override bool IsLoaded()
	{
		if((UIAtlas)Resources.Load(m_GameObjectAssetPath , typeof(UIAtlas) ) == null)
		{
			Debug.LogWarning("CloseUp_Resource指定的料件不存在:" + m_GameObjectAssetPath);
			return false;
		}
		return true;
	}

	public override void getAssetBundle(ICloseUp.ResourceEventDelegate resourceEvent, object Data)
	{
		// Loads the UIAtlas by type once and caches it. If it is missing, an error is logged and
		// the callback is skipped.
		if(m_UIAtlas == null)
		{
			m_UIAtlas = (UIAtlas)Resources.Load(m_GameObjectAssetPath, typeof(UIAtlas));
		}
		if(m_UIAtlas == null)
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
