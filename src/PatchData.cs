/*
 * Describes one asset bundle, stored as a ".zip" name with the local path, remote path, time and
 * MD5 taken from C_AssetBundlePath. It passes downloads to one AssetBundleLoader shared by all
 * instances. CheckVersion decides whether the extracted local copy is current by comparing a
 * cached or freshly computed MD5.
 */
using UnityEngine;
using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;
using SevenZip.Compression.LZMA;

public class PatchData
{
	private string m_AssetBundleName;
	private string m_GameObjectAssetPath;
	private string m_GameObjectLocalPath;
	private string m_GameObjectAssetTime;
	private string m_FileMD5;

    public PatchData(string Name, C_AssetBundlePath Path)
	{
        Name += ".zip";
		m_AssetBundleName = Name;

        m_GameObjectLocalPath = Path.GetLocalPath(Name);
        m_GameObjectAssetPath = Path.GetPath(Name);
        m_GameObjectAssetTime = Path.GetTime(Name);
        m_FileMD5 = Path.GetMD5(Name);

		if (m_GameObjectAssetPath == null || m_GameObjectAssetPath.Length == 0)
		{
			Debug.LogWarning("在PatchData中無法取得[" + Name + "]對應的目錄");
		}
	}

	/// <summary>
	/// Static, so every PatchData shares one loader until resetAssetBundle replaces it.
	/// </summary>
	private static AssetBundleLoader m_AssetBundleLoader = new AssetBundleLoader();

	public bool IsLoaded()
	{
		if (m_GameObjectLocalPath == null || m_GameObjectLocalPath.Length == 0)
		{
			Debug.LogWarning("PatchData.IsLoad->資源[" + m_AssetBundleName + "]沒有對應的網路位址");
			
			return false;
		}
		
		return m_AssetBundleLoader.DownLoadAssetBundle(m_AssetBundleName, m_GameObjectAssetPath, m_GameObjectLocalPath, m_GameObjectAssetTime, m_FileMD5);
	}
	
	public bool CheckVersion()
	{
		// Before the resource patch is marked done, every bundle counts as outdated.
		if(SWDApplication.instance.gsScript.LoadUserPrefInt("ResourcePatchDone")==0)
			return false;
		
		
		FileStream _file;
		string outFile = m_GameObjectLocalPath.Substring(0, m_GameObjectLocalPath.Length-4) + ".unity3d";

		if(!File.Exists(outFile)){
			return false;
		}
		
		// The same key DownLoadDataHttp writes after a verified download, built from the last two
		// path segments; a stored match skips hashing.
		string[] allPath = m_GameObjectLocalPath.Split('/');
		string Name = allPath[allPath.Length - 2] + allPath[allPath.Length - 1];
		
		if(!String.IsNullOrEmpty(PlayerPrefs.GetString(Name))){
			if(PlayerPrefs.GetString(Name).Equals(m_FileMD5))
				return true;
		}
		
		if(File.Exists(m_GameObjectLocalPath))
		{
			_file = new FileStream(m_GameObjectLocalPath, FileMode.Open);           
		}
		else
		{
			return false;
		}

        MD5 md5 = new MD5CryptoServiceProvider();
        
        byte[] retVal = md5.ComputeHash(_file);

        _file.Close();
        
        StringBuilder sb_retVal = new StringBuilder();
        
        for (int i = 0; i < retVal.Length; i++)
        {
            sb_retVal.Append(retVal[i].ToString("x2"));
        }
        _file.Close();

		if(m_FileMD5 == sb_retVal.ToString())
		{
			// On a match the hash is cached under the full local path, a different key from the
			// one checked above.
			PlayerPrefs.SetString(m_GameObjectLocalPath, sb_retVal.ToString());
		}
		
		bool _isEqual = (m_FileMD5 == sb_retVal.ToString());
		
		if (!_isEqual)
		{
			Debug.LogError(Name + " MD5 比對失敗: " + PlayerPrefs.GetString(Name) + " : " + m_FileMD5);
		}
		
		return _isEqual;
	}
	
	public static void resetAssetBundle()
	{
		m_AssetBundleLoader = new AssetBundleLoader();
	}
	
	#region 大型資源處理
	/// <summary>
	/// 是否為大型資源
	/// </summary>
	public bool IsBigData()
	{
		// Case-sensitive substring test on the local path.
		if(m_GameObjectLocalPath.Contains("BigData"))
			return true;
		else
			return false;
	}
	
	public string GetMD5()
	{
		return m_FileMD5;
	}
	#endregion
}
