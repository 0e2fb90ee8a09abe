/*
 * Serves plain announcement bulletins as ENUM_ActivityType_17. FindTmp picks bulletin rows of that
 * type whose optional start and end dates include today, and GetAnnoData turns each row into its
 * own announcement. The activity never reports itself open, always clears its badge and creates no
 * scene.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LitJson;
public class ActivityBullentinInfo : ActivityBase
{
    int m_GUID = 0;

    public ActivityBullentinInfo()
    {
        activityType = ENUM_ActivityType.ENUM_ActivityType_17;
    }

    public override void CreateActivityScene()
    {

    }

    protected override List<I_BaseDBF> FindTmp()
    {
        // A zero from this function switch returns null, so no bulletins are offered.
        if (GameDataDB.GetFunctionSwitchValue(ENUM_FunctionSwitchType.ENUM_FunctionSwitchType_41) == 0)
        {
            return null;
        }
        //抓取時間去比對 用整數年月日比較
        DateTime TodayTimeData = S_Tools.GetServerDateTime();
        int TodayTime = 0;
        // Zero padding keeps today at eight digits, so month 3, day 7 ends in 0307 and compares
        // correctly against the table's integer dates.
        int.TryParse(TodayTimeData.Year.ToString("0000") + TodayTimeData.Month.ToString("00") + TodayTimeData.Day.ToString("00"), out TodayTime);

        int iSize = GameDataDB.ActBulletinDB.GetDataSize();
        GameDataDB.ActBulletinDB.ResetByOrder();
        List<I_BaseDBF> Temp = new List<I_BaseDBF>();
        long EndTiem = 0;
        long StartTime = 0;
        bool result = false;
        for (int i = 0; i < iSize; i++)
        {
            EndTiem = 0;
            StartTime = 0;
            result = true;
            S_ActBulletin_Tmp data = GameDataDB.ActBulletinDB.GetDataByOrder();
            if (data == null)
            {
                continue;
            }
            if (!data.ActBulletin_Type.Equals((int)activityType))
            {
                continue;
            }
            // A date of zero or less means no bound on that side. A row ending today or starting
            // today still passes, because both comparisons are strict.
            if (data.EndTime > 0)
            {
                EndTiem = long.Parse(data.EndTime.ToString());
                if (EndTiem < TodayTime)
                {
                    result = false;
                }
            }
            if (data.StartTime > 0)
            {
                StartTime = long.Parse(data.StartTime.ToString());
                if (StartTime > TodayTime)
                {
                    result = false;
                }
            }
            if (result)
            {
                Temp.Add(data);
            }
        }

        return Temp;
    }

    public override void PostGetInformation(int GUID, Callback iCallback)
    {
        if (iCallback != null)
        {
            iCallback();
        }
    }

    public override List<ActivityAnno> GetAnnoData()
    {
        List<S_ActBulletin_Tmp> iList = FindActivityTmp<S_ActBulletin_Tmp>();
        if (iList == null || iList.Count == 0)
        {
            return null;
        }
        List<ActivityAnno> anno = new List<ActivityAnno>();
        for (int i = 0; i < iList.Count; i++)
        {
            // A new ActivityAnno is made per row, so each bulletin becomes a separate entry;
            // m_GUID ends up as the last row's GUID.
            ActivityAnno Anno = new ActivityAnno();
            Anno.activityType = activityType;
            Anno.guid = iList[i].GUID;
            Anno.uiAt = ResourceManager.Instance.GetUI(iList[i].ActBulletin_Atlas);
            Anno.sprName = iList[i].ActBulletin_Pic;
            Anno.note = iList[i].ActBulletin_Note;
            Anno.note_2 = string.Empty;
            Anno.beginData = 0;
            Anno.endData = 0;
            Anno.acURL = iList[i].ActURL;
            m_GUID = iList[i].GUID;
            anno.Add(Anno);
        }
        return anno;
    }

    public override void BeforeOpenUI(int iGUID)
    {
        SWDApplication.instance.activitySystem.entranceButton.OnGetInformation();
    }

    public override void IsOpenNotify(int[] parameters)
    {
        // The badge is always cleared for parameters[0], so the array must hold at least one
        // element.
        SWDApplication.instance.activitySystem.entranceButton.EnableBoxNotify(false, activityType, parameters[0]);
    }

    public override bool IsActivityOpen(int iGUID)
    {
        return false;
    }

    public override void RoomBtnEntrance(int iGUID, Callback iCallback)
    {
        CreateActivityScene();
    }
}
