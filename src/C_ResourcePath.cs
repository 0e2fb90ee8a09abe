/*
 * Parses a server update list in XML into a table of per-file entries, keyed by the full file
 * name, that the resource classes query for remote path, local path, time stamp and MD5.
 * ParserFromString must run first. Until then both collections are null, the string getters return
 * empty and GetAllFileName returns null. Each parse replaces the previous table. Alongside the
 * table it keeps a list of the names cut at their first '.', which the generators use to register
 * their entries.
 */
using System.Xml;
using UnityEngine;
using System.Collections.Generic;

public class C_ResourcePath 
{
  /// <summary>
  /// Keyed by the name with its extension, e.g. "hall.assetbundle", so every lookup must add the
  /// same extension.
  /// </summary>
  private Dictionary<string,FileInfo> m_ResourcePath;
  private List<string> m_AllFileName;
  //--------------------------------
  public struct FileInfo
  {
    public string Path;
    public string LocalPath;
    public string Time;
    public string FileName;
    public string FileMD5;
  }
  //--------------------------------
  public C_ResourcePath()
  {
  }
  //--------------------------------
  public int GetSize()
  { 
    if ( m_ResourcePath != null )
      return m_ResourcePath.Count;
    else
      return 0;
  }
  //--------------------------------
  public bool ParserFromString(string text,string root_url,string ResourceName)
  {
    m_ResourcePath = new Dictionary<string, FileInfo>();
    m_AllFileName  = new List<string>();

    XmlDocument _xml = new XmlDocument();
    // With a null resolver, external DTDs or entities named in the text are not fetched. LoadXml
    // throws XmlException on malformed text and leaves the fresh empty collections in place.
    _xml.XmlResolver = null;
    _xml.LoadXml(text);
    
    // descendant:: finds the first UpdateList element at any depth. When none exists the method
    // returns false with empty collections.
    XmlNode _UpdateList = _xml.SelectSingleNode("descendant::UpdateList");
    if( null != _UpdateList)
    {
      XmlNodeList _AllPath = _UpdateList.ChildNodes;
      foreach( XmlNode _Path in _AllPath)
      {
        // Every child of UpdateList must be an element, since the cast throws on a text or comment
        // node. A missing attribute reads as an empty string.
        XmlElement _XmlRoot = (XmlElement)_Path;
        string  _StrFileName = _XmlRoot.GetAttribute("Name");
        string  _StrDir      = _XmlRoot.GetAttribute("Dir");
        string  _StrFileTime = _XmlRoot.GetAttribute("Time");
        string  _StrFileMD5  = _XmlRoot.GetAttribute("MD5");
        if (_StrFileTime.Length == 0 )
        {
          Debug.Log("FileName["+ _StrFileName + "] Dir["+ _StrDir + 
                    "] FileTime[" + _StrFileTime +"]");
        }
        
        
        // For example, root_url "R/", Dir "Room" and Name "hall.assetbundle" give
        // "R/Room/hall.assetbundle". The local path built below ignores Dir.
        string _StrFilePath = root_url + _StrDir+"/"+_StrFileName;

        // The first entry with a given name wins, and later duplicates are only logged.
        if ( m_ResourcePath.ContainsKey(_StrFileName))
        {
          Debug.LogWarning( "["+root_url+"]ResourcePath的設定中有重覆的FileName["+ _StrFileName +"]");
        }
        else
        {
          FileInfo _FileInfo  = new FileInfo();
          _FileInfo.Path      = _StrFilePath;
          _FileInfo.Time      = _StrFileTime;
          _FileInfo.LocalPath = Application.persistentDataPath + "/" + ResourceName + "/" + _StrFileName;
          _FileInfo.FileMD5   = _StrFileMD5;
          m_ResourcePath.Add(_StrFileName,_FileInfo);

          // "hall.assetbundle" is listed as "hall".
          m_AllFileName.Add(GetFileName(_StrFileName));
        }
      }

      return true;
    }
    return false;
  }
  //--------------------------------
  public string GetPath(string FileName)
  {
    if (m_ResourcePath == null)
      return string.Empty;

    if ( m_ResourcePath.ContainsKey(FileName))
      return m_ResourcePath[FileName].Path;

    return string.Empty;
  }
  //--------------------------------
  public string GetTime(string FileName)
  {
    if (m_ResourcePath == null)
      return string.Empty;
    if ( m_ResourcePath.ContainsKey(FileName))
      return m_ResourcePath[FileName].Time;

    return string.Empty;
  }
  //--------------------------------
  public string GetLocalPath(string FileName)
  {
    if (m_ResourcePath == null)
      return string.Empty;
    if (m_ResourcePath.ContainsKey(FileName))
    {
      return m_ResourcePath[FileName].LocalPath;
    }
    return string.Empty;
  }
  //--------------------------------
  public string GetFileName(string FileName)
  {
    // Returns the text before the first '.': "a.b.c" gives "a", and a name without '.' comes back
    // whole.
    string[] _Names =FileName.Split('.');
    if (_Names.Length != 0)
      return _Names[0];
    return string.Empty; 
  }
  //--------------------------------
  public string GetMD5(string FileName)
  {
    if (m_ResourcePath == null)
      return string.Empty;
    if(m_ResourcePath.ContainsKey(FileName))
    {
      return m_ResourcePath[FileName].FileMD5;
    }

    return string.Empty;
  }
  //--------------------------------
  public List<string> GetAllFileName()
  { 
    return m_AllFileName;
  }
}
