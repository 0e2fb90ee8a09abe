/*
 * Holds the star-agency UI, the current agency record and cached ranking lists for this week and
 * last week, each split into Company and Personal entries. GetRankingList either opens the ranking
 * from cache or requests fresh data. A request sets m_IsRefreshData, which makes
 * GetStarAgencyRankingList return null and blocks further requests until DataUnlock clears it.
 * SetStarAgencyRanking appends rows as they arrive and moves the expiry time forward. Visit and
 * raising calls reach the manager only while it exists.
 */
using UnityEngine;
using System.Collections.Generic ;


public class StarAgencySystem 
{
    public enum StarAgencyRank_Type
    {
        Company,
        Personal,
        Max,
    }

	public GameObject m_StarAgencyUI ;
	public StarAgencyManager m_StarAgencyManager ;
	public bool NoticeContacting;
    public bool OpenWardrobe;

    public bool m_IsRefreshPage = false;
    /// <summary>
    /// Set when a ranking request is sent and cleared only by DataUnlock; while it is set, cached
    /// rankings read as absent.
    /// </summary>
    protected bool m_IsRefreshData = false; 
    
	
	public S_StarAgency m_StarAgencyInfo = new S_StarAgency();

    /// <summary>
    /// Keyed by the StarAgencyRank_Type name, "Company" or "Personal";
    /// ClearAllStarAgencyRankingData empties both dictionaries.
    /// </summary>
    private Dictionary<string, S_StarAgencyRankingList> m_ThisWeekDictRankingList = new Dictionary<string, S_StarAgencyRankingList>();
    private Dictionary<string, S_StarAgencyRankingList> m_LastWeekDictRankingList = new Dictionary<string, S_StarAgencyRankingList>();

	public void AddCompanyUI()
	{
        // An existing scene object named StarAgencyUI blocks a second copy, and the new instance
        // gets that name so later calls find it.
        if (GameObject.Find("StarAgencyUI") != null)
            return;

        GameObject prefab = ResourceManager.Instance.GetGameObjectPrefab("StarAgencyUI");
		if (prefab == null)
			return;

		GameObject tempUI = GameObject.Instantiate(prefab) as GameObject;
		tempUI.name = "StarAgencyUI";
		m_StarAgencyUI = tempUI;
		m_StarAgencyManager = tempUI.GetComponent<StarAgencyManager> ();

		// The avatar stays hidden while the agency UI is open; RemoveCompanyUI shows it again.
		SWDApplication.instance.avatarSystem.SetAvatarActive(false);

		SWDApplication.UniWarningDebug("Add StarAgencyUI success");

	}

    public void RemoveCompanyUI()
	{
        if (m_StarAgencyUI != null)
        {
            GameObject.DestroyObject(m_StarAgencyUI);
            m_StarAgencyUI = null;
        }

        // The manager component is destroyed and released on its own. The selected company then
        // goes back to 0, and the main buttons and avatar return.
        if (m_StarAgencyManager != null)
        {
            GameObject.DestroyObject(m_StarAgencyManager);
            m_StarAgencyManager = null;
        }

        SWDApplication.instance.tempDataSystem.selectedCompany = 0;
		SWDApplication.instance.userGuideSystem.m_mainButtons.OpenAllUIButtons();
		SWDApplication.instance.avatarSystem.SetAvatarActive(true);
	}

	/// <summary>
	/// 客戶端取得遠端資料
	/// </summary>
	/// <param name="sStarAgency"></param>
	public void SetCurrentAgencyData(S_StarAgency sStarAgency)
	{
        m_StarAgencyInfo = sStarAgency;
	}

    #region Local
    /// <summary>
    /// 增加經紀公司瀏覽人次
    /// </summary>
    /// <param name="value"></param>
    public void AddCompanyViews(int value)
    {
        // Changes only the locally held view count and skips a null record.
        if (m_StarAgencyInfo != null)
            m_StarAgencyInfo.iViews += value;
    }

    public void Onvisit(int iGUID)
    {
        if (m_StarAgencyManager != null)
            m_StarAgencyManager.Onvisit(iGUID);
    }

    public void VisitRankRoom(S_VisitData iData)
    {
        if (m_StarAgencyManager != null)
            m_StarAgencyManager.VisitRankRoom(iData);
    }
#endregion

    /// <summary>
    /// 取得競賽獎勵
    /// </summary>
    /// <param name="iIsCompanyReward"></param>
    /// <returns></returns>
	public List<S_StarAgencyReward_Tmp>  GetCompetitionReward( bool iIsCompanyReward )
	{
        // Returns null when define value 1706 is missing. Company rewards use GUIDs 1 to 100.
        // Personal rewards use 1001 to 2000 once today's formatted date is past that value, and
        // 101 to 1000 before then.
        S_DefineValueInt_Tmp tPastWeekRank = GameDataDB.DefineValueIntDB.GetData(1706);
        if (tPastWeekRank == null)
            return null;

        int iFormatDate = S_Tools.GetServerDateFormatForDay();

        // The cursor is reset here because GetReward reads with GetDataByOrder from wherever the
        // cursor stands.
        GameDataDB.StarAgencyRewardDB.ResetByOrder();
        int iGetCount = GameDataDB.StarAgencyRewardDB.GetDataSize();

        if ( iIsCompanyReward == false )
        {
            if (iFormatDate > tPastWeekRank.ValueInt)
                return GetReward( 1001 , 2001 , iGetCount );
            else
                return GetReward( 101 , 1001 , iGetCount );
        }
        else
            return GetReward(1 , 101 , iGetCount);
    }

    private List<S_StarAgencyReward_Tmp> GetReward(int Min, int Max, int iSize)
    {
        List<S_StarAgencyReward_Tmp> tReturnData = new List<S_StarAgencyReward_Tmp>();
        // Walks iSize entries in table order and keeps those with Min <= GUID < Max, so Min 101
        // and Max 1001 keeps GUIDs 101 to 1000. A null entry ends the walk and returns null, not a
        // partial list.
        for (int i = 0; i < iSize; i++)
        {
            S_StarAgencyReward_Tmp data = GameDataDB.StarAgencyRewardDB.GetDataByOrder();
            if (data == null)
                return null;

            if (data.GUID >= Min && data.GUID < Max)
                tReturnData.Add(data);
        }

        return tReturnData;
    }

    #region 等級排行榜
    public void DataUnlock()
    {
        m_IsRefreshData = false;
    }
    
    /// <summary>
    /// 填充資料
    /// </summary>
    /// <param name="ieWeekType"></param>
    /// <param name="iDataType"></param>
    /// <param name="iData"></param>
    public void SetStarAgencyRanking(ENUM_CompeteRankingDataType ieWeekType, StarAgencyRank_Type iDataType, S_StarAgencyRankData iData , int iTime)
    {
        // Max marks the end of the enum, not a rank type, so it is ignored here and in the
        // getters.
        if (iDataType == StarAgencyRank_Type.Max)
            return;

        string key = iDataType.ToString();

        // Last and LastAll share the last-week cache, and Now and NowAll share the this-week
        // cache; any other week type is ignored.
        if (ieWeekType == ENUM_CompeteRankingDataType.ENUM_CompeteRankingDataType_LastAll ||
            ieWeekType == ENUM_CompeteRankingDataType.ENUM_CompeteRankingDataType_Last)
        {
            if (!m_LastWeekDictRankingList.ContainsKey(key))
            {
                S_StarAgencyRankingList CacheData = new S_StarAgencyRankingList();
                CacheData.listRankData.Add(iData);
                // Each row is appended, and the expiry becomes server time plus iTime seconds, so
                // the last row received sets the final expiry; with iTime 600 the list stays valid
                // ten minutes past that row.
                CacheData.getRankTime = S_Tools.GetServerDateTime().AddSeconds(iTime);
                m_LastWeekDictRankingList.Add(key, CacheData);
            }
            else
            {
                m_LastWeekDictRankingList[key].getRankTime = S_Tools.GetServerDateTime().AddSeconds(iTime);
                m_LastWeekDictRankingList[key].listRankData.Add(iData);
            }
        }
        else if (ieWeekType == ENUM_CompeteRankingDataType.ENUM_CompeteRankingDataType_NowAll ||
            ieWeekType == ENUM_CompeteRankingDataType.ENUM_CompeteRankingDataType_Now)
        {
            if (!m_ThisWeekDictRankingList.ContainsKey(key))
            {
                S_StarAgencyRankingList CacheData = new S_StarAgencyRankingList();
                CacheData.listRankData.Add(iData);
                CacheData.getRankTime = S_Tools.GetServerDateTime().AddSeconds(iTime);
                m_ThisWeekDictRankingList.Add(key, CacheData);
            }
            else
            {
                m_ThisWeekDictRankingList[key].getRankTime = S_Tools.GetServerDateTime().AddSeconds(iTime);
                m_ThisWeekDictRankingList[key].listRankData.Add(iData);
            } 
        }
    }

    /// <summary>
    /// 取得資料
    /// </summary>
    /// <param name="ieWeekType"></param>
    /// <param name="iDataType"></param>
    /// <returns></returns>
    public S_StarAgencyRankingList GetStarAgencyRankingList( ENUM_CompeteRankingDataType ieWeekType, StarAgencyRank_Type iDataType)
    {
        // While a refresh is pending this returns null even when a list is cached.
        if ( m_IsRefreshData )
            return null;

        if (iDataType == StarAgencyRank_Type.Max)
            return null;

        string key = iDataType.ToString();

        if (ieWeekType == ENUM_CompeteRankingDataType.ENUM_CompeteRankingDataType_LastAll ||
            ieWeekType == ENUM_CompeteRankingDataType.ENUM_CompeteRankingDataType_Last)
        {
            if (!m_LastWeekDictRankingList.ContainsKey(key))
                return null;

            return m_LastWeekDictRankingList[key];
        }
        else if (ieWeekType == ENUM_CompeteRankingDataType.ENUM_CompeteRankingDataType_NowAll ||
            ieWeekType == ENUM_CompeteRankingDataType.ENUM_CompeteRankingDataType_Now)
        {
            if (!m_ThisWeekDictRankingList.ContainsKey(key))
                return null;

            return m_ThisWeekDictRankingList[key];
        }

        return null;
    }

    /// <summary>
    /// 清除資料
    /// </summary>
    /// <param name="ieWeekType"></param>
    /// <param name="iDataType"></param>
    public void ClearRankingList(ENUM_CompeteRankingDataType ieWeekType, StarAgencyRank_Type iDataType)
    {
        if (iDataType == StarAgencyRank_Type.Max)
            return;

        string key = iDataType.ToString();

        if (ieWeekType == ENUM_CompeteRankingDataType.ENUM_CompeteRankingDataType_LastAll ||
            ieWeekType == ENUM_CompeteRankingDataType.ENUM_CompeteRankingDataType_Last)
        {
            if (!m_LastWeekDictRankingList.ContainsKey(key))
                return;

            // Init resets the existing entry in place, and the key stays in the dictionary.
            m_LastWeekDictRankingList[key].Init();
        }
        else if (ieWeekType == ENUM_CompeteRankingDataType.ENUM_CompeteRankingDataType_NowAll ||
            ieWeekType == ENUM_CompeteRankingDataType.ENUM_CompeteRankingDataType_Now)
        {
            if (!m_ThisWeekDictRankingList.ContainsKey(key))
                return;

            m_ThisWeekDictRankingList[key].Init();
        }
    }

    /// <summary>
    /// 檢查資料是否取回 沒有取得則需要發送請求 有資料則開啟介面
    /// </summary>
    public void GetRankingList(ENUM_CompeteRankingDataType ieWeekType)
    {
        if (m_IsRefreshData)
            return;

        // Only the company list decides: it is refetched when missing or when server time has
        // passed its getRankTime, otherwise the cached ranking opens.
        S_StarAgencyRankingList tStarAgencyPersonalData = GetStarAgencyRankingList(ieWeekType, StarAgencyRank_Type.Personal);
        S_StarAgencyRankingList tStarAgencyCompanyData = GetStarAgencyRankingList(ieWeekType, StarAgencyRank_Type.Company);

        if (tStarAgencyCompanyData == null)
        {
            // Both lists are cleared before the request so rows arriving through
            // SetStarAgencyRanking are not added to old ones; the flag stays set until DataUnlock.
            m_IsRefreshData = true;
            ClearRankingList(ieWeekType, StarAgencyRank_Type.Personal);
            ClearRankingList(ieWeekType, StarAgencyRank_Type.Company);
            JsonSlot_StarAgency.GetSACompeteRankingData(ieWeekType);
        }
        else if (S_Tools.GetServerDateTime() > tStarAgencyCompanyData.getRankTime)
        {
            m_IsRefreshData = true;
            ClearRankingList(ieWeekType, StarAgencyRank_Type.Personal);
            ClearRankingList(ieWeekType, StarAgencyRank_Type.Company);
            JsonSlot_StarAgency.GetSACompeteRankingData(ieWeekType);
        }else
            m_StarAgencyManager.OpenRank(ieWeekType);

    }

    /// <summary>
    /// 登出清除快取
    /// </summary>
    public void ClearAllStarAgencyRankingData()
    {
        m_LastWeekDictRankingList.Clear();
        m_ThisWeekDictRankingList.Clear();
    }
    #endregion

    /// <summary>
    /// 是否有讀取資料
    /// </summary>
    /// <returns></returns>
    public bool IsDataRefresh()
    {
        return m_IsRefreshData;
    }

    #region 養成
    /// <summary>
    /// 更新養成資料成功
    /// </summary>
    /// <param name="iRaisingCount">剩餘養成次數</param>
    /// <param name="iUpdateRaisingCount">更新養成次數</param>
    public void OnUpDateRaisingSuccess(int iRaisingCount, int iUpdateRaisingCount)
    {
        // Raising results are dropped while no manager is attached.
        if (m_StarAgencyManager != null)
            m_StarAgencyManager.OnUpDateRaisingSuccess(iRaisingCount, iUpdateRaisingCount);
    }

    /// <summary>
    /// 要求養成卡片成功
    /// </summary>
    /// <param name="iRaisingCount">剩餘養成次數</param>
    /// <param name="iUpdateRaisingCount">更新養成次數</param>
    public void OnGetRaiseListSuccess(int iRaisingCount, int iUpdateRaisingCount)
    {
        if (m_StarAgencyManager != null)
            m_StarAgencyManager.OnGetRaiseListSuccess(iRaisingCount, iUpdateRaisingCount);
    }

    /// <summary>
    /// 養成完成成功
    /// </summary>
    /// <param name="iRaisingCount">剩餘養成次數</param>
    /// <param name="iCrystal">剩餘水晶數</param>
    /// <param name="iPopularity">目前人氣</param>
    public void OnCompleteSuccess(int iRaisingCount, int iCrystal, int iPopularity)
    {
        if (m_StarAgencyManager != null)
            m_StarAgencyManager.OnCompleteSuccess(iRaisingCount, iCrystal, iPopularity);
    }

    /// <summary>
    /// 養成單次
    /// </summary>
    /// <param name="iRaisingID"></param>
    public void AddOnce( int iRaisingID , int iScore)
    {
        if (m_StarAgencyManager != null)
            m_StarAgencyManager.AddOnce(iRaisingID, iScore);
    }
    #endregion
}
