/*
 * Connects the limited bonus system to the activity framework as ENUM_ActivityType_18. FindTmp
 * refreshes the bonus templates and, while the entry button is enabled, returns the bulletin rows
 * of this type. GetAnnoData turns those rows into an announcement and records a GUID, which
 * IsOpenNotify passes with the entrance badge state. Room entry opens the bonus system and then
 * runs the stored callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

public class ActivityBonusSys : ActivityBase
{
    /// <summary>
    /// GetAnnoData sets this to the last bulletin's GUID, and every badge update passes it; it
    /// stays 0 until then.
    /// </summary>
    int m_GUID = 0;

    public ActivityBonusSys()
    {
        activityType = ENUM_ActivityType.ENUM_ActivityType_18;
    }

    private event Callback m_RoomEntrCallback;

    public override void CreateActivityScene()
    {
        // When the bonus system is missing, a warning is logged and the entrance button's disabled
        // objects are faded in instead.
        if (SWDApplication.instance != null && SWDApplication.instance.bonusLimitedSystem != null)
        {
            SWDApplication.instance.bonusLimitedSystem.OpenSystem(null);
            // The stored callback runs after OpenSystem is called. It is not cleared, so later
            // entries reuse it.
            if (m_RoomEntrCallback != null)
            {
                m_RoomEntrCallback();
            }
        }
        else
        {
            SWDApplication.UniWarningDebug("沒有bonusLimitedSystem實例");
            if (SWDApplication.instance.activitySystem != null)
            {
                UIFade.FadeOutFadeIn(null, SWDApplication.instance.activitySystem.entranceButton.DisableGOs, null);
            }
        }
    }
    public override void RoomBtnEntrance(int iGUID, Callback iCallback)
    {
        // A null callback keeps the previously stored one.
        if (iCallback != null)
        {
            m_RoomEntrCallback = iCallback;
        }
        CreateActivityScene();
    }

    protected override List<I_BaseDBF> FindTmp()
    {
        // SetTmpList runs first so that IsEnableEntryButton sees current templates; a disabled
        // entry button yields null instead of a list.
        SWDApplication.instance.bonusLimitedSystem.SetTmpList();
        if (!SWDApplication.instance.bonusLimitedSystem.IsEnableEntryButton())
        {
            return null;
        }

        int iSize = GameDataDB.ActBulletinDB.GetDataSize();
        // ResetByOrder restarts the table cursor, so the loop reads each of the iSize rows in
        // order.
        GameDataDB.ActBulletinDB.ResetByOrder();
        List<I_BaseDBF> Temp = new List<I_BaseDBF>();
        for (int i = 0; i < iSize; i++)
        {
            S_ActBulletin_Tmp data = GameDataDB.ActBulletinDB.GetDataByOrder();
            if (data == null)
            {
                continue;
            }
            if (!data.ActBulletin_Type.Equals((int)activityType))
            {
                continue;
            }
            Temp.Add(data);
        }

        return Temp;
    }

    public override void PostGetInformation(int GUID, Callback iCallback)
    {
        if (iCallback != null)
        {
            iCallback();
        }
        // The badge is refreshed after the callback on every information fetch.
        IsOpenNotify(null);
    }

    public override List<ActivityAnno> GetAnnoData()
    {
        List<S_ActBulletin_Tmp> iList = FindActivityTmp<S_ActBulletin_Tmp>();
        if (iList == null || iList.Count == 0)
        {
            return null;
        }
        List<ActivityAnno> anno = new List<ActivityAnno>();
        // A single ActivityAnno is filled inside the loop and added after it, so the list holds
        // one entry carrying the last row's values.
        ActivityAnno Anno = new ActivityAnno();
        for (int i = 0; i < iList.Count; i++)
        {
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
        }
        anno.Add(Anno);
        return anno;
    }

    public override void IsOpenNotify(int[] parameters)
    {
        // The badge is shown only while the bonus system reports zero opens and its open time
        // holds.
        if (SWDApplication.instance.bonusLimitedSystem.OpenTimes == 0 && SWDApplication.instance.bonusLimitedSystem.IsOpenTime())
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
        SWDApplication instance = SWDApplication.instance;
        if (instance.activitySystem.entranceButton != null)
        {
            instance.activitySystem.entranceButton.OnGetInformation();
        }
    }

    public override bool IsActivityOpen(int iGUID)
    {
        return SWDApplication.instance.bonusLimitedSystem.IsEnableEntryButton();
    }
}
/// <summary>
/// 加成系統
/// </summary>
