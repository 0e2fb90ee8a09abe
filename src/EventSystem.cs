/*
 * Selects and fires story events for the player. CalEvent walks the event table, filters each
 * template by trigger type, dates, clothes, suits, furniture, items, level, ability, flags,
 * quests, scene and favourability, and returns the lowest GUID that passes. For the working
 * trigger, CheckTriggerEvent first tries a pending clearance or support step, then fires
 * CalEvent's choice through JsonSlot_Event and records it. News events are kept apart:
 * ReceiveNewsEvent stores one ID and AddNewsEventUI later turns it into an on-screen panel and
 * clears it.
 */
using System.Collections.Generic;
using UnityEngine;

public class EventSystem
{
    #region 變數
    /// <summary>
    /// Set by ReceiveNewsEvent and reset to 0 only after AddNewsEventUI has created the panel.
    /// </summary>
    private int newsEventID; //新聞事件編號
    /// <summary>
    /// Holds the last event fired through CheckTriggerEvent or TriggerEvent; clearance and support
    /// triggers reset it to 0.
    /// </summary>
    private int recentEventID; //最近第一個事件編號
    public bool HasNewsEvent; //判斷新聞事件
    /// <summary>
    /// CalEvent reads this through SWDApplication.instance.eventSystem, so it takes effect on the
    /// instance held there.
    /// </summary>
    public int workScene; //影響事件條件的場景
    #endregion


    #region 計算事件
    /// <summary>
    /// 計算事件
    /// </summary>
    /// <param name="triggerType"></param>
    /// <returns></returns>
    public int CalEvent(ENUM_EventTriggerType triggerType)
    {
        RoleSystem role = SWDApplication.instance.roleSystem;
        List<S_Event_Tmp> tmp_Event = new List<S_Event_Tmp>();
        S_Event_Tmp tmp_iEvent;
        // int.MaxValue marks that nothing has been found yet for the lowest-GUID search at the
        // end.
        int iEvent = int.MaxValue;

        tmp_Event.Clear();

        //取得年月日
        System.DateTime nowDateTime = S_Tools.GetServerDateTime();
        int iToday = 0;
        // The server date becomes the four-digit year followed by a two-digit month and day, so
        // month 3 and day 7 become 03 and 07. These values then compare correctly as integers
        // against StartDate and EndDate.
        int.TryParse(
            nowDateTime.Year.ToString("0000") +
            nowDateTime.Month.ToString("00") +
            nowDateTime.Day.ToString("00"),
             out iToday);


        int tmp_EventCount = GameDataDB.EventDB.GetDataSize();
        GameDataDB.EventDB.ResetByOrder();

        // Events are read in table order for exactly GetDataSize steps; a null entry is skipped
        // without ending the walk.
        for (int i = 0; i < tmp_EventCount; i++)
        {
            tmp_iEvent = GameDataDB.EventDB.GetDataByOrder();
            if (tmp_iEvent == null)
                continue;
            //任務引導5,內部測試用ID
            if (tmp_iEvent.GUID == 31)
                continue;
            //觸發條件分類
            switch (triggerType)
            {
                // Working adds no type filter. The other three types skip events shown on the home
                // screen and keep only those with a quest, with a scene, or with both an NPC and a
                // favourability value set.
                case ENUM_EventTriggerType.ENUM_EventTriggerType_Working:    //開工
                    break;

                case ENUM_EventTriggerType.ENUM_EventTriggerType_Quest: //高優先序的任務                                
                    if (tmp_iEvent.DisplayInHome()) //劇情事件在首頁不判斷
                        continue;
                    // Function switch 35 picks the progress field: MainQuestGUID when the switch
                    // is 0, otherwise QuestMilestone. The same switch chooses the progress check
                    // further down.
                    if (GameDataDB.GetFunctionSwitchValue(ENUM_FunctionSwitchType.ENUM_FunctionSwitchType_35) == 0)
                    {
                        if (tmp_iEvent.QuestGUID <= 0 && tmp_iEvent.MainQuestGUID <= 0)
                            continue;
                    }
                    else
                    {
                        if (tmp_iEvent.QuestGUID <= 0 && tmp_iEvent.QuestMilestone <= 0)
                            continue;
                    }
                    break;

                case ENUM_EventTriggerType.ENUM_EventTriggerType_EntryScene: //高優先序的場景
                    if (tmp_iEvent.DisplayInHome()) //劇情事件在首頁不判斷
                        continue;
                    if (tmp_iEvent.SceneGUID <= 0)
                        continue;
                    break;

                case ENUM_EventTriggerType.ENUM_EventTriggerType_Gift:    //高優先序的送禮事件
                    if (tmp_iEvent.DisplayInHome()) //劇情事件在首頁不判斷
                        continue;
                    if (tmp_iEvent.NpcGUID <= 0 || tmp_iEvent.Favorability <= 0)
                        continue;
                    break;
            }

            //開始日條件
            if (tmp_iEvent.StartDate > 0 && iToday < tmp_iEvent.StartDate)
                continue;

            //結束日條件
            if (tmp_iEvent.EndDate > 0 && iToday > tmp_iEvent.EndDate)
                continue;

            //顯示服飾條件
            if (tmp_iEvent.ClothesGUID > 0 && !role.m_PlayerRoleData.sClothesData.ContainsKey(tmp_iEvent.ClothesGUID))
                continue;

            //穿戴服飾條件
            if (tmp_iEvent.ClothesWearGUID > 0 && !IsWearClothes(tmp_iEvent.ClothesWearGUID))
                continue;

            //穿戴套裝條件
            if (tmp_iEvent.SuitGUID > 0)
            {
                // Every one of the suit's ten slots must be worn, but IsWearClothes treats values
                // of 0 or less as met, so only the listed pieces matter. A missing suit template
                // skips the event.
                S_Suit_Tmp tSuit = GameDataDB.SuitDB.GetData(tmp_iEvent.SuitGUID);
                string tAttrName = "ClothesGUID_";
                if (tSuit == null)
                    continue;

                if (!IsWearClothes(tSuit.ClothesGUID_0))
                    continue;
                if (!IsWearClothes(tSuit.ClothesGUID_1))
                    continue;
                if (!IsWearClothes(tSuit.ClothesGUID_2))
                    continue;
                if (!IsWearClothes(tSuit.ClothesGUID_3))
                    continue;
                if (!IsWearClothes(tSuit.ClothesGUID_4))
                    continue;
                if (!IsWearClothes(tSuit.ClothesGUID_5))
                    continue;
                if (!IsWearClothes(tSuit.ClothesGUID_6))
                    continue;
                if (!IsWearClothes(tSuit.ClothesGUID_7))
                    continue;
                if (!IsWearClothes(tSuit.ClothesGUID_8))
                    continue;
                if (!IsWearClothes(tSuit.ClothesGUID_9))
                    continue;
            }

            //配置套裝條件
            if (tmp_iEvent.FurnitureSuitGUID > 0)
            {
                // Each furniture field must name an item that IsFurnitureUse finds placed; that
                // method returns false for a GUID of 0 or less.
                S_FurnitureSuit_Tmp tFurnitureSuit = GameDataDB.FurnitureSuitDB.GetData(tmp_iEvent.FurnitureSuitGUID);
                if (tFurnitureSuit == null)
                    continue;
                if (!IsFurnitureUse(tFurnitureSuit.FloorGUID))
                    continue;
                if (!IsFurnitureUse(tFurnitureSuit.WallGUID))
                    continue;
                if (!IsFurnitureUse(tFurnitureSuit.MuralGUID))
                    continue;
                if (!IsFurnitureUse(tFurnitureSuit.CarpetGUID))
                    continue;
                if (!IsFurnitureUse(tFurnitureSuit.BesideTableGUID))
                    continue;
                if (!IsFurnitureUse(tFurnitureSuit.WardrobeGUID))
                    continue;
                if (!IsFurnitureUse(tFurnitureSuit.BedGUID))
                    continue;
                if (!IsFurnitureUse(tFurnitureSuit.DresserGUID))
                    continue;
                if (!IsFurnitureUse(tFurnitureSuit.CarpetGUID))
                    continue;
            }


            //道具條件
            if (tmp_iEvent.ItemGUID > 0 && role.GetItemCount(tmp_iEvent.ItemGUID) == 0)
                continue;

            //人物等級條件
            if (tmp_iEvent.Level > 0)
            {
                // Below the required level fails, and at exactly that level the section experience
                // percentage must reach ExpPercentage; any higher level passes. With Level 10 and
                // ExpPercentage 50, level 10 at 40 is rejected and level 11 at 0 is accepted.
                if (role.GetRole_Level() < tmp_iEvent.Level)
                    continue;
                else if (role.GetRole_Level() == tmp_iEvent.Level && role.GetSectionsExpPercentage() < tmp_iEvent.ExpPercentage)
                    continue;
            }

            //能力值條件
            if (tmp_iEvent.AbilityValue > 0 && role.GetTotalAbility(tmp_iEvent.AbilityType) < tmp_iEvent.AbilityValue)
                continue;

            //事件Flag條件
            if (tmp_iEvent.EventFlag_Check > 0 && !role.GetRole_EventFlag(tmp_iEvent.EventFlag_Check))
                continue;

            // Both flag checks apply when set, and here 0 means no condition, unlike EventFlag_Set
            // below, where -1 means none.
            if (tmp_iEvent.EventFlag_Check2 > 0 && !role.GetRole_EventFlag(tmp_iEvent.EventFlag_Check2))
                continue;


            //任務條件
            if (tmp_iEvent.QuestGUID > 0 && !role.m_PlayerRoleData.sQuestData.ContainsKey(tmp_iEvent.QuestGUID))
                continue;
            //人物主線任務條件
            if (GameDataDB.GetFunctionSwitchValue(ENUM_FunctionSwitchType.ENUM_FunctionSwitchType_35) == 0)
            {
                // The player's progress must be strictly past the event's value. With
                // MainQuestGUID 10, an iMainQuest of 10 still skips the event while 11 lets it
                // through; the milestone branch uses the same rule.
                if (tmp_iEvent.MainQuestGUID > 0 && role.m_PlayerRoleData.sRoleBaseData.iMainQuest <= tmp_iEvent.MainQuestGUID)
                    continue;
            }
            else
            {
                if (tmp_iEvent.QuestMilestone > 0 && role.m_PlayerRoleData.GetQuestMilestone() <= tmp_iEvent.QuestMilestone)
                    continue;
            }

            //場景條件
            if (tmp_iEvent.SceneGUID > 0 && role.GetRole_SceneID() != tmp_iEvent.SceneGUID && SWDApplication.instance.eventSystem.workScene != tmp_iEvent.SceneGUID)
                continue;



            // Favourability counts only when both an NPC and a threshold are set, and reaching the
            // threshold exactly is enough.
            if (tmp_iEvent.NpcGUID > 0 && tmp_iEvent.Favorability > 0)
            {
                //人物好感度條件
                int favorabilityValue = role.GetFavorabilityValue(tmp_iEvent.NpcGUID);
                if (favorabilityValue < tmp_iEvent.Favorability)
                    continue;
            }

            // An event whose EventFlag_Set flag is already on is left out, so it no longer
            // qualifies once that flag is set.
            if (tmp_iEvent.EventFlag_Set > -1 && role.GetRole_EventFlag(tmp_iEvent.EventFlag_Set))
                continue;

            //符合條件加入
            tmp_Event.Add(tmp_iEvent);
        }

        // Among the events that passed, the lowest GUID wins. An empty list leaves iEvent at
        // int.MaxValue, which is returned as 0.
        for (int i = 0; i < tmp_Event.Count; i++)
        {
            tmp_iEvent = tmp_Event[i];
            if (tmp_iEvent.GetGUID() < iEvent)
                iEvent = tmp_iEvent.GetGUID();
        }
        if (iEvent == int.MaxValue)
            return 0;

        return iEvent;
    }
    #endregion

    #region 檢查特殊事件
    /// <summary>
    /// 查主線任務條件是否符合
    /// </summary>
    /// <returns></returns>
    public bool CheckTriggerClearanceEvent()
    {
        S_Support_Tmp tSupport;
        // An existing clearance event with a non-zero iDBFID blocks a new one. Otherwise the next
        // step is the support template numbered one past iLastClearanceEvent, gated by the same
        // level and experience rule as CalEvent.
        if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.sClearanceEvent != null && SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.sClearanceEvent.iDBFID !=0)
            return false;

        tSupport = GameDataDB.SupportDB.GetData(SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iLastClearanceEvent + 1);
        if (tSupport == null)
            return false;

        if (SWDApplication.instance.roleSystem.GetRole_Level() < tSupport.Level)
            return false;
        if (SWDApplication.instance.roleSystem.GetRole_Level() == tSupport.Level && SWDApplication.instance.roleSystem.GetSectionsExpPercentage() < tSupport.ExpPercentage)
            return false;


        // Fires with ID 0 rather than the template GUID, and on success clears the recent event ID
        // instead of recording one.
        if (!JsonSlot_Event.TriggerEvent(0))
            return false;

        ResetRecentEventID();

        Debug.LogWarning("---------CheckTriggerClearanceEvent-----------SupportGUID-->" + tSupport.GUID);

        return true;
    }

    /// <summary>
    /// 查支援任務條件是否符合
    /// </summary>
    /// <returns></returns>
    public bool CheckTriggerSupportEvent()
    {
        S_Support_Tmp tSupport;
        // Same steps as CheckTriggerClearanceEvent, using sSupportEvent and iLastSupportEvent.
        if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.sSupportEvent != null && SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.sSupportEvent.iDBFID != 0)
            return false;

        tSupport = GameDataDB.SupportDB.GetData(SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iLastSupportEvent + 1);
        if (tSupport == null)
            return false;

        if (SWDApplication.instance.roleSystem.GetRole_Level() < tSupport.Level)
            return false;
        if (SWDApplication.instance.roleSystem.GetRole_Level() == tSupport.Level && SWDApplication.instance.roleSystem.GetSectionsExpPercentage() < tSupport.ExpPercentage)
            return false;


        if (!JsonSlot_Event.TriggerEvent(0))
            return false;

        ResetRecentEventID();

        Debug.LogWarning("---------CheckTriggerSupportEvent-----------SupportGUID-->" + tSupport.GUID);

        return true;
    }
    #endregion

    #region 檢查事件
    /// <summary>
    /// 檢查事件
    /// </summary>
    /// <param name="triggerType"></param>
    /// <returns></returns>
    public bool CheckTriggerEvent(ENUM_EventTriggerType triggerType)
    {
        // Only the working trigger tries clearance, then support, before the event table, and the
        // first one that fires ends the check.
        if (triggerType == ENUM_EventTriggerType.ENUM_EventTriggerType_Working)
        {
            if (SWDApplication.instance.eventSystem.CheckTriggerClearanceEvent())
            {
                //有重大事件觸發
                return true;
            }
            if (SWDApplication.instance.eventSystem.CheckTriggerSupportEvent())
            {
                //有支援事件觸發
                return true;
            }
        }
        //檢查計算後有無事件觸發
        int tEventID = CalEvent(triggerType);
        // A result of 0 means no event qualified; recentEventID changes only when TriggerEvent
        // reports success.
        if (tEventID == 0)
            return false;

        if (!JsonSlot_Event.TriggerEvent(tEventID))
            return false;

        recentEventID = tEventID;
        Debug.LogWarning("---------CheckTriggerEvent-----------EventGUID-->" + tEventID);
        return true;
    }

    /// <summary>
    /// 觸發事件
    /// </summary>
    /// <param name="eventID"></param>
    public void TriggerEvent(int eventID)
    {
        // Unlike CheckTriggerEvent, this records the ID whatever TriggerEvent returns.
        JsonSlot_Event.TriggerEvent(eventID);

        recentEventID = eventID;
    }

    /// <summary>
    /// 接取新聞事件ID
    /// </summary>
    /// <param name="eventID"></param>
    public void ReceiveNewsEvent(int eventID)
    {
        // A second call before the panel appears replaces the stored ID, so only the latest news
        // event is kept.
        newsEventID = eventID;

        HasNewsEvent = true;
    }

    /// <summary>
    /// 增加 新聞事件 UI
    /// </summary>
    /// <param name="behaviourObjects"></param>
    public void AddNewsEventUI(GameObject[] behaviourObjects)
    {
        // If the template is missing, a NewsEvent object is found or the prefab is absent, the
        // method returns early and leaves the stored ID and flag set, so a later call can try
        // again.
        S_Event_Tmp tmp_iEvent = GameDataDB.EventDB.GetData(newsEventID);
        if (tmp_iEvent == null)
            return;

        if (GameObject.Find("NewsEvent") != null)
            return;

        GameObject prefab_Resource = ResourceManager.Instance.GetGameObjectPrefab("NewsEvent");
        if (prefab_Resource == null)
            return;

        GameObject tmp_Object = UnityEngine.Object.Instantiate(prefab_Resource) as GameObject;
        if (tmp_Object != null)
        {
            // This fixed name is what the GameObject.Find check above matches.
            tmp_Object.name = "NewsEvent";

            UI_NewsEvent newsEvent = tmp_Object.GetComponent<UI_NewsEvent>();
            if (newsEvent != null)
            {
                newsEvent.RotateNewsPanel(tmp_iEvent);

                newsEvent.SetShouldHideObjects(behaviourObjects);
            }

            // The pending news state is cleared once the object exists, even when it has no
            // UI_NewsEvent component.
            newsEventID = 0;

            HasNewsEvent = false;

            SWDApplication.UniWarningDebug("Add NewsEvent success");
        }
    }

    /// <summary>
    /// 取得最近的事件
    /// </summary>
    /// <returns></returns>
    public int GetRecentEventID()
    {
        SWDApplication.UniWarningDebug("Recent Event GUID : " + recentEventID.ToString());
        return recentEventID;
    }

    /// <summary>
    /// 重置最近事件
    /// </summary>
    public void ResetRecentEventID()
    {
        recentEventID = 0;
    }

    /// <summary>
    /// 判斷目前穿著是否是指定服裝
    /// </summary>
    /// <param name="iClothesID"></param>
    /// <returns></returns>
    public bool IsWearClothes(int iClothesID)
    {
        // A GUID of 0 or less counts as worn, which lets empty suit slots pass in CalEvent.
        // Otherwise the dress list is indexed by the garment's wear position and must hold that
        // exact GUID; an unknown template or a garment with no wear position does not match.
        if (iClothesID <= 0)
            return true;

        S_Clothes_Tmp tmp_Clothes = GameDataDB.ClothesDB.GetData(iClothesID);
        if (tmp_Clothes == null)
            return false;

        List<int> clothes = SWDApplication.instance.roleSystem.m_PlayerRoleData.GetDress();
        if (clothes != null)
        {
            if (tmp_Clothes.WearPosition == ENUM_WearPosition.ENUM_WearPosition_None)
                return false;

            if (tmp_Clothes.GUID.Equals(clothes[(int)tmp_Clothes.WearPosition]))
                return true;
        }
        return false;
    }

    /// <summary>
    /// 判斷指定家具是否正在配置中
    /// </summary>
    /// <param name="iItemID"></param>
    /// <returns></returns>
    public bool IsFurnitureUse(int iItemID)
    {
        // A GUID of 0 or less, an unknown item or an item without a furniture type is reported as
        // not placed; otherwise the room system's furniture list is searched for the exact GUID.
        if (iItemID <= 0)
            return false;

        S_Item_Tmp tItem = GameDataDB.ItemDB.GetData(iItemID);
        if (tItem == null)
            return false;
        if (tItem.FurnitureTypeGUID <= 0)
            return false;

        List<int> tFurnitures = SWDApplication.instance.roomSystem.m_FurnitureDataList;
        if (tFurnitures == null)
            return false;

        for (int i = 0; i < tFurnitures.Count; i++)
        {
            if (tFurnitures[i].Equals(iItemID))
            {
                return true;
            }
        }
        return false;
    }
    #endregion
}
