/*
 * When enabled, builds the quest button from the questButton template, unless a quest dialogue is
 * running or the player is in a quest. SetupQuestButtons destroys earlier clones and, if the
 * player holds any quest, makes one clone under the template's parent at the template's position.
 * It then gives the clone the held quests' template IDs and activates it. A type stored in the
 * static ReceivedQuestRewardType makes the new button open the quest panel on that tab once.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Quest_Manager : MonoBehaviour
{
    /// <summary>
    /// Set from outside; read and reset to None by the next SetupQuestButtons call that creates a
    /// button.
    /// </summary>
    public static ENUM_QuestType ReceivedQuestRewardType = ENUM_QuestType.ENUM_QuestType_None;
    public GameObject questButton;
    
    List<GameObject> buttonList = new List<GameObject>();

    public Vector2 buttonOffset;

    int questCount;

    void Start()
    {
        SWDApplication.instance.questSystem.InitialQuestManager(this);
    }

    void OnEnable()
    {
        if (SWDApplication.instance.dialogueSystem.isQuestDialogue)
            return;
        if (SWDApplication.instance.dialogueSystem.isInQuest)
            return;

        SetupQuestButtons();
    }

    public void SetupQuestButtons()
    {
        // Earlier clones are destroyed first, so repeated calls leave at most one.
        for (int i = 0; i < buttonList.Count; i++)
        {
            GameObject.DestroyObject(buttonList[i]);
        }
        buttonList.Clear();

        var d = SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData;
        questCount = d.Count;
        
        SWDApplication.UniWarningDebug("QuestCount : " + questCount);

        List<S_QuestData> dataList = new List<S_QuestData>();
        foreach (var kv in d)
            dataList.Add(kv.Value);

        if (dataList.Count > 0)
        {
            // Only one clone is made, however many quests are held.
            GameObject go = UnityEngine.Object.Instantiate(questButton) as GameObject;

            if (go != null)
            {
                go.transform.parent = questButton.transform.parent;
                go.transform.localScale = new Vector3(1f, 1f, 1f);
                go.transform.localPosition = new Vector3(questButton.transform.localPosition.x, questButton.transform.localPosition.y, questButton.transform.localPosition.z);

                Quest_ButtonEvent bEvent = go.GetComponent<Quest_ButtonEvent>();
                if (bEvent != null)
                {
                    List<int> questTmpIDList = new List<int>();
                    foreach (KeyValuePair<int, S_QuestData> p in SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData)
                    {
                        S_Quest_Tmp tmp = GameDataDB.QuestDB.GetData(p.Value.iDBFID);
                        if (tmp != null)
                            questTmpIDList.Add(p.Value.iDBFID);
                    }

                    // IDs are passed before the clone is activated and before its first Update.
                    bEvent.SetQuestButtonID(questTmpIDList.ToArray());
                }

                go.SetActive(true);
                buttonList.Add(go);

                if( ReceivedQuestRewardType != ENUM_QuestType.ENUM_QuestType_None )
                {
                    // Opens the panel on the received type's tab, then also calls ActiveOnClick on
                    // the clone's UI_FunctionButtonEvent if it has one.
                    bEvent.ActiveOnClick(ReceivedQuestRewardType);

                    UI_FunctionButtonEvent uIFunc = go.GetComponent<UI_FunctionButtonEvent>();
                    if (uIFunc != null)
                    {
                        uIFunc.ActiveOnClick();
                    }

                    // Cleared so that the automatic opening happens only once per stored type.
                    ReceivedQuestRewardType = ENUM_QuestType.ENUM_QuestType_None;
                }
            }
        }
    }
}
