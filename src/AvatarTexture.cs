/*
 * Keeps a static registry of avatar textures keyed by name and passes each texture to a callback
 * once it is available. InitAvatarTextureDB stores the loading mode and registers every name
 * listed under the "AvatarTexture" resource path. In Developer mode, entries read from Resources
 * right away; in any other mode, they load downloaded asset bundles inside a coroutine. Lookups
 * register unknown names on demand using the stored mode, so init should run first.
 * setNeedUpdateDB collects the bundle entries whose saved time stamp differs from the server's,
 * and Unload releases every entry before freeing unreferenced assets.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using ICSharpCode.SharpZipLib.Zip;
using System.IO;

public abstract class IAvatarTexture
{
	/// <summary>
	/// Receives the texture, or null after a failed bundle load, together with the caller's Data
	/// object unchanged.
	/// </summary>
	public delegate void ResourceEventDelegate(Texture2D texture, object Data);
	protected string m_Name;
	protected string m_GameObjectAssetPath;
	protected string m_GameObjectLocalPath;
	protected string m_GameObjectAssetTime;
	protected string m_FileMD5;

	public abstract bool IsLoaded();
	public abstract void getAssetBundle(ResourceEventDelegate resourceEvent, object Data);
	public abstract void Unload();

	public IAvatarTexture(string Name)
	{
		m_Name = Name;
	}

	public string GetName()
	{
		return m_Name;
	}

}

public static class AvatarTextureGenerator
{
	/// <summary>
	/// Holds the enum's default value until InitAvatarTextureDB stores the chosen mode.
	/// </summary>
	static ENUM_ResourceType m_ResourceType = new ENUM_ResourceType();
	static Dictionary<string, IAvatarTexture> m_AvatarTextureDB = new Dictionary<string, IAvatarTexture>();
	/// <summary>
	/// Bundle entries whose local copy is out of date. setNeedUpdateDB rebuilds this list in place,
	/// so a list taken from getNeedUpdateDB shows later rebuilds.
	/// </summary>
	static List<IAvatarTexture>	m_NeedUpdateDB = new List<IAvatarTexture>();

	static float m_NecessaryDataTimer = 0.0f;
	public static void InitAvatarTextureDB(ENUM_ResourceType RType)
	{
		// A fresh dictionary drops every earlier entry without calling Unload on it.
		m_AvatarTextureDB = new Dictionary<string, IAvatarTexture>();
		m_ResourceType = RType;

		if(C_ResourcePathMgr.GetResourcePath("AvatarTexture") == null)
			return;
		
		foreach (string AvatarName in C_ResourcePathMgr.GetResourcePath("AvatarTexture").GetAllFileName())
		{
			// The name list is read only up to its first null entry.
			if(AvatarName == null)
				break;
			
			AddResource(RType, AvatarName);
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
			Debug.LogWarning("AvatarTextureGenerator.IsNecessaryDataLoaded 超過時間,資源無法下載");
			m_NecessaryDataTimer = 0.0f;
		}
		return bResult;
	}


	public static void GetAvatarTexture(string TextureName, IAvatarTexture.ResourceEventDelegate resourceEvent, object Data)
	{
		if(string.IsNullOrEmpty(TextureName))
			return;

		// Unknown names are added here, so the indexer below always finds an entry for a non-empty
		// name.
		if(m_AvatarTextureDB.ContainsKey(TextureName) == false)
		{
			AddResource(m_ResourceType, TextureName);
		}

		m_AvatarTextureDB[TextureName].getAssetBundle(resourceEvent, Data);
	}
	public static bool IsLoaded(string TextureName)
	{
		if(string.IsNullOrEmpty(TextureName))
			return false;

		if(m_AvatarTextureDB.ContainsKey(TextureName) == false)
		{
			AddResource(m_ResourceType, TextureName);
		}

		return m_AvatarTextureDB[TextureName].IsLoaded();
	}

	/// <summary>
	/// Empty and duplicate names are ignored, so the first entry made for a name stays until the
	/// registry is cleared.
	/// </summary>
	public static void AddResource(ENUM_ResourceType RType, string TextureName)
	{
		if(TextureName == null || TextureName.Length == 0)
			return;

		if(m_AvatarTextureDB.ContainsKey(TextureName) == true)
			return;

		if(RType == ENUM_ResourceType.Developer)
		{
			m_AvatarTextureDB.Add(TextureName, new AvatarTexture_Resource(TextureName));
		}
		else
		{
			m_AvatarTextureDB.Add(TextureName, new AvatarTexture_AssetBundle(TextureName));
		}
	}

	public static List<IAvatarTexture> getNeedUpdateDB()
	{
		return m_NeedUpdateDB;
	}

	/// <summary>
	/// Only AvatarTexture_AssetBundle entries are checked, and Resource entries never land in the
	/// list. An entry goes in when its PlayerPrefs value does not equal its server time.
	/// </summary>
	public static void setNeedUpdateDB()
	{
		m_NeedUpdateDB.Clear();
		foreach(IAvatarTexture Element in m_AvatarTextureDB.Values)
		{
			if(Element is AvatarTexture_AssetBundle == true)
			{
				AvatarTexture_AssetBundle ElementtmpSprite = Element as AvatarTexture_AssetBundle;
				if(ElementtmpSprite.CheckVersion() == false)
					m_NeedUpdateDB.Add(Element);
			}
		}
	}

	public static void resetAvatarTextureDB()
	{
		// Clears the registry and registers the names again with the stored mode. The need-update
		// list is left as it was, so call setNeedUpdateDB afterwards if it must match.
		m_AvatarTextureDB.Clear();

		foreach (string AvatarName in C_ResourcePathMgr.GetResourcePath("AvatarTexture").GetAllFileName())
		{
			if(AvatarName == null)
				break;
			
			AvatarTextureGenerator.AddResource(m_ResourceType, AvatarName);
		}
	}
	/// <summary>
	/// Entries stay registered after unloading, so a later GetAvatarTexture loads them again.
	/// UnloadUnusedAssets then frees the assets that nothing references any more.
	/// </summary>
	public static void Unload()
	{
		foreach (IAvatarTexture tmp in m_AvatarTextureDB.Values)
		{
			tmp.Unload();
		}

		Resources.UnloadUnusedAssets();
	}
}


public class AvatarTexture_AssetBundle : IAvatarTexture
{
	/// <summary>
	/// Shared by every instance. SetResourcePath must be called before the first constructor,
	/// because the constructor reads this path.
	/// </summary>
	static C_ResourcePath m_WebResourcePath;
	/// <summary>
	/// One loader serves all avatar bundles, and resetAssetBundle replaces it for every instance at
	/// once.
	/// </summary>
	static AssetBundleLoader m_AssetBundleLoader = new AssetBundleLoader();
	Texture2D m_Texture;
	WWW www;

	public static void SetResourcePath(C_ResourcePath Path)
	{
		m_WebResourcePath = Path;
	}
	public AvatarTexture_AssetBundle(string Name) : base(Name)
	{
		// Only the lookup key gets the ".assetbundle" suffix. m_Name was already set by the base
		// constructor and keeps the bare name.
		Name = Name + ".assetbundle";
		m_GameObjectLocalPath = m_WebResourcePath.GetLocalPath(Name);
		m_GameObjectAssetPath = m_WebResourcePath.GetPath(Name);
		m_GameObjectAssetTime = m_WebResourcePath.GetTime(Name);
		m_FileMD5 = m_WebResourcePath.GetMD5(Name);
		
		if(m_GameObjectAssetPath == null || m_GameObjectAssetPath.Length == 0)
		{
			Debug.LogWarning("在AvatarTexture_AssetBundle中無法取得[" + Name + "]對應的目錄");
		}
	}

	public override bool IsLoaded()
	{
		if(m_GameObjectAssetPath == null || m_GameObjectAssetPath.Length == 0)
		{
			Debug.LogWarning("AvatarTexture_AssetBundle->資源[" + m_Name + "]沒有對應的網路位址");
			return false;
		}
		return m_AssetBundleLoader.DownLoadAssetBundle(m_Name, m_GameObjectAssetPath, m_GameObjectLocalPath, m_GameObjectAssetTime, m_FileMD5);
	}

    public override void getAssetBundle(ResourceEventDelegate resourceEvent, object Data)
	{
		// A cached texture is delivered at once, on the caller's stack. Otherwise the result
		// arrives later, from a coroutine started on the application object.
		if(m_Texture != null)
		{
			resourceEvent(m_Texture, Data);
		}
		else
		{
			SWDApplication.instance.StartCoroutine( WaitForAssetBundle(resourceEvent, Data) );
		}
	}
	public IEnumerator WaitForAssetBundle(ResourceEventDelegate resourceEvent, object Data)
	{
		Debug.Log("file://" + m_GameObjectLocalPath);
		// Reuses a pending or finished WWW, so concurrent requests for one texture share a single
		// load; a failed one is made again.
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

		// A failed load still calls back, with null, so the caller is not left waiting.
		if(www.assetBundle == null)
		{
		  Debug.Log("www.assetBundle is null ");
		  resourceEvent(null, Data);
		  yield break;
		}

		// The texture is cached only when the bundle's main asset is a Texture2D. If it is not,
		// the field stays null and the next request loads again.
		m_Texture = www.assetBundle.mainAsset as Texture2D;
		if(m_Texture == null)
		{
			Debug.Log("can't get Texture2D");
		}

		resourceEvent(m_Texture, Data);

		Debug.Log("file://" + m_GameObjectLocalPath + " End");
    }

	/// <summary>
	/// Builds the PlayerPrefs key from the last two segments of the local path and reports whether
	/// the stored value equals the server time. For example, "x/avatar/a.assetbundle" gives the key
	/// "avatar/a.assetbundle". A path with no '/' makes the index negative and throws.
	/// </summary>
	public bool CheckVersion()
	{
		string[] Paths = m_GameObjectLocalPath.Split('/');
		string PlayerPrefsKey = Paths[Paths.Length -2] + "/" + Paths[Paths.Length -1];
		return PlayerPrefs.GetString(PlayerPrefsKey).Equals(m_GameObjectAssetTime);
	}
	/// <summary>
	/// Does nothing until a texture has been cached. After that it clears the texture, releases the
	/// bundle with Unload(false), which keeps objects already taken from it, and drops www so the
	/// next request starts a new load.
	/// </summary>
	public override void Unload()
	{
		if(m_Texture == null)
			return;

		m_Texture = null;
		www.assetBundle.Unload(false);
		www = null;
	}

	/// <summary>
	/// Removes '-', ' ' and ':' and parses the eight characters starting at index 4 as the version
	/// number. For example, "1234-56-78 90:12:34" becomes "12345678901234", and its substring is
	/// "56789012". Fewer than twelve remaining characters throw ArgumentOutOfRangeException, and
	/// non-digits throw FormatException.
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

public class AvatarTexture_Resource : IAvatarTexture
{
	Texture2D m_Texture;
	public AvatarTexture_Resource(string Name) : base(Name)
	{
		m_GameObjectAssetPath = "Assetbundles/Art/Avatar/" + Name;
	}

	public override bool IsLoaded()
	{
		// Loads the asset on every call without caching it, only to test that it exists.
		if(Resources.Load(m_GameObjectAssetPath) as Texture2D == null)
		{
			Debug.LogWarning("AvatarTexture_Resource指定的料件不存在:" + m_GameObjectAssetPath);
			return false;
		}
		return true;
	}

	public override void getAssetBundle(IAvatarTexture.ResourceEventDelegate resourceEvent, object Data)
	{
		if(m_Texture == null)
		{
			m_Texture = Resources.Load(m_GameObjectAssetPath) as Texture2D;
		}
		// When the asset is missing, a warning is logged and the callback is never invoked.
		if(m_Texture == null)
		{
			SWDApplication.UniWarningDebug("Resources.Load can't find " + m_GameObjectAssetPath + " data");
			return;
		}
		resourceEvent(m_Texture, Data);
	}

	public override void Unload()
	{
		// Drops only the reference. The generator's Unload frees the asset itself through
		// Resources.UnloadUnusedAssets.
		m_Texture = null;
	}
}
