/*
 * Keeps a static registry of effect prefabs keyed by name and passes each prefab GameObject to a
 * callback. InitEffectDB stores the loading mode and registers every name listed under the
 * "Effect" resource path. In Developer mode, entries load the prefab from Resources and cache it;
 * in any other mode, they load a downloaded asset bundle in a coroutine and pass its main asset.
 * Unknown names are registered on demand with the stored mode. setNeedUpdateDB lists the bundle
 * entries whose saved time stamp differs from the server's.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using LitJson;
using ICSharpCode.SharpZipLib.Zip;


public abstract class IEffect
{
	/// <summary>
	/// Receives the effect GameObject, or null after a failed bundle load, together with the
	/// caller's Data object.
	/// </summary>
	public delegate void ResourceEventDelegate(GameObject atlas, object Data);
	protected string m_Name;
	protected string m_GameObjectAssetPath;
	protected string m_GameObjectLocalPath;
	protected string m_GameObjectAssetTime;
	protected string m_FileMD5;

	public abstract bool IsLoaded();
	public abstract void getAssetBundle(ResourceEventDelegate resourceEvent, object Data);
	public abstract void Unload();

	public IEffect(string Name)
	{
		m_Name = Name;
	}

	public string GetName()
	{
		return m_Name;
	}
}

public static class EffectGenerator
{
	/// <summary>
	/// Holds the enum's default value until InitEffectDB stores the chosen mode.
	/// </summary>
	static ENUM_ResourceType	m_ResourceType = new ENUM_ResourceType();
	static Dictionary<string, IEffect> m_EffectDB = new Dictionary<string, IEffect>();
	static List<IEffect>		m_NeedUpdateDB = new List<IEffect>();

	static float m_NecessaryDataTimer = 0.0f;
	public static void InitEffectDB(ENUM_ResourceType RType)
	{
		// Starting a new dictionary drops earlier entries without unloading them.
		m_EffectDB = new Dictionary<string, IEffect>();
		m_ResourceType = RType;

		foreach (string AtlasName in C_ResourcePathMgr.GetResourcePath("Effect").GetAllFileName())
		{
			// Registration stops at the first null name.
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
			Debug.LogWarning("EffectGenerator.IsNecessaryDataLoaded 超過時間,資源無法下載");
			m_NecessaryDataTimer = 0.0f;
		}
		return bResult;
	}

	public static void GetEffect(string AtlasName, IEffect.ResourceEventDelegate resourceEvent, object Data)
	{
		if(string.IsNullOrEmpty(AtlasName))
			return;

		// Registers the name first, so the indexer below always finds an entry for a non-empty
		// name.
		if(m_EffectDB.ContainsKey(AtlasName) == false)
		{
			AddResource(m_ResourceType, AtlasName);
		}

		m_EffectDB[AtlasName].getAssetBundle(resourceEvent, Data);
	}
	
	/// <summary>
	/// Empty or already registered names return without change, so the first entry made for a name
	/// is kept.
	/// </summary>
	public static void AddResource(ENUM_ResourceType RType, string EffectName)
	{
		if(EffectName == null || EffectName.Length == 0)
			return;

		if(m_EffectDB.ContainsKey(EffectName) == true)
			return;

		if(RType == ENUM_ResourceType.Developer)
		{
			m_EffectDB.Add(EffectName, new Effect_Resource(EffectName));
		}
		else
		{
			m_EffectDB.Add(EffectName, new Effect_AssertBundle(EffectName));
		}
	}

	public static List<IEffect> getNeedUpdateDB()
	{
		return m_NeedUpdateDB;
	}

	/// <summary>
	/// Only Effect_AssertBundle entries are checked. An entry is added when its PlayerPrefs value
	/// does not equal its server time.
	/// </summary>
	public static void setNeedUpdateDB()
	{
		m_NeedUpdateDB.Clear();
		foreach(IEffect Element in m_EffectDB.Values)
		{
			if(Element is Effect_AssertBundle == true)
			{
				Effect_AssertBundle ElementtmpSprite = Element as Effect_AssertBundle;
				if(ElementtmpSprite.CheckVersion() == false)
					m_NeedUpdateDB.Add(Element);
			}
		}
	}

	/// <summary>
	/// Re-registers every listed name with the stored mode and leaves the need-update list
	/// unchanged.
	/// </summary>
	public static void resetEffectDB()
	{
		m_EffectDB.Clear();

		foreach (string AtlasName in C_ResourcePathMgr.GetResourcePath("Effect").GetAllFileName())
		{
			if(AtlasName == null)
				break;
			
			AddResource(m_ResourceType, AtlasName);
		}
	}
	/// <summary>
	/// Each entry drops its asset and stays registered, and UnloadUnusedAssets then frees whatever
	/// is no longer referenced.
	/// </summary>
	public static void Unload()
	{
		foreach (IEffect tmp in m_EffectDB.Values)
		{
			tmp.Unload();
		}

		Resources.UnloadUnusedAssets();
	}
}

public class Effect_AssertBundle : IEffect
{
	/// <summary>
	/// Static and shared by all effect bundles. SetResourcePath must run before the first
	/// constructor.
	/// </summary>
	static C_ResourcePath m_WebResourcePath;
	static AssetBundleLoader m_AssetBundleLoader = new AssetBundleLoader();
	
	AssetBundle m_GameObjectRequest;
	WWW www;

	public static void SetResourcePath(C_ResourcePath Path)
	{
		m_WebResourcePath = Path;
	}
	public Effect_AssertBundle(string Name) : base(Name)
	{
		// Only the lookup key carries ".assetbundle"; m_Name keeps the plain name.
		Name = Name + ".assetbundle";

		m_GameObjectLocalPath = m_WebResourcePath.GetLocalPath(Name);
		m_GameObjectAssetPath = m_WebResourcePath.GetPath(Name);
		m_GameObjectAssetTime = m_WebResourcePath.GetTime(Name);
		m_FileMD5 = m_WebResourcePath.GetMD5(Name);
		
		if(m_GameObjectAssetPath == null || m_GameObjectAssetPath.Length == 0)
		{
			Debug.LogWarning("在EffectElement_AssertBundle中無法取得[" + Name + "]對應的目錄");
		}
	}

	public override bool IsLoaded()
	{
		if(m_GameObjectAssetPath == null || m_GameObjectAssetPath.Length == 0)
		{
			Debug.LogWarning("EffectElement_AssertBundle.IsLoad->資源[" + m_Name + "]沒有對應的網路位址");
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
			resourceEvent(mainAsset, Data);
		}
		else
		{
			SWDApplication.instance.StartCoroutine( WaitForAssetBundle(resourceEvent, Data) );
		}
	}
	public IEnumerator WaitForAssetBundle(ResourceEventDelegate resourceEvent, object Data)
	{
		Debug.Log("file://" + m_GameObjectLocalPath);
		// Reuses a pending or successful request; a missing one, or one that finished with an
		// error, is created again.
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

		// On failure the callback still runs, with null, and the bundle stays unset, so the next
		// call retries.
		if(www.assetBundle == null)
		{
		  Debug.Log("www.assetBundle is null ");
		  resourceEvent(null, Data);
		  yield break;
		}
		
		// Caching the bundle sends later getAssetBundle calls down the immediate path. A main
		// asset that is not a GameObject is delivered as null.
		m_GameObjectRequest = www.assetBundle;
		GameObject mainAsset = m_GameObjectRequest.mainAsset as GameObject;
		
		if(mainAsset == null)
		{
			Debug.Log("can't get GameObject");
		}

		resourceEvent(mainAsset, Data);

		Debug.Log("file://" + m_GameObjectLocalPath + " End");
    }

	/// <summary>
	/// For example, the local path "x/effect/c.assetbundle" gives the key "effect/c.assetbundle".
	/// The result is true only when the stored string equals the server time.
	/// </summary>
	public bool CheckVersion()
	{
		string[] Paths = m_GameObjectLocalPath.Split('/');
		string PlayerPrefsKey = Paths[Paths.Length -2] + "/" + Paths[Paths.Length -1];
		return PlayerPrefs.GetString(PlayerPrefsKey).Equals(m_GameObjectAssetTime);
	}
	/// <summary>
	/// Unload(false) releases the bundle but keeps objects already taken from it. Clearing both
	/// fields makes the next request load again.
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
	/// Removes '-', ' ' and ':' and parses the eight characters starting at index 4. For example,
	/// "1234-56-78 90:12:34" gives 56789012. Shorter or non-numeric input throws.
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

public class Effect_Resource : IEffect
{
	GameObject m_GameObjectAsset;
	public Effect_Resource(string Name) : base(Name)
	{
		// Resolves to "Assetbundles/Art/Effect/" followed by the name inside Resources.
		string tmpDir = "Art/Effect/" + Name;
		m_GameObjectAssetPath = "Assetbundles/" + tmpDir;
	}

	public override bool IsLoaded()
	{
		if(Resources.Load(m_GameObjectAssetPath) as GameObject == null)
		{
			Debug.LogWarning("EffectElement_Resource指定的料件不存在:" + m_GameObjectAssetPath);
			return false;
		}
		return true;
	}

	public override void getAssetBundle(IEffect.ResourceEventDelegate resourceEvent, object Data)
	{
		if(m_GameObjectAsset == null)
		{
			m_GameObjectAsset = Resources.Load(m_GameObjectAssetPath) as GameObject;
		}
		// A missing prefab logs an error and the callback is not called.
		if(m_GameObjectAsset == null)
		{
			Debug.LogError("Resources.Load can't find " + m_GameObjectAssetPath + " data");
			return;
		}
		resourceEvent(m_GameObjectAsset, Data);
	}

	public override void Unload()
	{
		m_GameObjectAsset = null;
	}
}
