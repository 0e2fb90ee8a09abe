/*
 * Runs an activity entry whose open state and notification badge both follow
 * rewardSystem.DisplayButtonByProvideAP(). Opening it hands CloseUIFinish to FreeAp_Button as the
 * close callback, so closing the UI reports to activitySystem.onMessageFinished and releases
 * memory. GetAnnoData builds a single announcement from the ProvideAP rows and the first bulletin
 * row of this activity type. GetAnnoData also sets m_GUID, which IsOpenNotify later passes to the
 * entrance button, so the badge carries 0 until announcements have been built once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ActivityFreeAPSystem : ActivityBase
{
    /// <summary>
    /// GUID of the last ProvideAP row read by GetAnnoData; it stays 0 until GetAnnoData runs and is
    /// passed with every EnableBoxNotify call.
    /// </summary>
    int m_GUID;

    public ActivityFreeAPSystem() : base()
    {
        // FindBulletinTmp filters bulletins by this type, and every notification call sends it to
        // the entrance button.
        activityType = ENUM_ActivityType.ENUM_ActivityType_5;
    }

    public override void CreateActivityScene()
    {
        // If no FreeAp_Button instance exists, nothing opens and CloseUIFinish never runs.
        if (FreeAp_Button.instance != null)
        {
            FreeAp_Button.instance.OnOpenUI(new Callback(CloseUIFinish));
        }
    }

    protected override List<I_BaseDBF> FindTmp()
    {
        DateTime dateTimeNow = S_Tools.GetServerDateTime();
        int nowDate = 0;
        // Year, month and day are zero-padded to 4, 2 and 2 digits, so the concatenation reads as
        // an eight-digit yyyyMMdd number; TryParse leaves 0 if parsing fails.
        int.TryParse(dateTimeNow.Year.ToString("0000") + dateTimeNow.Month.ToString("00") + dateTimeNow.Day.ToString("00"),
            out nowDate);
        int size = GameDataDB.ProvideAPDB.GetDataSize();

        // Restarts the ordered read so that the size calls to GetDataByOrder below walk the table
        // from its first row.
        GameDataDB.ProvideAPDB.ResetByOrder();

        List<I_BaseDBF> list = new List<I_BaseDBF>();

        // Pulls exactly size rows and drops null ones, so the list can be shorter than size; no
        // other filter is applied.
        for (int i = 0; i < size; ++i)
        {
            S_ProvideAP_Tmp tmp = GameDataDB.ProvideAPDB.GetDataByOrder();
            if (tmp == null)
            {
                continue;
            }

            list.Add(tmp);
        }

        return list;
    }

    /// <summary>
    /// Uses the same ordered walk over ActBulletinDB as FindTmp, but keeps only bulletins whose
    /// ActBulletin_Type equals the integer value of activityType.
    /// </summary>
    List<S_ActBulletin_Tmp> FindBulletinTmp()
    {
        DateTime dateTimeNow = S_Tools.GetServerDateTime();
        int nowDate = 0;
        int.TryParse(dateTimeNow.Year.ToString("0000") + dateTimeNow.Month.ToString("00") + dateTimeNow.Day.ToString("00"),
            out nowDate);
        int size = GameDataDB.ActBulletinDB.GetDataSize();

        GameDataDB.ActBulletinDB.ResetByOrder();

        List<S_ActBulletin_Tmp> list = new List<S_ActBulletin_Tmp>();

        for (int i = 0; i < size; ++i)
        {
            S_ActBulletin_Tmp tmp = GameDataDB.ActBulletinDB.GetDataByOrder();
            if (tmp == null)
            {
                continue;
            }

            if (!tmp.ActBulletin_Type.Equals((int)activityType))
            {
                continue;
            }

            list.Add(tmp);
        }

        return list;
    }

    /// <summary>
    /// 活動資料取得後呼叫
    /// </summary>
    /// <param name="GUID">活動Tmp GUID</param>
    /// <param name="iCallback">原本需要的UI啟動Callback</param>
    public override void PostGetInformation(int GUID, Callback iCallback)
    {
        // The caller's UI callback runs first, then the badge is refreshed from the current
        // ProvideAP state.
        if (iCallback != null)
        {
            iCallback();
        }

        IsOpenNotify(null);
    }

    public override List<ActivityAnno> GetAnnoData()
    {
        List<S_ProvideAP_Tmp> tmp = FindActivityTmp<S_ProvideAP_Tmp>();
        List<S_ActBulletin_Tmp> bullTmp = FindBulletinTmp();

        // Returns null when the ProvideAP list is null or when no bulletin of this activity type
        // exists.
        if (tmp == null)
        {
            return null;
        }

        if (bullTmp == null || bullTmp.Count == 0)
        {
            return null;
        }

        List<ActivityAnno> annoData = new List<ActivityAnno>();
        // A single ActivityAnno is overwritten on every pass, so after the loop it holds the last
        // row's GUID and hours, while timeList collects the begin and end hours of every row.
        ActivityAnno anno = new ActivityAnno();
        List<int> timeList = new List<int>();
        for (int i = 0; i < tmp.Count; ++i)
        {
            anno.activityType = activityType;
            anno.guid = tmp[i].GUID;
            // Atlas, picture and URL always come from the first matching bulletin, whatever the
            // number of ProvideAP rows.
            anno.uiAt = ResourceManager.Instance.GetUI(bullTmp[0].ActBulletin_Atlas);
            anno.sprName = bullTmp[0].ActBulletin_Pic;
            anno.acURL = bullTmp[0].ActURL;
            anno.note = string.Empty;
            anno.beginData = tmp[i].BeginHour;
            anno.endData = tmp[i].EndHour;

            timeList.Add(anno.beginData);
            timeList.Add(anno.endData);
            m_GUID = tmp[i].GUID;
        }

        // note_2 is set only when exactly two rows were read. For example, rows with hours 12–14
        // and 18–20 give timeList [12, 14, 18, 20], which fill format slots 0–3 in that order.
        if (timeList.Count == 4)
        {
            anno.note_2 = string.Format(SentenceManager.GetSystemSentence(21160), timeList[0], timeList[1], timeList[2], timeList[3]);
        }
        // If tmp is empty, the loop never runs and the list still holds one ActivityAnno with
        // default field values.
        annoData.Add(anno);

        return annoData;
    }

    public override void IsOpenNotify(int[] parameters)
    {
        // This uses the same check as IsActivityOpen, so the badge and the open state agree.
        if (SWDApplication.instance.rewardSystem.DisplayButtonByProvideAP())
        {
            SWDApplication.instance.activitySystem.entranceButton.EnableBoxNotify(true, activityType, m_GUID);
        }
        else
        {
            SWDApplication.instance.activitySystem.entranceButton.EnableBoxNotify(false, activityType, m_GUID);
        }
    }

    public override void BeforeOpenUI(int iGUID)
    {
        SWDApplication.instance.activitySystem.entranceButton.OnGetInformation();
    }

    private void CloseUIFinish()
    {
        // Runs when the FreeAp UI closes. onMessageFinished is invoked with null only when both
        // activitySystem and the delegate exist; memory is released in every case.
        if (SWDApplication.instance.activitySystem != null &&
                        SWDApplication.instance.activitySystem.onMessageFinished != null)
            SWDApplication.instance.activitySystem.onMessageFinished(null);
        SWDApplication.ReleaseUnusedMemory();
    }

    public override bool IsActivityOpen(int iGUID)
    {
        return SWDApplication.instance.rewardSystem.DisplayButtonByProvideAP();
    }

    public override void RoomBtnEntrance(int iGUID, Callback iCallback)
    {
        CreateActivityScene();
    }

}
