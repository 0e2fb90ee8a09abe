/**************************************************
 * AssetBundle下载相关类
 * 功能:AssetBundle下载、缓存
 * ************************************************/
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Per-name record of a download; bLoading is set to true only after the HTTP downloader reports
/// completion, and from then on the name counts as finished.
/// </summary>
public class DownLoadData
{
    public string fileName;
    public bool bLoading;
};

public class AssetBundleLoader
{
    //缓存下载过程的AssetBundle用于构建缓存数据
    Dictionary<string, DownLoadData> m_DownLoads = new Dictionary<string, DownLoadData>();
    //存储http方式下载
    Dictionary<string, DownLoadDataHttp> m_DownLoadHttps = new Dictionary<string, DownLoadDataHttp>();

    public AssetBundleLoader()
    {
        m_DownLoads.Clear();
        m_DownLoadHttps.Clear();
    }

    /// <summary>
    /// 下载AssetBundle
    /// </summary>
    /// <returns>如果返回false表明下载未结束,返回true表明下载完毕</returns>
    public bool DownLoadAssetBundle(string Name, string AssetPath, string LocalPath, string time, string MD5Code)
    {
        // The first call for a Name creates the downloader from a prefab; both maps get entries
        // only if startDownLoad succeeds, so a failed start is simply attempted again on the next
        // call.
        if (!m_DownLoads.ContainsKey(Name))
        {
            GameObject temp = (GameObject)Resources.Load("Tools/DownLoadDataHttp", typeof(GameObject));
            if (temp == null)
            {
                Debug.LogError("Resources Load DownLoadDataHttp == null");
            }

            GameObject go = Object.Instantiate(temp) as GameObject;
            DownLoadDataHttp temphttp = go.GetComponent<DownLoadDataHttp>();
            if (temphttp.startDownLoad(AssetPath, LocalPath, MD5Code))
            {
                DownLoadData downLoadData = new DownLoadData();
                m_DownLoadHttps.Add(Name, temphttp);
                downLoadData.fileName = Name;
                m_DownLoads.Add(Name, downLoadData);
                SWDApplication.instance.nowDownLoadData = temphttp;
            }
        }
        else
        {
            // Once flagged, return at once: the HTTP entry has already been removed, so indexing
            // m_DownLoadHttps below would throw.
            if (m_DownLoads[Name].bLoading)
                return true;

            // Polled on each call until done; then the downloader's GameObject is destroyed and
            // its entry dropped, while the m_DownLoads entry stays to mark the name finished.
            DownLoadDataHttp temphttp = m_DownLoadHttps[Name];
            if (temphttp != null && temphttp.isDone())
            {
                m_DownLoadHttps.Remove(Name);
                NGUITools.Destroy(temphttp.gameObject);
                temphttp = null;
                m_DownLoads[Name].bLoading = true;
                return true;
            }
        }
        return false;
    }
    //获取正在下载的数据
    public Dictionary<string, DownLoadData> GetDownLoadData()
    {
        return m_DownLoads;
    }
    /// <summary>
    /// Emptying both maps means a later call with the same Name starts a fresh download.
    /// </summary>
    public void Clear()
    {
        m_DownLoads.Clear();
        m_DownLoadHttps.Clear();
    }
    //获取下载文件
    public WWW GetWWW(string str, int iValue)
    {
        return new WWW(string.Empty);
    }
}
