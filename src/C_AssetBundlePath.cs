/*
 * Turns one XML file list into a lookup from file name to remote URL, local path, time and MD5,
 * plus an ordered list of base names. ParserFromString reads UpdateList lists and, for Simplified
 * Chinese, deletes local .unity3d files that the list does not name. ParserBigDataFromString reads
 * FileInfo lists. Each parse replaces the earlier data; before any parse the getters return empty
 * strings, GetSize returns 0 and GetAllFileName returns null.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Security.Cryptography;
using UnityEngine;

public class C_AssetBundlePath
{
	/// <summary>
	/// Path is the download URL and LocalPath the target under
	/// Application.persistentDataPath/&lt;type&gt;/&lt;name&gt;; Time and MD5 are copied from the
	/// XML attributes as strings.
	/// </summary>
	public struct FileInfo
	{
		public string Path;
		public string LocalPath;
		public string Time;
		public string FileName;
		public string FileMD5;
	}
	
	Dictionary<string, FileInfo> m_AssetBundlePath = null;
    /// <summary>
    /// Holds base names in XML order, one per accepted entry; names the dictionary rejects as
    /// duplicates are not added here either.
    /// </summary>
    List<string> m_AllFileName = null;        //加入list功能以便取得所有list好的filename
    bool m_LoadResult = false;

    public C_AssetBundlePath()
	{
	}

	public int GetSize() {
		if(m_AssetBundlePath != null) {
			return m_AssetBundlePath.Count;
		}
		return 0;
	}

	/// <summary>
	/// Expects an UpdateList element anywhere in the document whose children are all elements with
	/// Name, Dir, Time and MD5 attributes; a missing attribute reads as an empty string. Returns
	/// false, with both collections empty, only when no UpdateList exists.
	/// </summary>
	public bool ParserFromString(string text,string root_url, C_AssetBundleMgr.AssetBundleType Type)
	{
		List<string> removeFilenameList = new List<string>();
		
		m_AssetBundlePath = new Dictionary<string, FileInfo>();
        m_AllFileName = new List<string>();
		XmlDocument document = new XmlDocument();

		document.LoadXml(text);

		XmlNode FileNameNode = document.SelectSingleNode("descendant::UpdateList");
		if (FileNameNode != null)
		{
			XmlNodeList FileList = FileNameNode.ChildNodes;
			
			foreach (XmlNode FileData in FileList)
			{
				XmlElement element = (XmlElement)FileData;
				string FileName = element.GetAttribute("Name");
				string Dir = element.GetAttribute("Dir");
				string FileTime = element.GetAttribute("Time");
				string FileMD5 = element.GetAttribute("MD5");
				if (FileTime.Length == 0)
					Debug.Log("FileName[" + FileName + "] Dir[" + Dir + "] FileTime[" + FileTime + "]");
				// E.g. root_url R, Dir "a" and Name "Hero.zip" give R + "a/Hero.zip".
				string Path = root_url + Dir + "/" + FileName;
				// The first entry for a name is kept; later ones only log a warning.
				if (m_AssetBundlePath.ContainsKey(FileName))
					Debug.LogWarning("[" + root_url + "]AssetBundlePath的設定中有重覆的FileName[" + FileName + "]");
				else
				{
					FileInfo data;
					data = new FileInfo();
					data.Path = Path;
					data.Time = FileTime;
					data.LocalPath = Application.persistentDataPath + "/" + Type.ToString() + "/" + FileName;
					data.FileMD5 = FileMD5;
					m_AssetBundlePath.Add(FileName, data);
				    m_AllFileName.Add(GetFileName(FileName));
					// Replaces every "zip" in the name, e.g. "Hero.zip" becomes "Hero.unity3d",
					// the local name the cleanup below keeps.
					string oldFileName = FileName.Replace("zip", "unity3d");
					removeFilenameList.Add(oldFileName);
				}
			}


			if(SWDApplication.instance.language == LanguageType.SimplifiedChinese) {                //簡體中文版下載後，移除沒用到的資料，否則會多花費數百MB硬碟空間
				string directoryPath = Application.persistentDataPath + "/" + Type.ToString();
				
				for(int i=0; i<removeFilenameList.Count; i++) {
					// Turned into full paths so they compare by plain string equality with the
					// Directory.GetFiles results; both start from the same directoryPath.
					removeFilenameList[i] = System.IO.Path.Combine(directoryPath, removeFilenameList[i]);
				}				
				
				if(Directory.Exists(directoryPath)) {
					string[] filesPath = Directory.GetFiles(directoryPath, "*.unity3d");
					int count  = 0;
					for(int i=0; i<filesPath.Length; i++) {
						// Every .unity3d file in the type folder whose path is not built from this
						// list is deleted.
						if(removeFilenameList.Contains(filesPath[i]) == false) {
							if(File.Exists(filesPath[i])) {
								File.Delete(filesPath[i]);
								count++;
							}
						}
					}
				}
			}
			
			
			return true;
		}
		return false;
	}

	/// <summary>
	/// Works like ParserFromString for a FileInfo root element, but without a Dir attribute and
	/// without the local cleanup.
	/// </summary>
	public bool ParserBigDataFromString(string text,string root_url, C_AssetBundleMgr.AssetBundleType Type)
	{
		m_AssetBundlePath = new Dictionary<string, FileInfo>();
        m_AllFileName = new List<string>();
		
		XmlDocument document = new XmlDocument();

		document.LoadXml(text);

		XmlNode FileNameNode = document.SelectSingleNode("descendant::FileInfo");
		if (FileNameNode != null)
		{
			
			XmlNodeList FileList = FileNameNode.ChildNodes;
			
			foreach (XmlNode FileData in FileList)
			{
				XmlElement element = (XmlElement)FileData;
				string FileName = element.GetAttribute("Name");
				string Dir = "BigData";
				string FileTime = element.GetAttribute("Time");
				string FileMD5 = element.GetAttribute("MD5");
				if (FileTime.Length == 0)
					Debug.Log("FileName[" + FileName + "] Dir[" + Dir + "] FileTime[" + FileTime + "]");
				// Dir is fixed, so root_url ".../BigData/" and Name "Hero.zip" give
				// ".../BigData/BigData/Hero.zip".
				string Path = root_url + Dir + "/" + FileName;

				if (m_AssetBundlePath.ContainsKey(FileName))
					Debug.LogWarning("[" + root_url + "]AssetBundlePath的設定中有重覆的FileName[" + FileName + "]");
				else
				{
					FileInfo data;
					data = new FileInfo();
					data.Path = Path;
					data.Time = FileTime;
					data.LocalPath = Application.persistentDataPath + "/" + Type.ToString() + "/" + FileName;
					data.FileMD5 = FileMD5;
					m_AssetBundlePath.Add(FileName, data);
                    m_AllFileName.Add(GetFileName(FileName));
				}
			}
			return true;
		}
		return false;
	}

	public string GetPath(string FileName)
	{
		if(m_AssetBundlePath == null) {
			return string.Empty;
		}
		
		if(m_AssetBundlePath.ContainsKey(FileName))
			return m_AssetBundlePath[FileName].Path;
		return string.Empty;
	}

	public string GetTime(string FileName)
	{
		if(m_AssetBundlePath == null) {
			return string.Empty;
		}
		
		if(m_AssetBundlePath.ContainsKey(FileName))
			return m_AssetBundlePath[FileName].Time;
		return string.Empty;
	}

	public string GetLocalPath(string FileName)
	{
		if(m_AssetBundlePath == null) {
			return string.Empty;
		}
		
		if(m_AssetBundlePath.ContainsKey(FileName))
			return m_AssetBundlePath[FileName].LocalPath;
		return string.Empty;
	}
	
	/// <summary>
	/// Keeps the text before the first dot: "Hero.zip" gives "Hero", "a.b.zip" gives "a", and a
	/// name with no dot comes back whole.
	/// </summary>
	public string GetFileName(string FileName)
	{
		string [] File = FileName.Split('.');
		if(File.Length >= 1)
			return File[0];
		return string.Empty;
	}

	public string GetMD5(string FileName)
	{
		if(m_AssetBundlePath == null) {
			return string.Empty;
		}
		
		if(m_AssetBundlePath.ContainsKey(FileName))
			return m_AssetBundlePath[FileName].FileMD5;
		return string.Empty;
	}
	/// <summary>
	/// Returns the internal list itself, which is null before any parse.
	/// </summary>
	public List<string> GetAllFileName()
	{
        return m_AllFileName;
    }
}
