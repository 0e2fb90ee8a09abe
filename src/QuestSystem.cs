/*
 * Keeps the player's quest state moving. CheckAccomplish tests each owned quest against its table
 * conditions and marks passing ones accomplished, and CheckMainQuestOpenFunction decides from
 * main-quest progress whether a game feature may open. Update fires a one-off completion for the
 * quest named by define value 401, but only after InitialQuestSystem has filled m_QuestData; until
 * then it is an empty dictionary. The UI helpers swap a quest panel with another object, and the
 * daily helpers rebuild a list view and count or set daily progress on the role data. Quest state
 * changes are made through JsonSlot_Quest.SetQuest.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class QuestSystem
{
    public GameObject m_UI;
    /// <summary>
    /// Object hidden while the quest panel shows; RemoveQuestUI shows it again and clears this
    /// reference.
    /// </summary>
    public GameObject gameobjectTmp;
    public Quest_Manager m_QuestManager;
    public Quest_SetDailyList m_DailyList;
    /// <summary>
    /// InitialQuestSystem replaces this with the role data's own dictionary object, so later
    /// changes made there are seen here.
    /// </summary>
    public Dictionary<int, S_QuestData> m_QuestData = new Dictionary<int, S_QuestData>();

    public void InitialQuestSystem()
    {
        m_QuestData = SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData;
    }

    public void InitialQuestManager(Quest_Manager manager)
    {
        m_QuestManager = manager;
    }

    /// <summary>
    /// Both objects must be non-null, since SetActive is called on each without a check.
    /// </summary>
    public void AddQuestUI(GameObject questUI, GameObject shouldHideObj)
    {
        m_UI = questUI;
        m_UI.SetActive(true);

        gameobjectTmp = shouldHideObj;
        gameobjectTmp.SetActive(false);
        SWDApplication.UniWarningDebug("Add QuestUI success");
    }

    public void RemoveQuestUI()
    {
        // Clearing gameobjectTmp means a second call does not show that object again; m_UI is
        // hidden but kept.
        if (m_UI != null)
        {
            m_UI.SetActive(false);
        }
        if (gameobjectTmp != null)
        {
            gameobjectTmp.SetActive(true);
            gameobjectTmp = null;
        }
        SWDApplication.UniWarningDebug("Remove QuestUI success");
    }

    /// <summary>
    /// Returns the highest iDBFID among the player's quests, or 0 when there are none; it reads the
    /// role data directly rather than m_QuestData.
    /// </summary>
    public int getCurrentQuest()
    {
        if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData.Count <= 0)
        {
            return 0;
        }

        int max = 0;
        foreach (KeyValuePair<int , S_QuestData> v in SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData)
        {
            if (v.Value.iDBFID > max)
            {
                max = v.Value.iDBFID;
            }
        }
        return max;
    }

    public void Update()
    {
        const int COUNT = 2;
        int guid = SentenceManager.GetDefineValueInt(401);
        int busyCount = 0;
        string key = string.Empty;
        // A stored counter per role and quest guards this: only a value of 1 passes, and it is
        // saved as 2 while the quest is accomplished and its finished dialogue starts. On the next
        // frame the counter reads 2 and nothing happens, as it also does for 0.
        if( m_QuestData.ContainsKey(guid))
        {
            key = SWDApplication.instance.gsScript.GetRoleIDCombinationKey(ENUM_RolePrefsInt.QuestGUID_.ToString()) + guid.ToString();
            busyCount = SWDApplication.instance.gsScript.LoadUserPrefInt(key);
            if( busyCount > 0 && busyCount < COUNT )
            {
                SWDApplication.instance.gsScript.SaveUserPrefInt(key, busyCount+1);
                JsonSlot_Quest.SetQuest(guid, ENUM_SetQuestStage.ENUM_SetQuestStage_Accomplish);

                S_Quest_Tmp q = GameDataDB.QuestDB.GetData(guid);
                SWDApplication.instance.dialogueSystem.triggerType = DialogueSystem.TriggerType.TriggerType_Quest;
                SWDApplication.instance.dialogueSystem.StartDialogue(q.FinishedDialogueID);
            }
        }
    }

    //每日任務處理
    public int SelectCyclicQuest()
    {
        S_Quest_Tmp sData;
        List<S_Quest_Tmp> tempList = new List<S_Quest_Tmp>();
        tempList.Clear();
        int getValue = 0;
        int max = GameDataDB.QuestDB.GetDataSize();
        GameDataDB.QuestDB.ResetByOrder();
        for (int i = 0; i < max; ++i)
        {
            sData = GameDataDB.QuestDB.GetDataByOrder();
            if (sData == null)
                continue;
            if (sData.Type != ENUM_QuestType.ENUM_QuestType_Cyclic)
                continue;
            tempList.Add(sData);
        }

        return getValue;
    }

    //不斷偵測每個任務可不可以完成
    public void CheckAccomplish()
    {
        // Each owned quest passes through a chain of filters, and any failed filter skips it. A
        // condition is off when its threshold is -1 (or 0 for TitleLevel and CheckEventFlag), and
        // the All type must pass every enabled check. Server-event and custom quests are never
        // finished here.
        S_Quest_Tmp data;
        RoleSystem roleSys = SWDApplication.instance.roleSystem;
        int questID = 0;
        foreach (KeyValuePair<int, S_QuestData> v in roleSys.m_PlayerRoleData.sQuestData)
        {
            questID = v.Value.iDBFID;
            data = GameDataDB.QuestDB.GetData(questID);
            if (data == null)
                continue;
            if (data.QuestComplete == ENUM_QuestCompleteType.ENUM_QuestCompleteType_ServerEvent
                || data.QuestComplete == ENUM_QuestCompleteType.ENUM_QuestCompleteType_Custom)
                continue;
            // The scene must match only for All and Scene types, and only when SceneID is 0 or
            // more.
            if ((data.QuestComplete == ENUM_QuestCompleteType.ENUM_QuestCompleteType_All
                || data.QuestComplete == ENUM_QuestCompleteType.ENUM_QuestCompleteType_Scene)
                && data.SceneID > -1
                && roleSys.GetRole_SceneID() != data.SceneID)
                continue;
            if (data.QuestComplete == ENUM_QuestCompleteType.ENUM_QuestCompleteType_WageEarners ||
                data.QuestComplete == ENUM_QuestCompleteType.ENUM_QuestCompleteType_All)
            {
                // Sums finish counts over the WageEarners GUID range, capped at 500 ids. With
                // Begin 10, End 12 and counts 2, 0 and 3 the sum is 5, so a FinishCount of 6 skips
                // the quest.
                if (data.FinishCount > -1)
                {
                    int count = 0;
                    int loopIMax = 0;
                    for (int i = data.WageEarnersGUID_Begin; i <= data.WageEarnersGUID_End; ++i)
                    {
                        //最多查找500個WageEarners
                        if (loopIMax >= 500)
                            break;
                        count += roleSys.m_PlayerRoleData.GetWorkFinishCount(i);
                        ++loopIMax;
                    }
                    if (count < data.FinishCount)//任務需求
                        continue;
                }
            }

            if ((data.QuestComplete == ENUM_QuestCompleteType.ENUM_QuestCompleteType_Ability
                || data.QuestComplete == ENUM_QuestCompleteType.ENUM_QuestCompleteType_All)
                && data.AbilityValue > -1
                && roleSys.GetTotalAbility(data.AbilityType) < data.AbilityValue)
                continue;

            // Notice checks also need the target type or group, cast to int, to be above -1.
            if ((data.QuestComplete == ENUM_QuestCompleteType.ENUM_QuestCompleteType_NoticeTarget
                || data.QuestComplete == ENUM_QuestCompleteType.ENUM_QuestCompleteType_All)
                && data.NoticeCount > -1 && (int)data.NoticeTargetType > -1
                && roleSys.m_PlayerRoleData.GetNoticeFinishCount(data.NoticeTargetType) < data.NoticeCount)
                continue;

            if ((data.QuestComplete == ENUM_QuestCompleteType.ENUM_QuestCompleteType_NoticeTargetGroup
                || data.QuestComplete == ENUM_QuestCompleteType.ENUM_QuestCompleteType_All)
                && data.NoticeCount > -1 && (int)data.NoticeTargetGroup > -1
                && roleSys.m_PlayerRoleData.GetNoticeFinishGroupCount(data.NoticeTargetGroup) < data.NoticeCount)
                continue;

            if ((data.QuestComplete == ENUM_QuestCompleteType.ENUM_QuestCompleteType_RoleLevel
                || data.QuestComplete == ENUM_QuestCompleteType.ENUM_QuestCompleteType_All)
                && data.RoleLevel > -1
                && roleSys.GetRole_Level() < data.RoleLevel)
                continue;

			if(data.QuestComplete == ENUM_QuestCompleteType.ENUM_QuestCompleteType_TitleType || 
				data.QuestComplete == ENUM_QuestCompleteType.ENUM_QuestCompleteType_All)
			{
				if(data.TitleLevel > 0)
				{
					bool check = false;
					// A group of -1 accepts the title level in any group.
					if(data.TitleGroup == (ENUM_SavvyType)(-1))
						check = roleSys.CheckTitleLevelByAny(data.TitleLevel);
					else
						check = roleSys.CheckTitleLevelByGroup(data.TitleGroup, data.TitleLevel);
					if(false == check)
						continue;
				}
			}
			//事件旗標
			if ((data.QuestComplete == ENUM_QuestCompleteType.ENUM_QuestCompleteType_CheckEventFlag
                || data.QuestComplete == ENUM_QuestCompleteType.ENUM_QuestCompleteType_All)
                && data.CheckEventFlag > 0
                && roleSys.GetRole_EventFlag(data.CheckEventFlag) == false)
                continue;

            // Only quests in InProgress move on. Scene-type quests start their closing dialogue here.
            // Quests 118, 114 and 104 are never set to Accomplish here and remain in InProgress.
            if (roleSys.m_PlayerRoleData.sQuestData[questID].emState == ENUM_QuestState.ENUM_QuestState_InProgress)
            {
                int closeDialogID = GameDataDB.QuestDB.GetData(questID).FinishedDialogueID;
                if (GameDataDB.QuestDB.GetData(questID).QuestComplete == ENUM_QuestCompleteType.ENUM_QuestCompleteType_Scene)
                {
                    SWDApplication.instance.dialogueSystem.triggerType = DialogueSystem.TriggerType.TriggerType_Quest;
                    SWDApplication.instance.dialogueSystem.StartDialogue(closeDialogID);
                }
                if (questID == 118 || questID == 114 || questID == 104) 
                    continue;
                JsonSlot_Quest.SetQuest(questID, ENUM_SetQuestStage.ENUM_SetQuestStage_Accomplish);
            }
        }
    }
    //抓到該任務
    public S_Quest_Tmp GetMainQuestOpenFunction(ENUM_MainQuestOpenFunction openFunction, int openFunctionParameters)
    {
        // Scans 100 GUIDs from the define value upward and returns the first match, which is the
        // lowest GUID, among main quests whose non-zero open function and parameter both match; it
        // returns null when none matches.
        int beginGUID = SentenceManager.GetDefineValueInt(401);
        int s_GUID = beginGUID + 100;
        S_Quest_Tmp data = null;
        for (int i = beginGUID; i < s_GUID; ++i)
        {
            data = GameDataDB.QuestDB.GetData(i);
            if (data == null)
                continue;
            if (data.Type != ENUM_QuestType.ENUM_QuestType_Main)
                continue;
            if (data.OpenFunction == ENUM_MainQuestOpenFunction.ENUM_MainQuestOpenFunction_0)
                continue;
            if (data.OpenFunction != openFunction)
                continue;
            if (data.OpenFunctionParameters != openFunctionParameters)
                continue;
            return data;
        }
        return null;
    }

    //判斷主任務進度
    public bool CheckMainQuestOpenFunction(ENUM_MainQuestOpenFunction openFunction, int openFunctionParameters)
    {
        int questID = SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iMainQuest;
        S_Quest_Tmp main = GameDataDB.QuestDB.GetData(questID);
        // A missing current main quest, or one with no next quest, leaves every feature open.
        if (main == null)
            return true;
        if (main.NextQuest <= 0)
            return true;
        string Urge = string.Empty;
        // The urge text falls back to the quest at define value 401 when the current one has none,
        // and stays empty if that quest is missing too.
        if (main.Urge == null || main.Urge == string.Empty)
        {
            S_Quest_Tmp defaultMain = GameDataDB.QuestDB.GetData(SentenceManager.GetDefineValueInt(401));
            if (defaultMain != null)
            {
                Urge = defaultMain.Urge;
            }
        }
        else
        {
            Urge = main.Urge;
        }

        //未完成先取消該任務之功能
        int newMainQuest = 0;
        // The required quest is the parameter-0 entry, replaced by the parameter-specific one only
        // when that one has a lower GUID. For example, 410 and 405 give 405, while 410 and 420
        // give 410. With no parameter-0 entry, the parameter-specific one is taken.
        S_Quest_Tmp openData = GetMainQuestOpenFunction(openFunction, 0);
        if (openData != null)
        {
            newMainQuest = openData.GUID;
        }
        openData = GetMainQuestOpenFunction(openFunction, openFunctionParameters);
        if (openData != null)
        {
            if (newMainQuest == 0 || openData.GUID < newMainQuest)
            {
                newMainQuest = openData.GUID;
            }
        }

        S_Quest_Tmp mainNow = GameDataDB.QuestDB.GetData(newMainQuest);
        // When no quest record exists for the required GUID, the feature is blocked with the urge
        // message.
        if (mainNow == null)
        {
            SWDApplication.instance.ShowConfirmWindow(Urge);
            return false;
        }
        // The current main quest GUID must be at least the required one: with current 405 and
        // required 410 the feature stays closed, while 412 opens it.
        if (questID < mainNow.GUID)
        {
            SWDApplication.instance.ShowConfirmWindow(Urge);
            return false;
        }
        // From function _6 on, opening a feature while the current custom-type main quest is
        // InProgress sets it to Accomplish, except for _10 and _11. Either way the feature opens.
        if (openFunction >= ENUM_MainQuestOpenFunction.ENUM_MainQuestOpenFunction_6)
            if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData.ContainsKey(questID) == true)
            {
                if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData[questID].emState == ENUM_QuestState.ENUM_QuestState_InProgress)
                {
                    //劇場劇情答題
                    if (main.QuestComplete == ENUM_QuestCompleteType.ENUM_QuestCompleteType_Custom
                        && openFunction != ENUM_MainQuestOpenFunction.ENUM_MainQuestOpenFunction_10
                        && openFunction != ENUM_MainQuestOpenFunction.ENUM_MainQuestOpenFunction_11)
                        JsonSlot_Quest.SetQuest(questID, ENUM_SetQuestStage.ENUM_SetQuestStage_Accomplish);
                }
            }
        return true;
    }

    public void InitialMainDailyList(Quest_SetDailyList dailyList)
    {
        // A null list is stored without building anything, and RefreshDailyList then does nothing
        // until a list is supplied.
        m_DailyList = dailyList;
        if (m_DailyList == null)
            return;
        m_DailyList.CreateDailyQuestList();
    }

    public void RefreshDailyList()
    {
        if (m_DailyList == null)
            return;
        m_DailyList.CreateDailyQuestList();
    }

    /// <summary>
    /// Counts the daily quest table entries for which CheckDirty returns true on the role's daily
    /// data; null entries are skipped.
    /// </summary>
    public int CalQuestDailyFinish()
    {
        int score = 0;
        var iter = GameDataDB.QuestDailyDB.GetDataDictionary();
        foreach (var itemsData in iter)
        {
            if (itemsData.Value == null)
                continue;
            if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.sQuestDaily.CheckDirty(itemsData.Value.GUID) == true)
                ++score;
        }
        return score;
    }

    public void SetQuestDailyCount(ENUM_QuestDailyType type, int count)
    {
        // Writes the count for the given daily type onto the role's daily data.
        SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.sQuestDaily.SetCount(type, count);
    }
}
