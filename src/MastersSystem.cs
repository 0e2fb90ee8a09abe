/*
 * Holds client state and routing for the masters contest. It finds the weekly schedule whose date
 * range covers today's server date, resolves and caches that schedule's masters record, and keeps
 * ranking results and rank timing. It dresses the shared avatar either as the player or from
 * another role's history record, and it times a three-minute gate for map ads. Page changes and
 * the Receive, Post and On methods are passed to uiManager when one is attached and do nothing
 * otherwise, so callers need not check for an open UI.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MastersSystem {
    /// <summary>
    /// Pages that NextPage can open; Null is the zero value.
    /// </summary>
    public enum EPage
    {
        Null = 0,

        Home,
        Review,
        Rank,
        Bribery,
        Record,
        FittingRoom,
        Reception
    }

    public MastersSystem()
    {
        iMinWeeklyScheduleDBFID = -1;
    }

    public static bool GetADRoleData = true;
    /// <summary>
    /// Length of the map ad gate that SetMapADTime opens.
    /// </summary>
    private const int MAP_AD_INTERVAL_MINUTE = 3;

    public Masters_BGManager activeBGManager { get; set; }

    public Masters_NewsManager newsManager { get; set; }

    public MastersUIManager uiManager { get; set; }

    public GameObject MapQuestButton;

    public bool isTimeOut { get; set; }

    private S_Masters_Tmp mMastersTmp;
    /// <summary>
    /// Resolved on the first successful read: current weekly schedule first, then its MastersGUID
    /// in MastersDB. A null at either step returns null without caching, so the lookup is retried
    /// on the next read. Once cached, the value is returned as is, even if the schedule period has
    /// since ended.
    /// </summary>
    public S_Masters_Tmp MastersTmp {
        get {
            if (mMastersTmp == null)
            {
                S_WeeklySchedule_Tmp wT = GetWeeklyScheduleTmp();
                if (wT == null)
                    return null;

                S_Masters_Tmp mT = GameDataDB.MastersDB.GetData(wT.MastersGUID);
                if (mT == null)
                    return null;

                mMastersTmp = mT;
            }
            return mMastersTmp;
        }
    }

    /// <summary>最小的大師賽週期流水號</summary>
    public int iMinWeeklyScheduleDBFID { get; set; }

    #region Rank Data
    /// <summary>
    /// Created by the first AddRankData and null until then; ClearRankData empties it but keeps the
    /// same list.
    /// </summary>
    public List<S_MastersRanking> rankDatas { get; private set; }
    public void AddRankData(S_MastersRanking rD)
    {
        if (rD == null)
            return;

        if (rankDatas == null)
            rankDatas = new List<S_MastersRanking>();

        rankDatas.Add(rD);
    }
    public void ClearRankData()
    {
        if (rankDatas != null)
            rankDatas.Clear();
    }

    /// <summary>
    /// Ranking bookkeeping: the last refresh stamp, the player's own rank, and a first-request flag
    /// that starts true.
    /// </summary>
    public class RankTemp
    {
        public int iLastRefreshTS;
        public int iOwnerRank;
        public bool firstRequest;
        public RankTemp(int iLastRefreshTS, int iNextRefreshTime, int iOwnerRank)
        {
            firstRequest = true;
            this.iLastRefreshTS = iLastRefreshTS;
            this.iOwnerRank = iOwnerRank;
        }
    }
    public RankTemp rankTemp { get; set; }

    public DateTime getRankTime { get; set; }
    #endregion

    public S_VisitData visitData { get; set; }

    public bool isRequestAuto { get; set; }

    public bool gotAD { get; set; }

    public bool rightNowAD { get; set; }

    public S_MastersHistory autoRoleData { get; set; }

    public S_MastersHistory mapRoleData { get; set; }

    /// <summary>
    /// Background toggling likewise does nothing without an active background manager.
    /// </summary>
    public void BGSwitch(bool enable) {
        if(activeBGManager != null) {
            activeBGManager.BGSwitch(enable);
        }
    }

    /// <summary>
    /// Page navigation is delegated to uiManager; with none attached, the request is ignored.
    /// </summary>
    public void NextPage(EPage page)
    {
        if (uiManager != null)
            uiManager.NextPage(page);
    }

    public void PrevPage()
    {
        if (uiManager != null)
            uiManager.PrevPage();
    }
    /// <summary> 取得有效期內的大師賽週期資料 </summary>
    public S_WeeklySchedule_Tmp GetWeeklyScheduleTmp()
    {
        // Today's server date as the integer yyyymmdd (year*10000 + month*100 + day), so it can be
        // compared numerically against Validity_Begin and Validity_End.
        DateTime limitDate = S_Tools.GetServerDateTime();
        int limit = 0;
        int.TryParse(limitDate.Year.ToString("0000") + limitDate.Month.ToString("00") + limitDate.Day.ToString("00"), out limit);

        int count = GameDataDB.WeeklyScheduleDB.GetDataSize();

        // ResetByOrder rewinds the ordered cursor, so the count reads below visit each row once
        // from the start.
        GameDataDB.WeeklyScheduleDB.ResetByOrder();
        for (int i = 0; i < count; i++)
        {
            S_WeeklySchedule_Tmp wT = GameDataDB.WeeklyScheduleDB.GetDataByOrder();

            if (wT == null)
                continue;
            if (wT.Validity_End < limit || wT.Validity_Begin > limit)   //不在期限內，繼續找下一個符合條件的！
                continue;

            // Returns the first row in DB order whose range includes today, both ends inclusive;
            // the method returns null when no row matches.
            return wT;
        }
        return null;
    }
    /// <summary>取到有效區段內的大師賽週期流水號</summary>
    public int GetWeeklyScheduleDBFID()
    {
        // 0 stands for no current schedule.
        S_WeeklySchedule_Tmp wT = GetWeeklyScheduleTmp();
        if (wT == null)
            return 0;
        return wT.GUID;
    }


    /// <summary>取到時間上的上一個大師賽週期流水號</summary>
    public int GetPrevWeeklyScheduleDBFID(int currWeeklyScheduleGuid)
    {
        S_WeeklySchedule_Tmp wT = GetWeeklyScheduleTmp(currWeeklyScheduleGuid);
        if (wT == null)
            return 0;
        return wT.GUID;
    }


    /// <summary>
    /// Scans downward from the given GUID, skipping gaps, for at most 199 steps. For example, from
    /// 105 with 104 absent and 103 present, it returns 103. Nothing found in that window gives
    /// null, which the caller turns into 0.
    /// </summary>
    private S_WeeklySchedule_Tmp GetWeeklyScheduleTmp(int currWeeklyScheduleGuid)
    {
        for (int i = 1; i < 200; i++)
        {
            int prevWeeklyScheduleGuid = currWeeklyScheduleGuid - i;
            S_WeeklySchedule_Tmp wT = GameDataDB.WeeklyScheduleDB.GetData(prevWeeklyScheduleGuid);
            if (wT != null)
                return wT;
        }
        return null;
    }

    // 重設角色為玩家自身的穿著
    // wearPartical:參與者身著顯示截圖圖層
    public void ResetRoleWear(bool wearPartical = false) {
        // Rebuilds the avatar from the player's own stored look. All wear is removed and defaults
        // are restored first; then clothes, salon parts and hair color are applied, and the
        // default position is restored last.
        SWDApplication.instance.avatarSystem.PartSelector.RemoveAllWear();
        SWDApplication.instance.avatarSystem.ResetDefaultWearData(ENUM_ClothesImage.ENUM_CLothesImage_None);
        List<int> wearData = new List<int>();

        // Outfit image uses the outfit list and Wear uses the normal wear list; any other image
        // value leaves the list empty, so only salon parts and hair color are applied.
        if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.emClothesImage == ENUM_ClothesImage.ENUM_ClothesImage_Outfit) {
            wearData = SWDApplication.instance.roleSystem.m_PlayerRoleData.sOutfitData;
        }
        else if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.emClothesImage == ENUM_ClothesImage.ENUM_ClothesImage_Wear) {
            wearData = SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData;
        }

        for (int i = 0; i < wearData.Count; i++) {
    		SWDApplication.instance.avatarSystem.SetAvatarPartTexture(wearData[i], wearPartical);
        }

        List<int> salonData = SWDApplication.instance.roleSystem.m_PlayerRoleData.sSalonData;

        for (int i = 0; i < salonData.Count; i++) {
    		SWDApplication.instance.avatarSystem.SetAvatarPartTexture(salonData[i], wearPartical);
        }

        SWDApplication.instance.avatarSystem.PartSelector.SetHairColor(SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iHairColor);
        SWDApplication.instance.avatarSystem.ResetDefaultPosition();
    }

    /// <summary>
    /// Dresses the avatar from another role's record. A null wear or salon array is logged and
    /// skipped while the rest is still applied. Unlike ResetRoleWear, it does not reset default
    /// wear or position.
    /// </summary>
    public void SetAvatarClothes(S_MastersHistory userData, bool wearPartical = false)
    {
        if (userData == null)
        {
            SWDApplication.UniWarningDebug("Warning:角色資料空值！");
            return;
        }

        SWDApplication.instance.avatarSystem.PartSelector.RemoveAllWear();
        if (userData.sWearID != null)
        {
            // The temp parts for positions 8, 9 and 14 are zeroed first and then set only from
            // items at those positions. A position missing from this record therefore ends at 0
            // instead of keeping the previous role's part.
            SWDApplication.instance.avatarSystem.SetTmpPart(ENUM_WearPosition.ENUM_WearPosition_8, 0);
            SWDApplication.instance.avatarSystem.SetTmpPart(ENUM_WearPosition.ENUM_WearPosition_9, 0);
            SWDApplication.instance.avatarSystem.SetTmpPart(ENUM_WearPosition.ENUM_WearPosition_14, 0);

            for (int i = 0; i < userData.sWearID.Length; i++ )
            {
                // IDs with no clothes record are skipped here but are still passed to
                // SetAvatarPartTexture in the next loop.
                S_Clothes_Tmp testTmp = GameDataDB.ClothesDB.GetData(userData.sWearID[i]);

                if (testTmp == null)
                {
                    continue;
                }
                else if (testTmp.WearPosition == ENUM_WearPosition.ENUM_WearPosition_8)
                {
                    SWDApplication.instance.avatarSystem.SetTmpPart(testTmp.WearPosition, testTmp.GUID);
                }
                else if (testTmp.WearPosition == ENUM_WearPosition.ENUM_WearPosition_9)
                {
                    SWDApplication.instance.avatarSystem.SetTmpPart(testTmp.WearPosition, testTmp.GUID);
                }
                else if (testTmp.WearPosition == ENUM_WearPosition.ENUM_WearPosition_14)
                {
                    SWDApplication.instance.avatarSystem.SetTmpPart(testTmp.WearPosition, testTmp.GUID);
                }
            }

            for (int i = 0; i < userData.sWearID.Length; i++)
            {
                SWDApplication.instance.avatarSystem.SetAvatarPartTexture(userData.sWearID[i], wearPartical);
            }
        }
        else
        {
            SWDApplication.UniErrorDebug("ERROR:角色衣著空值！");
        }

        if (userData.sSalonID != null)
        {
            for (int i = 0; i < userData.sSalonID.Length; i++)
            {
                SWDApplication.instance.avatarSystem.SetAvatarPartTexture(userData.sSalonID[i], wearPartical);
            }
        }
        else
        {
            SWDApplication.UniErrorDebug("ERROR:角色沙龍空值！");
        }

        SWDApplication.instance.avatarSystem.PartSelector.SetHairColor(userData.iHairColor);
    }

    /// <summary>
    /// True only once server time is strictly past allowMapTime. Before the first SetMapADTime,
    /// allowMapTime holds DateTime's default, so the check passes.
    /// </summary>
    public bool CheckMapADTime()
    {
        DateTime time = S_Tools.GetServerDateTime();

        if (time > allowMapTime)
            return true;
        return false;
    }

    /// <summary> 設定服飾欄開放時間 </summary>
    public void SetMapADTime()
    {
        // Moves the gate three minutes past the current server time.
        allowMapTime = S_Tools.GetServerDateTime().AddMinutes(MAP_AD_INTERVAL_MINUTE);
    }

    /// <summary>
    /// Counts as timed out when the flag is set or no UI is attached; otherwise the UI decides.
    /// </summary>
    public bool CheckTimeOut()
    {
        if (isTimeOut)
            return true;

        if (uiManager == null)
            return true;

        return uiManager.CheckTimeOut();
    }

    public void LockAvatar(bool isLock)
    {
        // The lock state reaches the news manager only when one is attached.
        if (newsManager != null)
            newsManager.isLock = isLock;
    }

    DateTime allowMapTime;

    /// <summary>
    /// This method and each forwarding method after it reach uiManager only when it is set and are
    /// dropped otherwise.
    /// </summary>
    public void OnMastersStateChange()
    {
        if (uiManager != null)
            uiManager.OnMastersStateChange();
    }

    public void ReviewOperaSwitch(bool sw)
    {
        if (uiManager != null)
            uiManager.ReviewOperaSwitch(sw);
    }

    public void ReceiveVoteDecide(bool isGift)
    {
        if (uiManager != null)
            uiManager.ReceiveVoteDecide(isGift);
    }

    public void ReceiveGetEntrants(S_MastersBallot ballot)
    {
        if (uiManager != null)
            uiManager.ReceiveGetEntrants(ballot);
    }

    public void ReceiveGiftDecide(int choosed, int[] sRewardGUIDs)
    {
        if (uiManager != null)
            uiManager.ReceiveGiftDecide(choosed, sRewardGUIDs);
    }

    public void ReceiveCheckRank(int iRank, int iVote)
    {
        if (uiManager != null)
            uiManager.ReceiveCheckRank(iRank, iVote);
    }

    public void ReceiveGetUserRoleData(S_MastersHistory userData)
    {
        if (uiManager != null)
            uiManager.ReceiveGetUserRoleData(userData);
    }

    public void ReceiveGetUserRoomData(S_VisitData visitData)
    {
        if(uiManager != null)
            uiManager.ReceiveGetUserRoomData(visitData);
    }

    public void ReceiveGetAllRankData()
    {
        if (uiManager != null)
            uiManager.ReceiveGetAllRankData();
    }

    public void ReceiveBuyVote()
    {
        if (uiManager != null)
            uiManager.ReceiveBuyVote();
    }

    public void PostGetEntriesMolding()
    {
        if (uiManager != null)
            uiManager.PostGetEntriesMolding();
    }

    public void ReceiveGetRoleData(S_MastersHistory ownRecord)
    {
        if (uiManager != null)
            uiManager.ReceiveGetRoleData(ownRecord);
    }
    public void ReceiveGetWinnerRoomData(S_VisitData visitData)
    {
        if (uiManager != null)
            uiManager.ReceiveGetWinnerRoomData(visitData);
    }
    public void ReceiveOpenWardrobe(ENUM_ClothesGroup group)
    {
        if (uiManager != null)
            uiManager.ReceiveOpenWardrobe(group);
    }

    public void ReceiveWear()
    {
        if (uiManager != null)
            uiManager.ReceiveWear();
    }

    public void ReceiveJoinMasters()
    {
        if (uiManager != null)
            uiManager.ReceiveJoinMasters();
    }

    public void OnWearFailure()
    {
        if (uiManager != null)
            uiManager.OnWearFailure();
    }

    public void OnFittingBuySuccess()
    {
        // Forwarded under the UI's OnBuySuccess name.
        if (uiManager != null)
            uiManager.OnBuySuccess();
    }
}
