/*
 * Picks and shows the photo close-up moments the player has unlocked, and opens and closes the
 * close-up and magazine screens. CheckTriggerCloseUp is the entry point: CalCloseUp walks every
 * close-up entry in GameDataDB in order and drops those already sent as a short message or already
 * recorded. It keeps only entries that have a condition of the kind that just changed, and only if
 * CheckCondition passes all three conditions. The lowest passing GUID is handed to
 * JsonSlot_CloseUp.TriggerCloseUp. The Add/Remove pairs create and destroy the UI prefabs and
 * toggle the marquee, avatar and main buttons around them.
 */
using UnityEngine;
using System.Collections.Generic;

public class CloseUpSystem
{
    public int CloseUpGUID;
    public int CloseUpSMID;
    public bool CloseUpEvent;
    public bool AcceptPhotoSuccess;
    public GameObject m_CloseupUI;
    public CloseUpManager m_Closeup;
    public bool isCloseUp;
    /// <summary>
    /// Scratch list rebuilt on every CalCloseUp call; it is cleared first, so entries from an
    /// earlier trigger never carry over.
    /// </summary>
    List<S_CloseUp_Tmp> candidate = new List<S_CloseUp_Tmp>();
    RoleSystem roleSystem;
    /// <summary>
    /// Shared loop variable for both passes in CalCloseUp; it holds whatever entry was read last
    /// and means nothing between calls.
    /// </summary>
    S_CloseUp_Tmp CloseUpTmp;
    GameObject m_magazine;

    /// <summary>
    /// Tests one condition slot of a close-up entry against the player's data, where value is the
    /// threshold, award key or flag id depending on the condition; a None slot always passes and
    /// PVP or any unknown condition always fails.
    /// </summary>
    public bool CheckCondition(ENUM_CloseUpCameraCondition Condition, int value)
    {
        switch (Condition)
        {
            case ENUM_CloseUpCameraCondition.ENUM_CloseUpCameraCondition_None:
                return true;
            case ENUM_CloseUpCameraCondition.ENUM_CloseUpCameraCondition_Acting:
            case ENUM_CloseUpCameraCondition.ENUM_CloseUpCameraCondition_Song:
            case ENUM_CloseUpCameraCondition.ENUM_CloseUpCameraCondition_Manners:
            case ENUM_CloseUpCameraCondition.ENUM_CloseUpCameraCondition_Eloquence:
            case ENUM_CloseUpCameraCondition.ENUM_CloseUpCameraCondition_Dynamic:
                // The cast assumes each ability condition sits one above its ability type;
                // CalCloseUp treats condition values 1 to 5 as this group.
                ENUM_AbilityType condition_ability = (ENUM_AbilityType)((int)Condition - 1);
                if (SWDApplication.instance.roleSystem.GetTotalAbility(condition_ability) < value)
                    return false;
                return true;
            case ENUM_CloseUpCameraCondition.ENUM_CloseUpCameraCondition_NoticeTargetType_0:
            case ENUM_CloseUpCameraCondition.ENUM_CloseUpCameraCondition_NoticeTargetType_1:
            case ENUM_CloseUpCameraCondition.ENUM_CloseUpCameraCondition_NoticeTargetType_2:
            case ENUM_CloseUpCameraCondition.ENUM_CloseUpCameraCondition_NoticeTargetType_3:
            case ENUM_CloseUpCameraCondition.ENUM_CloseUpCameraCondition_NoticeTargetType_4:
            case ENUM_CloseUpCameraCondition.ENUM_CloseUpCameraCondition_NoticeTargetType_5:
            case ENUM_CloseUpCameraCondition.ENUM_CloseUpCameraCondition_NoticeTargetType_6:
            case ENUM_CloseUpCameraCondition.ENUM_CloseUpCameraCondition_NoticeTargetType_7:
            case ENUM_CloseUpCameraCondition.ENUM_CloseUpCameraCondition_NoticeTargetType_8:
            case ENUM_CloseUpCameraCondition.ENUM_CloseUpCameraCondition_NoticeTargetType_9:
            case ENUM_CloseUpCameraCondition.ENUM_CloseUpCameraCondition_NoticeTargetType_10:
            case ENUM_CloseUpCameraCondition.ENUM_CloseUpCameraCondition_NoticeTargetType_11:
            case ENUM_CloseUpCameraCondition.ENUM_CloseUpCameraCondition_NoticeTargetType_12:
            case ENUM_CloseUpCameraCondition.ENUM_CloseUpCameraCondition_NoticeTargetType_13:
                // Notice-target conditions are offset by 6, so condition value 6 maps to notice
                // type 0 and 19 to type 13, matching the 6 to 19 range CalCloseUp tests.
                ENUM_NoticeTargetType condition_noticeTargetType = (ENUM_NoticeTargetType)((int)Condition - 6);
                if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.sNoticeTarget.Get(condition_noticeTargetType) < value)
                    return false;
                return true;
            // Here value is an award key, not a threshold: the award must exist in the player's
            // awards data and have a count above zero.
            case ENUM_CloseUpCameraCondition.ENUM_CloseUpCameraCondition_ArtsAwardsType:
                if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sAwardsData.ContainsKey(value) == false)
                    return false;
                if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sAwardsData[value].iCount <= 0)
                    return false;
                return true;
            case ENUM_CloseUpCameraCondition.ENUM_CloseUpCameraCondition_ArtsAwardsTotal:
                    if( SWDApplication.instance.roleSystem.TotalAwardsData() < value)
                        return false;
                return true;
            case ENUM_CloseUpCameraCondition.ENUM_CloseUpCameraCondition_PVP:
                return false;
            case ENUM_CloseUpCameraCondition.ENUM_CloseUpCameraCondition_Money:
                if( SWDApplication.instance.roleSystem.GetRole_Money() < value )
                    return false;
                return true;
            case ENUM_CloseUpCameraCondition.ENUM_CloseUpCameraCondition_EventFlag:
                if( SWDApplication.instance.roleSystem.GetRole_EventFlag(value) == false)
                    return false;
                return true;
            default:
                return false;
        }
    }
    /// <summary>
    /// Returns true when the player already has a close-up short message whose iDBFID equals this
    /// GUID. It reads the roleSystem field, which is only assigned in CalCloseUp, so it must run
    /// after CalCloseUp has set it.
    /// </summary>
    public bool CheckCloseUpShortMessage(int closeUpGUID)
    {
        foreach(KeyValuePair<int,S_ShortMessage> pair in roleSystem.m_PlayerRoleData.sShortMessage)
        {
            if (pair.Value.emType != ENUM_ShortMessageType.ENUM_ShortMessageType_CloseUp)
                continue;
            if (pair.Value.iDBFID != closeUpGUID)
                continue;
            return true;
        }
        return false;
    }
    /// <summary>
    /// Returns the smallest GUID among entries that are new to the player, relevant to this trigger
    /// type and pass all three conditions, or 0 when none qualify.
    /// </summary>
    public int CalCloseUp(ENUM_CheckTriggerCloseUpType triggerCloseUpType)
    {
        // This local shadows the public CloseUpGUID field, so the field is not updated here.
        int CloseUpGUID = int.MaxValue;
        roleSystem = SWDApplication.instance.roleSystem;
        candidate.Clear();
        bool specialCheck;
        bool finalCheck;
        int DBSize = GameDataDB.CloseUpDB.GetDataSize();
        GameDataDB.CloseUpDB.ResetByOrder();
        for (int i = 0; i < DBSize; ++i)
        {
            CloseUpTmp = GameDataDB.CloseUpDB.GetDataByOrder();
            if (CloseUpTmp == null)
                continue;
            // Entries already delivered as a short message are skipped so the same close-up is not
            // offered twice.
            if(CheckCloseUpShortMessage(CloseUpTmp.GUID))
                continue;
            // An entry recorded in sCloseUpData with a positive iDBFID counts as already obtained
            // and is skipped.
            if(roleSystem.m_PlayerRoleData.sCloseUpData.ContainsKey(CloseUpTmp.GUID)
                && SWDApplication.instance.roleSystem.m_PlayerRoleData.sCloseUpData[CloseUpTmp.GUID].iDBFID > 0)
                continue;
            specialCheck = false;
            switch (triggerCloseUpType)
            {
                // An unrecognised trigger type skips every entry, so the method returns 0.
                default: continue;
                // An entry is only considered when at least one of its three conditions belongs to
                // the category that triggered the check; other entries wait for their own trigger.
                case ENUM_CheckTriggerCloseUpType.ENUM_CheckTriggerCloseUpType_Ability:
                    if( (int)CloseUpTmp.Condition_1 >= 1 && (int)CloseUpTmp.Condition_1 <= 5)
                        specialCheck = true;
                    if ((int)CloseUpTmp.Condition_2 >= 1 && (int)CloseUpTmp.Condition_2 <= 5)
                        specialCheck = true;
                    if ((int)CloseUpTmp.Condition_3 >= 1 && (int)CloseUpTmp.Condition_3 <= 5)
                        specialCheck = true;
                    break;
                case ENUM_CheckTriggerCloseUpType.ENUM_CheckTriggerCloseUpType_NoticeTargetType:
                    if ((int)CloseUpTmp.Condition_1 >= 6 && (int)CloseUpTmp.Condition_1 <= 19)
                        specialCheck = true;
                    if ((int)CloseUpTmp.Condition_2 >= 6 && (int)CloseUpTmp.Condition_2 <= 19)
                        specialCheck = true;
                    if ((int)CloseUpTmp.Condition_3 >= 6 && (int)CloseUpTmp.Condition_3 <= 19)
                        specialCheck = true;
                    break;
                case ENUM_CheckTriggerCloseUpType.ENUM_CheckTriggerCloseUpType_ArtsAwards:
                    if ( CloseUpTmp.Condition_1 == ENUM_CloseUpCameraCondition.ENUM_CloseUpCameraCondition_ArtsAwardsType || CloseUpTmp.Condition_1 == ENUM_CloseUpCameraCondition.ENUM_CloseUpCameraCondition_ArtsAwardsTotal)
                        specialCheck = true;
                    if (CloseUpTmp.Condition_2 == ENUM_CloseUpCameraCondition.ENUM_CloseUpCameraCondition_ArtsAwardsType || CloseUpTmp.Condition_2 == ENUM_CloseUpCameraCondition.ENUM_CloseUpCameraCondition_ArtsAwardsTotal)
                        specialCheck = true;
                    if (CloseUpTmp.Condition_3 == ENUM_CloseUpCameraCondition.ENUM_CloseUpCameraCondition_ArtsAwardsType || CloseUpTmp.Condition_3 == ENUM_CloseUpCameraCondition.ENUM_CloseUpCameraCondition_ArtsAwardsTotal)
                        specialCheck = true;
                    break;
                case ENUM_CheckTriggerCloseUpType.ENUM_CheckTriggerCloseUpType_Money:
                    if (CloseUpTmp.Condition_1 == ENUM_CloseUpCameraCondition.ENUM_CloseUpCameraCondition_Money)
                        specialCheck = true;
                    if (CloseUpTmp.Condition_2 == ENUM_CloseUpCameraCondition.ENUM_CloseUpCameraCondition_Money)
                        specialCheck = true;
                    if (CloseUpTmp.Condition_3 == ENUM_CloseUpCameraCondition.ENUM_CloseUpCameraCondition_Money)
                        specialCheck = true;
                    break;
                case ENUM_CheckTriggerCloseUpType.ENUM_CheckTriggerCloseUpType_EventFlag:
                    if (CloseUpTmp.Condition_1 == ENUM_CloseUpCameraCondition.ENUM_CloseUpCameraCondition_EventFlag)
                        specialCheck = true;
                    if (CloseUpTmp.Condition_2 == ENUM_CloseUpCameraCondition.ENUM_CloseUpCameraCondition_EventFlag)
                        specialCheck = true;
                    if (CloseUpTmp.Condition_3 == ENUM_CloseUpCameraCondition.ENUM_CloseUpCameraCondition_EventFlag)
                        specialCheck = true;
                    break;
            }

            // A PVP condition in any slot marks the entry as relevant whatever the trigger type.
            if ( CloseUpTmp.Condition_1 == ENUM_CloseUpCameraCondition.ENUM_CloseUpCameraCondition_PVP )
                specialCheck = true;
            if ( CloseUpTmp.Condition_2 == ENUM_CloseUpCameraCondition.ENUM_CloseUpCameraCondition_PVP )
                specialCheck = true;
            if ( CloseUpTmp.Condition_3 == ENUM_CloseUpCameraCondition.ENUM_CloseUpCameraCondition_PVP )
                specialCheck = true;
            if (specialCheck == false)
                continue;

            // The &= form evaluates all three conditions without short-circuiting, and all three
            // must pass.
            finalCheck = true;
            finalCheck &= CheckCondition(CloseUpTmp.Condition_1, CloseUpTmp.Value_1);
            finalCheck &= CheckCondition(CloseUpTmp.Condition_2, CloseUpTmp.Value_2);
            finalCheck &= CheckCondition(CloseUpTmp.Condition_3, CloseUpTmp.Value_3);
            if (finalCheck == false)
                continue;
            candidate.Add(CloseUpTmp);
        }
        // Second pass keeps the lowest GUID: with candidates 305, 120 and 410 the result is 120.
        DBSize = candidate.Count;
        for (int i = 0; i < DBSize; i++)
        {
            CloseUpTmp = candidate[i];
            if( CloseUpTmp.GetGUID() < CloseUpGUID )
                CloseUpGUID = CloseUpTmp.GetGUID();
        }
        // int.MaxValue is the sentinel for no candidate, turned into 0 so callers can test for a
        // positive GUID.
        if(CloseUpGUID == int.MaxValue)
            return 0;
        return CloseUpGUID;
    }

    public void CheckTriggerCloseUp(ENUM_CheckTriggerCloseUpType triggerCloseUpType)
    {
        int CloseUpGUID = CalCloseUp(triggerCloseUpType);
        // The debug line below runs even when nothing was triggered and logs 0.
        if(CloseUpGUID > 0)
            JsonSlot_CloseUp.TriggerCloseUp(CloseUpGUID);
        SWDApplication.UniWarningDebug("---------CheckTriggerCloseUp-----------CloseUpGUID-->" + CloseUpGUID);
    }

    /// <summary>
    /// Runs the same poster loop as AddMagazineUI, then creates the close-up root once. The loop
    /// runs even when the root already exists.
    /// </summary>
    public void AddCloseUpUI()
    {
        foreach( KeyValuePair<int,S_CloseUpData> pair in SWDApplication.instance.roleSystem.m_PlayerRoleData.sCloseUpData)
        {
            if( pair.Value.iPoser == 1)
            {
                SWDApplication.instance.gsScript.SetCloseUp(pair.Value.iDBFID, 1);
            }
        }

        // Existence is found by scene name; the instance is renamed below because Unity appends
        // "(Clone)" to instantiated objects, and this lookup would otherwise miss it.
        if (GameObject.Find("CloseUpRoot") != null)
            return;

        GameObject resInstance = ResourceManager.Instance.GetGameObjectPrefab("CloseUpRoot");
        if (resInstance == null)
            return;

        m_CloseupUI = GameObject.Instantiate(resInstance) as GameObject;
        m_CloseupUI.name = "CloseUpRoot";
        m_Closeup = m_CloseupUI.GetComponent<CloseUpManager>();
        // Marks close-up mode and pauses the broadcast marquee; RemoveCloseUpUI resumes it.
        SWDApplication.instance.closeUpSystem.isCloseUp = true;
        SWDApplication.instance.OfflineMessagetSystem.m_Broadcast.PauseMarquee();
        SWDApplication.UniWarningDebug("Add CloseUpRoot success");
    }

    /// <summary>
    /// Destroys the root if one was created, then resets the avatar pose and resumes the marquee
    /// even when no root existed.
    /// </summary>
    public void RemoveCloseUpUI()
    {
        if (m_CloseupUI != null)
            GameObject.DestroyObject(m_CloseupUI);
        // 恢復模型的狀態與場景中的位置
        SWDApplication.instance.avatarSystem.ResetAvatarPose();
        SWDApplication.instance.OfflineMessagetSystem.m_Broadcast.ResumeMarquee();
    }

    public void AddMagazineUI()
    {
        // 關閉可互動的POSTER
        foreach (KeyValuePair<int, S_CloseUpData> pair in SWDApplication.instance.roleSystem.m_PlayerRoleData.sCloseUpData)
        {
            if (pair.Value.iPoser == 1)
            {
                SWDApplication.instance.gsScript.SetCloseUp(pair.Value.iDBFID, 1);
            }
        }

        // Guarded by the field rather than a scene lookup; Unity's overloaded equality treats a
        // destroyed object as null, so after RemoveMagazineUI a later call builds a new magazine.
        if (m_magazine != null)
            return;

        GameObject resInstance = ResourceManager.Instance.GetGameObjectPrefab("CloseUpMagazine");
        if (resInstance == null)
            return;

        m_magazine = GameObject.Instantiate(resInstance) as GameObject;
        m_magazine.name = "CloseUpMagazine";
        // 關掉主選單和avatar
        SWDApplication.instance.userGuideSystem.m_mainButtons.CloseSystemSetUI();
        SWDApplication.instance.avatarSystem.SetAvatarActive(false);
        
        SWDApplication.UniWarningDebug("Add CloseUpMagazine success");
    }

    /// <summary>
    /// Undoes AddMagazineUI: destroys the magazine, then turns the main buttons and the avatar back
    /// on.
    /// </summary>
    public void RemoveMagazineUI()
    {
        if (m_magazine != null)
            GameObject.DestroyObject(m_magazine);
        // 打開主選單 恢復avatar
        UI_MainButtonControl.instance.Switch_1(true);
        SWDApplication.instance.avatarSystem.SetAvatarActive(true);
  }
}
