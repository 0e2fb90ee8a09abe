/*
 * Runs the VIP entry of the activity list, which has no server data of its own. Bulletin rows
 * whose type matches this activity feed a board entry, and that entry's GUID is remembered for the
 * notify badge. The badge is lit while any VIP reward from level 0 up to the player's current
 * level is still unclaimed. Opening shows the VIP info UI, whether from the activity list or from
 * the room button. Closing it either reports completion to the activity system or switches the
 * main buttons back, depending on which path opened it.
 */
using UnityEngine;
using System.Collections.Generic;

public class ActivityVipSystem : ActivityBase  {

    /// <summary>
    /// GUID of the bulletin row last read by GetAnnoData; IsOpenNotify sends it with the badge
    /// state, and it stays 0 until GetAnnoData has run.
    /// </summary>
    private int m_GUID;

    public ActivityVipSystem()
    {
        // FindTmp compares each bulletin row's type against this value, so it decides which rows
        // belong to this activity.
        activityType = ENUM_ActivityType.ENUM_ActivityType_7;
    }
       
    /// <summary>建立活動場景</summary>
    public override void  CreateActivityScene()
    {
        // CloseUIFinish runs when this UI closes, which makes the activity system continue its
        // message flow.
        SWDApplication.instance.vipSystem.AddVipInfoUI(
            new Callback(CloseUIFinish));

        // The entrance objects are faded out only when the purchase UI is not already open and the
        // entrance button exists.
        if ( !SWDApplication.instance.vipSystem.IsIAP_UI_Open() && null != SWDApplication.instance.activitySystem && null != SWDApplication.instance.activitySystem.entranceButton)
        {
            UIFade.FadeOutFadeIn(null, SWDApplication.instance.activitySystem.entranceButton.DisableGOs, null);
        }
    }
	
    protected override List<I_BaseDBF> FindTmp()
    {
        // A closed function switch yields null rather than an empty list; GetAnnoData treats both
        // as no data.
        if (GameDataDB.GetFunctionSwitchValue(ENUM_FunctionSwitchType.ENUM_FunctionSwitchType_24) == 0)
        {
            return null;
        }

        int iSize = GameDataDB.ActBulletinDB.GetDataSize();
        // The ordered read must be rewound before walking exactly GetDataSize rows; null rows are
        // skipped.
        GameDataDB.ActBulletinDB.ResetByOrder();
        List<I_BaseDBF> iTmpData = new List<I_BaseDBF>();
        for (int i = 0; i < iSize; i++)
        {
            S_ActBulletin_Tmp iTmp = GameDataDB.ActBulletinDB.GetDataByOrder();
            if (iTmp == null)
                continue;

            if (!iTmp.ActBulletin_Type.Equals((int)activityType))
                continue;

            iTmpData.Add(iTmp);
        }

        return iTmpData;
    }

    public override void PostGetInformation(int GUID, Callback iCallback)
    {
        // There is no server request here: the caller's callback fires at once, then the badge is
        // refreshed from local role data.
        if (iCallback != null)
            iCallback();

        IsOpenNotify(null);
    }
    
	/// <summary>取得檯上資訊</summary>
    public override List<ActivityAnno> GetAnnoData()
    {
        List<S_ActBulletin_Tmp> iTmpDatas = FindActivityTmp<S_ActBulletin_Tmp>();
        if(iTmpDatas == null || iTmpDatas.Count == 0)
            return null;

        List<ActivityAnno> iAnnoDatas = new List<ActivityAnno>();
        // One ActivityAnno object is reused by every pass, so only the last matching row's values
        // reach the single entry added below.
        ActivityAnno iAnno = new ActivityAnno();

        for (int i = 0; i < iTmpDatas.Count; i++)
        {
            iAnno.activityType = ENUM_ActivityType.ENUM_ActivityType_7;
            iAnno.guid = iTmpDatas[i].GUID;
            iAnno.uiAt = ResourceManager.Instance.GetUI(iTmpDatas[i].ActBulletin_Atlas);
            iAnno.sprName = iTmpDatas[i].ActBulletin_Pic;
            iAnno.note = iTmpDatas[i].ActBulletin_Note;
            iAnno.note_2 = string.Empty;
            iAnno.beginData = 0;
            iAnno.endData = 0;
            iAnno.acURL = iTmpDatas[i].ActURL;
            m_GUID = iTmpDatas[i].GUID;
        }
        iAnnoDatas.Add(iAnno);
       
        return iAnnoDatas;
    }

    /// <summary>是否通知</summary>
    public override void IsOpenNotify(int[] parameters)
    {
        // The GUID argument is not used by IsActivityOpen, so 0 is passed.
        bool isNotice = IsActivityOpen(0);
        SWDApplication.instance.activitySystem.entranceButton.EnableBoxNotify(isNotice, activityType, m_GUID);
    }

    /// <summary>活動可否被打開</summary>
    public override bool IsActivityOpen(int iGUID)
    {
        if (GameDataDB.GetFunctionSwitchValue(ENUM_FunctionSwitchType.ENUM_FunctionSwitchType_24) == 0)
        {
            return false;
        }

        bool isOpen = false;
        if (SWDApplication.instance != null && SWDApplication.instance.roleSystem != null)
        {
            int vipLevel = SWDApplication.instance.roleSystem.GetVIPLevel();
            // A negative level leaves isOpen false.
            if (vipLevel >= 0)
            {
                // At level 0 only the level-0 reward is checked. At level N, levels 0 through N
                // are checked; for example, level 3 checks 0, 1, 2 and 3.
                if (vipLevel == 0)
                {
                    if (!SWDApplication.instance.roleSystem.CheckVipRewardGot(vipLevel))
                    {
                        isOpen = true;
                    }
                }
                else
                {
                    for (int i = 0; i <= vipLevel; i++)
                    {
                        if (!SWDApplication.instance.roleSystem.CheckVipRewardGot(i))
                        {
                            isOpen = true;
                            break;
                        }
                    }
                }
            }
        }

        return isOpen;
    }

    /// <summary>取得活動資訊即打開介面</summary>
    public override void BeforeOpenUI(int iGUID)
    {
        SWDApplication.instance.activitySystem.entranceButton.OnGetInformation();
    }

    private void CloseUIFinish()
    {
        if (null != SWDApplication.instance.activitySystem && null != SWDApplication.instance.activitySystem.onMessageFinished)
        {
            SWDApplication.instance.activitySystem.onMessageFinished(null);
        }

        // Memory is released after the UI has closed and the finish callback has run.
        SWDApplication.ReleaseUnusedMemory();
    }

    public override void RoomBtnEntrance(int iGUID, Callback iCallback)
    {
        // This path closes with RoomEntranceCallback instead of CloseUIFinish, and iCallback runs
        // right away, not on close.
        SWDApplication.instance.vipSystem.AddVipInfoUI(
            new Callback(RoomEntranceCallback));


        if (iCallback != null)
        {
            iCallback();
        }
    }

    private void RoomEntranceCallback()
    {
       UI_MainButtonControl.instance.Switch_1(true);
    }
}
