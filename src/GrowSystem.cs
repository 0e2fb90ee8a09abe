/*
 * Caches one grow activity's per-player data and its ranking lists on the client, and runs the
 * request and result round trips with the server for them. Each request method stores the chosen
 * GUID in m_lastSelectGrowGUID before calling JsonSlot_Grow, and the matching result method reads
 * the cache with that same GUID. So SetGrowData or SetGrowRanking must fill the cache before the
 * result method runs, or the result takes its not-found branch. Results go to the activity system
 * as int arrays or as a ranking list. A ranking list is fetched again only once its cached refresh
 * time has passed.
 */
using System.Collections.Generic;

public class GrowSystem
{
    /// <summary>
    /// Links each request method to its result method: every request writes it, and every result
    /// reads it instead of taking a parameter; 0 until the first request.
    /// </summary>
    int m_lastSelectGrowGUID;                                       //前一個選取的活動GUID

    /// <summary>
    /// Keyed by each entry's own iDBFID, which is also the key GetGrowData looks up.
    /// </summary>
    Dictionary<int, S_GrowData> m_dictGrowData = new Dictionary<int, S_GrowData>();                 //玩家與伺服器的交換後的資料
    /// <summary>
    /// One holder per activity GUID, with the refresh stamp, the next fetch time and rank entries
    /// appended one at a time.
    /// </summary>
    Dictionary<int, S_GrowRankingList> m_dictGrowRankingList = new Dictionary<int, S_GrowRankingList>();         //排行前N名資料

    /// <summary>
    /// init
    /// </summary>
    public GrowSystem()
    {
        m_lastSelectGrowGUID = 0;
    }

    #region "SET/DEL"

    /// <summary>
    /// 送報名時間、播放各種狀態
    /// </summary>
    /// <param name="growData"></param>
    public void SetGrowData(S_GrowData growData)
    {
        // A null reply is ignored, so any earlier entry for that key stays cached.
        if (growData == null) return;

        // The indexer adds or replaces, so a second entry with the same iDBFID keeps only the
        // newer data.
        m_dictGrowData[growData.iDBFID] = growData;
    }

    /// <summary>
    /// 刪除玩家報名資料
    /// </summary>
    /// <param name="DBFID"></param>
    public void DelGrowData(int DBFID)
    {
        // Dictionary.Remove returns false on a missing key instead of throwing, so deleting twice
        // does nothing.
        m_dictGrowData.Remove(DBFID);
    }

    /// <summary>
    /// 根據活動GUID取得玩家報名資料
    /// </summary>
    /// <param name="growGUID"></param>
    /// <returns></returns>
    public S_GrowData GetGrowData(int growGUID)
    {
        // A miss returns null rather than throwing, and every caller branches on that null.
        if (!m_dictGrowData.ContainsKey(growGUID))
            return null;

        return m_dictGrowData[growGUID];
    }

    /// <summary>
    /// 設定排名重新整理日期
    /// </summary>
    /// <param name="growGUID"></param>
    /// <param name="lastRefreshTS"></param>
    /// <param name="nextRefreshTime"></param>
    public void SetGrowRankingCommon(int growGUID, int lastRefreshTS, int nextRefreshTime)
    {
        // Creates the holder on first use; otherwise it resets the existing holder with Init
        // before storing the new stamps.
        if (!m_dictGrowRankingList.ContainsKey(growGUID))
        {
            S_GrowRankingList rank = new S_GrowRankingList();
            rank.lastRefreshTS = lastRefreshTS;
            // The fetch time is server time now plus nextRefreshTime seconds: at 12:00:00 with 600
            // the list counts as fresh until 12:10:00, which ServerGetGrowRanking compares
            // against.
            rank.getRankTime = S_Tools.GetServerDateTime().AddSeconds(nextRefreshTime);
            m_dictGrowRankingList.Add(growGUID, rank);
        }
        else
        {
            // Init runs before the two assignments, so the stamps written below are the values the
            // holder keeps.
            m_dictGrowRankingList[growGUID].Init();
            m_dictGrowRankingList[growGUID].lastRefreshTS = lastRefreshTS;
            m_dictGrowRankingList[growGUID].getRankTime = S_Tools.GetServerDateTime().AddSeconds(nextRefreshTime);
        }
    }

    /// <summary>
    /// 設定每個排名的資料
    /// </summary>
    /// <param name="growGUID"></param>
    /// <param name="growRankData"></param>
    public void SetGrowRanking(int growGUID, S_GrowRankData growRankData)
    {
        if (growRankData == null) return;

        // If rank entries arrive before SetGrowRankingCommon, the holder is created here with its
        // stamps left as the constructor sets them.
        if (!m_dictGrowRankingList.ContainsKey(growGUID))
        {
            S_GrowRankingList rank = new S_GrowRankingList();
            rank.listGrowRankData.Add(growRankData);

            m_dictGrowRankingList.Add(growGUID, rank);
        }
        else
        {
            // Appends in arrival order with no duplicate check.
            m_dictGrowRankingList[growGUID].listGrowRankData.Add(growRankData);
        }
    }

    /// <summary>
    /// 取得排行資料
    /// </summary>
    /// <param name="growGUID"></param>
    /// <returns></returns>
    public S_GrowRankingList GetGrowRankingList(int growGUID)
    {
        // null means this GUID was never fetched; ServerGetGrowRanking then requests with stamp 0.
        if (!m_dictGrowRankingList.ContainsKey(growGUID))
            return null;

        return m_dictGrowRankingList[growGUID];
    }

    /// <summary>
    /// 清空排行列表
    /// </summary>
    /// <param name="growGUID"></param>
    public void ClearGrowRankingList(int growGUID)
    {
        // Unknown GUID is a no-op; a known holder is reset in place and stays in the dictionary.
        if (!m_dictGrowRankingList.ContainsKey(growGUID))
            return;

        m_dictGrowRankingList[growGUID].Init();
    }

    #endregion

    #region "Server/Client Call"

    /// <summary>
    /// 取得GrowData
    /// </summary>
    /// <param name="growGUID"></param>
    public void ServerGetGrowData(int growGUID)
    {
        // Stored before the request so ServerGetGrowDataResult reads the same GUID.
        m_lastSelectGrowGUID = growGUID;
        JsonSlot_Grow.GetGrowData(growGUID);
    }

    /// <summary>
    /// 回傳GrowData，通知activity UI刷新
    /// </summary>
    public void ServerGetGrowDataResult()
    {
        S_GrowData growData = GetGrowData(m_lastSelectGrowGUID);
        
        // With nothing cached, both calls get a one-element array holding just the GUID, unlike
        // the four-value array sent below.
        if (growData == null)
        {
            SWDApplication.instance.activitySystem.OnGetInformation(ENUM_ActivityType.ENUM_ActivityType_3,
                                                            new int[] {
                                                                        m_lastSelectGrowGUID                                                               
                                                                      });


            //通知activity systom
            SWDApplication.instance.activitySystem.IsOpenNotify(ENUM_ActivityType.ENUM_ActivityType_3,
                                                            new int[] {
                                                                        m_lastSelectGrowGUID                                                               
                                                                      });



            return;
        }
        // Value order is iDBFID, iLastRceivedYearDay, iTodayScore, iTotalScore, the same as in the
        // IsOpenNotify calls here and in ServerGrowRewardResult.
        SWDApplication.instance.activitySystem.OnGetInformation(ENUM_ActivityType.ENUM_ActivityType_3,
                                                            new int[] {
                                                                        growData.iDBFID,
                                                                        growData.iLastRceivedYearDay,
                                                                        growData.iTodayScore,
                                                                        growData.iTotalScore
                                                                      });


        //通知activity systom
        SWDApplication.instance.activitySystem.IsOpenNotify(ENUM_ActivityType.ENUM_ActivityType_3,
                                                        new int[] {
                                                                    growData.iDBFID,
                                                                    growData.iLastRceivedYearDay,
                                                                    growData.iTodayScore,
                                                                    growData.iTotalScore
                                                                  });
    }

    /// <summary>
    /// 通知Server，玩家要報名活動
    /// </summary>
    /// <param name="iGUID"></param>
    public void ServerSignUpGrow(int iGUID)
    {
        // Remembered for ServerSignUpGrowResult.
        m_lastSelectGrowGUID = iGUID;
        JsonSlot_Grow.SignUpGrow(m_lastSelectGrowGUID);
    }

    /// <summary>
    /// 報名成功
    /// </summary>
    public void ServerSignUpGrowResult()
    {
        S_GrowData growData = GetGrowData(m_lastSelectGrowGUID);
        // No cached data after sign-up shows system sentence 1011 and reports NONE; otherwise it
        // reports CLOSE_REWARD.
        if (growData == null)
        {
            SWDApplication.instance.ShowConfirmWindow(SentenceManager.GetSystemSentence(1011));
            SWDApplication.instance.activitySystem.OnSignInAndRewardSuccess(ActivityGrowSystem.SIGN_IN_TYPE.NONE, null);
            return;
        }

        SWDApplication.instance.activitySystem.OnSignInAndRewardSuccess(ActivityGrowSystem.SIGN_IN_TYPE.CLOSE_REWARD, null);
    }

    /// <summary>
    /// 通知Server，玩家要領獎勵
    /// </summary>
    /// <param name="iGUID"></param>
    public void ServerGrowReward(int iGUID)
    {
        // The GUID is stored before the checks, so even a rejected attempt changes what later
        // result methods read.
        m_lastSelectGrowGUID = iGUID;
        S_GrowData growData = GetGrowData(m_lastSelectGrowGUID);

        // No cached data: returns without a message or a request.
        if (growData == null) return;
        // Checks run in order: no score today shows sentence 28015, then a nonzero
        // iLastRceivedYearDay shows 28016. For example, score 5 with year day 0 passes both and
        // sends the request.
        if (growData.iTodayScore <= 0)
        {
            SWDApplication.instance.ShowConfirmWindow(SentenceManager.GetSystemSentence(28015));
            return;
        }
        if (growData.iLastRceivedYearDay > 0)
        {
            SWDApplication.instance.ShowConfirmWindow(SentenceManager.GetSystemSentence(28016));
            return;
        }

        JsonSlot_Grow.GrowReward(m_lastSelectGrowGUID);
    }

    /// <summary>
    /// 領獎勵成功
    /// </summary>
    /// <param name="itemGUID"></param>
    /// <param name="itemCount"></param>
    public void ServerGrowRewardResult(int itemGUID, int itemCount)
    {
        S_GrowData growData = GetGrowData(m_lastSelectGrowGUID);
        S_Item_Tmp itemTmp = GameDataDB.ItemDB.GetData(itemGUID);

        // Success is reported before the null check, so the UI hears of the reward even with no
        // cached data; only the notify below is skipped.
        SWDApplication.instance.activitySystem.OnSignInAndRewardSuccess(ActivityGrowSystem.SIGN_IN_TYPE.GOT_REWARD, itemTmp);

        if (growData == null) return;

        //通知activity systom
        SWDApplication.instance.activitySystem.IsOpenNotify(ENUM_ActivityType.ENUM_ActivityType_3,
                                                        new int[] {
                                                                    growData.iDBFID,
                                                                    growData.iLastRceivedYearDay,
                                                                    growData.iTodayScore,
                                                                    growData.iTotalScore
                                                                  });
    }

    
    
    /// <summary>
    /// 通知Server取得排名
    /// </summary>
    public void ServerGetGrowRanking(int iGUID)
    {
        m_lastSelectGrowGUID = iGUID;
        S_GrowRankingList list = GetGrowRankingList(m_lastSelectGrowGUID);

        if (list == null)
        {
            // Never fetched: stamp 0 is sent.
            JsonSlot_Grow.GetGrowRanking(m_lastSelectGrowGUID, 0);           //server判斷下一個更新時間為何
        }
        else
        {
            // Stale once server time passes getRankTime. The holder is cleared first so newly
            // appended entries don't join the old ones, and the old lastRefreshTS goes with the
            // request.
            if (S_Tools.GetServerDateTime() > list.getRankTime)
            {
                ClearGrowRankingList(m_lastSelectGrowGUID);
                JsonSlot_Grow.GetGrowRanking(m_lastSelectGrowGUID, list.lastRefreshTS);           //server判斷下一個更新時間為何
            }
            else
            {
                // Still fresh: answers from the cache at once, with no server call.
                ServerGetGrowRankingResult();
            }      
        }
    }

    /// <summary>
    /// 活動排名已取得
    /// </summary>
    public void ServerGetGrowRankingResult()
    {
        S_GrowRankingList list = GetGrowRankingList(m_lastSelectGrowGUID);
        // No holder for the GUID shows system sentence 1704.
        if (list == null)
        {
            SWDApplication.instance.ShowConfirmWindow(SentenceManager.GetSystemSentence(1704));
            return;
        }

        SWDApplication.instance.activitySystem.OnGetRankDataSuccess(list);
    }

    /// <summary>
    /// 即時取得活動排名資料
    /// </summary>
    /// <param name="targetID"></param>
    public void ServerGetTargetAvatarData(int targetID)
    {
        // The target's stored refresh stamp from roleSystem is passed along with the request.
        int leaderboardAvatarLastRefreshTS = SWDApplication.instance.roleSystem.GetLeaderboardAvatarLastRefreshTS(targetID);
        JsonSlot_Leaderboard.GetLeaderboardAvatar(targetID, ENUM_TargetAvatarType.ENUM_ENUM_TargetAvatarType_GrowRanking, leaderboardAvatarLastRefreshTS);
    }

    /// <summary>
    /// 取得targetID的grow活動資料
    /// </summary>
    /// <param name="targetID"></param>
    public void ServerGetTargetAvatarDataResult(int targetID)
    {
        // Goes to the same OnGetRankDataSuccess as the ranking list, here with that target's
        // avatar data.
        SWDApplication.instance.activitySystem.OnGetRankDataSuccess(SWDApplication.instance.roleSystem.GetLeaderboardAvatar(targetID));
    }

    #endregion
}
