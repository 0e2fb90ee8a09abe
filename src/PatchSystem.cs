/*
 * Drives the patch stage of startup through repeated Update calls. A one-time version setup runs
 * once game data and the local list are ready, and then the code waits on database file downloads
 * and after that on resource bundle loading. StartDownloadDBFData and StartDownloadResourceData
 * only raise flags. The real work happens in later Update calls, which return early while anything
 * is still loading and try again on the next frame. The two public done flags tell callers when
 * each stage ends. The getters turn the shared progress fields and the current download record
 * into display text.
 */
using UnityEngine;
using UnityEngine.UI;

public class PatchSystem
{
	public bool isDownloadDBFDone = false;
	public bool isDownloadResourceDone = false;

	/// <summary>
	/// Holds text such as "(2/5)", written by loadResource and read through GetProgressString.
	/// </summary>
	private string progressString = string.Empty;
	/// <summary>
	/// Extraction progress, set from outside through SetExtractingStr; GetTotalSpeed shows it as a
	/// percentage while the resource patch pref is still 0.
	/// </summary>
	private string extractingStr = "0";
    private int downloadLength = 0;
	/// <summary>
	/// Counts database entries whose saved file time was updated; when it equals downloadLength,
	/// the download stage ends.
	/// </summary>
	private int successCount = 0;

	private GameSetting gsScript;

	bool isStartDownloadDBF = false;
	bool isStartDownloadResource = false;

	private float progressValue = 0;

	/// <summary>
	/// Guards the version setup in Update so that it runs just once.
	/// </summary>
	private bool InitialVersionTmpDone = false;

	private PatchProgress m_PatchProgress = null;

	// 進度條
	private float dbfprogress = 0f;

	public PatchSystem(GameSetting gs, PatchProgress progress)
	{
		gsScript = gs;
		dbfprogress = 0f;
		m_PatchProgress = progress;

		SWDApplication.UniDebug("PatchSystem InitialProgress");
	}

	public void StartDownloadDBFData(int count)
	{
		SWDApplication.UniDebug("PatchSystem StartDownloadDBFData");
        downloadLength = count;

        // A count of zero or less skips the download stage: the done flag is set and loading
        // starts at once, so Update never polls for these files.
        if (downloadLength > 0)
        {
            isStartDownloadDBF = true;
            m_PatchProgress.ShowPercent();

			// 螢幕常亮
			Screen.sleepTimeout = SleepTimeout.NeverSleep;
        }
        else 
		{
			isDownloadDBFDone = true;
			m_PatchProgress.HidePercent();
			dbfprogress = 1f;

			SWDApplication.instance.StartCoroutine(GameDataDB.LoadDBFData());
        }
	}

	public void StartDownloadResourceData()
	{
		isStartDownloadResource = true;

		// 螢幕常亮
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}

	public void Update()
	{
		if(InitialVersionTmpDone == false && GameDataDB.InitialDone == true && SWDApplication.instance.localListTmp != null)
		{
			SWDApplication.instance.InitialVersionTmp();
			InitialVersionTmpDone = true;
		}

		if(isStartDownloadDBF == true)
		{
			bool isDone = true;

			// Walks every entry on each frame; the first entry still downloading ends this Update,
			// and the next frame starts again from the first entry.
			foreach (var DBFPath in GameDataDB.DBFPathDictionary)
			{
				DBFLoadData dbfData = GameDataDB.DBFPathDictionary[DBFPath.Key];
				isDone = GameDataDB.m_AssetBundleLoader.DownLoadAssetBundle(DBFPath.Key, dbfData.DBFPath, dbfData.DBFLocalPath, dbfData.DBFFileTime, dbfData.DBFMD5);

				if (isDone == false)
					return;
				else
				{
					string userValue = gsScript.LoadUserPrefString(DBFPath.Key);
					// An entry counts only once, because after its file time is saved the stored
					// value matches. For example, with a count of 3, three entries with new file
					// times finishing bring successCount to 3 and start loading.
					if (userValue.Equals(dbfData.DBFFileTime) == false)
					{
						++successCount;
						gsScript.SaveUserPrefString(DBFPath.Key, dbfData.DBFFileTime);

						UnityEngine.Debug.LogWarning("Save DBF " + DBFPath.Key);
					}
				}
			}
			UnityEngine.Debug.LogWarning("Download Progress : " + successCount + " : " + downloadLength);
            
            if(successCount == downloadLength)
            {
                isStartDownloadDBF = false;
                isDownloadDBFDone = true;
				m_PatchProgress.HidePercent();

                SWDApplication.instance.StartCoroutine(GameDataDB.LoadDBFData());
            }
		}

		if(isStartDownloadResource == true)
		{
			// Reading bundles from local storage needs no patch, so the stage is marked done at
			// once.
			if(SWDApplication.instance.readAssetBundleType == ENUM_LOAD_ASSETBUNDLE.ENUM_FROM_LOCAL)
			{
				isStartDownloadResource = false;
                isDownloadResourceDone = true;
				return;
			}

			bool isDone = loadResource();
            if (isDone == true)
            {
                // The first time everything loads, the pref is set and setNeedUpdateDB is called
                // while the start flag stays on, so the next Update checks the list again; the
                // stage finishes only once the pref reads 1.
                if (SWDApplication.instance.gsScript.LoadUserPrefInt("ResourcePatchDone") == 0)
                {
                    SWDApplication.instance.gsScript.SaveUserPrefInt("ResourcePatchDone", 1);
                    C_AssetBundleMgr.setNeedUpdateDB();
                }
                else
                {
                    isStartDownloadResource = false;
                    isDownloadResourceDone = true;

                    // 手機鎖螢廳
                    Screen.sleepTimeout = SleepTimeout.SystemSetting;

                    ResourceManager.Instance.PreloadResource();
                }
            }
		}
	}

	/// <summary>
	/// Returns true only when every entry in the update list reports loaded, and stops at the first
	/// that has not. With five entries where the third is not loaded, the text becomes "(2/5)" and
	/// progressValue keeps the 0.4 set by the second entry. An empty list returns true and leaves
	/// progress untouched.
	/// </summary>
	public bool loadResource()
	{
		bool flag = true;
		int count = 0;
		foreach(PatchData data in C_AssetBundleMgr.getNeedUpdateDB() )
		{
			flag &= data.IsLoaded();
			if(!flag)
			{
				progressString = "(" + count + "/" + C_AssetBundleMgr.getNeedUpdateDB().Count + ")";
				return flag;
			}
			count ++;
			progressValue = (float)count/(float)C_AssetBundleMgr.getNeedUpdateDB().Count;
			progressString = "(" + count + "/" + C_AssetBundleMgr.getNeedUpdateDB().Count + ")";
		}
		return flag;
	}

    public float GetProgressValue()
    {
		return progressValue;
    }

	public string GetProgressString()
	{
		return progressString;
	}

	public string GetNowSpeed()
	{
        if(SWDApplication.instance.nowDownLoadData == null)
            return string.Empty;

        // The en-us culture keeps a dot as the decimal separator, and F01 gives one decimal place.
        System.Globalization.CultureInfo cultrueData = new System.Globalization.CultureInfo("en-us");
        return string.Format("{0}KB/s", SWDApplication.instance.nowDownLoadData.GetNowSpeed().ToString("F01", cultrueData));
	}

	public string GetTotalSpeed()
	{
        if(SWDApplication.instance.nowDownLoadData == null)
            return string.Empty;

        System.Globalization.CultureInfo cultrueData = new System.Globalization.CultureInfo("en-us");
        float nowDataSize = SWDApplication.instance.nowDownLoadData.GetLastDownloadData();
        float totalDataSize = (float)SWDApplication.instance.nowDownLoadData.GetContentLength();

		// Once the downloaded size reaches the content length, a finished message replaces the
		// sizes, with the extraction percentage added while the resource patch pref is still 0.
		if (nowDataSize == totalDataSize)
		{
			if(SWDApplication.instance.gsScript.LoadUserPrefInt("ResourcePatchDone") == 0)
			{
				return string.Format(SentenceManager.GetSystemSentence(148) + "({0}%)", SWDApplication.instance.patchSystem.GetExtractingStr());
			}
			else
				return SentenceManager.GetSystemSentence(148);
		}

        // The unit follows the total length, and both sizes are scaled by it: 1,048,576 of
        // 3,145,728 bytes reads "1.0/3.0MB", and 512 of 2,048 bytes reads "0.5/2.0KB".
        if(SWDApplication.instance.nowDownLoadData.GetContentLength() >= 1024 * 1024)
        {
            nowDataSize = nowDataSize / 1024 / 1024;
            totalDataSize = totalDataSize / 1024 / 1024;
            return string.Format("{0}/{1}MB", nowDataSize.ToString("F01", cultrueData), totalDataSize.ToString("F01", cultrueData));
        }
        else if(SWDApplication.instance.nowDownLoadData.GetContentLength() >= 1024)
        {
            nowDataSize = nowDataSize / 1024;
            totalDataSize = totalDataSize / 1024;
            return string.Format("{0}/{1}KB", nowDataSize.ToString("F01", cultrueData), totalDataSize.ToString("F01", cultrueData));
        }
        else if(SWDApplication.instance.nowDownLoadData.GetContentLength() < 1024)
            return string.Format("{0}/{1}Bytes", nowDataSize.ToString("F01", cultrueData), totalDataSize.ToString("F01", cultrueData));
        return string.Format("{0}/{1}", nowDataSize.ToString("F01", cultrueData), totalDataSize.ToString("F01", cultrueData));
	}

	public void SetExtractingStr(string finishCount)
	{
		extractingStr = finishCount;
	}

	public string GetExtractingStr()
	{

		return extractingStr;

	}

	public string GetDBFDownloadProgress()
	{
		// Fills system sentence 1032 with the saved-entry count and the expected count.
		string s = string.Format(SentenceManager.GetSystemSentence(1032), successCount.ToString(), downloadLength.ToString());
		return s;
	}

	public void ShowPatchDBFProgress()
	{
		m_PatchProgress.ShowLoadDBFProgress();
	}

	public void HidePatchDBFProgress()
	{
		m_PatchProgress.HIdeLoadDBFProgress();
	}
}
