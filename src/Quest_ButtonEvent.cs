/*
 * Drives a quest button that either opens the quest panel or pages through the player's quest
 * list. The template IDs of the player's quests arrive through SetQuestButtonID, from OnEnable or
 * from another caller. That call also picks the quest whose state Update shows, by swapping the
 * sprite and adding or removing a pulsing scale tween. OnClick fills the main, branch and cyclic
 * content panels and picks which tab button to press, preferring a tab with an accomplished quest;
 * ActiveOnClick lets callers preselect a type first. The page buttons only move the static
 * QuestKey shared by every instance.
 */
using UnityEngine;
using System.Collections.Generic;

public class Quest_ButtonEvent : MonoBehaviour
{
    public QuestButtonType buttonType;
    public UISprite buttonSprite;

    /// <summary>
    /// Content panels by quest type: 0 main, 1 branch, 2 cyclic; unlike questTypeButtons, cyclic is
    /// index 2 here.
    /// </summary>
    public Quest_QuestContent[] questContents;

    /// <summary>
    /// Tab buttons as OnClick uses them: index 0 main, 1 branch, 2 daily and 3 cyclic, so at least
    /// four entries are needed.
    /// </summary>
    public SwitchGameobjectEnable[] questTypeButtons;

    public UILabel progressLabel;

    public bool isDailyQuest;

    /// <summary>
    /// Static, so every instance shares one page position; opening the panel resets it to 0 and the
    /// page buttons step it.
    /// </summary>
    public static int QuestKey = 0;

    /// <summary>
    /// Template IDs given to SetQuestButtonID; null until then, so OnClick and both type lookups
    /// need that call to have run first.
    /// </summary>
    private int[] questGUIDs;

    /// <summary>
    /// Quest whose state Update reflects; while it is null Update does nothing.
    /// </summary>
    private S_QuestData questData;
    
    /// <summary>
    /// Set when the pulse tween is added and never cleared in this class, so at most one TweenScale
    /// is added per component.
    /// </summary>
    private bool isFinish;
    
    /// <summary>
    /// Type preselected by ActiveOnClick; it persists, so a later plain click reuses the last
    /// chosen type. None means no preference.
    /// </summary>
    private ENUM_QuestType questTypeTmp = ENUM_QuestType.ENUM_QuestType_None;

    public enum QuestButtonType
    { 
        OpenQuest,
        QuestPageLeft,
        QuestPageRight
    }

    void OnEnable()
    {
        // Outside the leisure map, a non-daily button relies on another caller, such as
        // Quest_Manager, to supply its IDs.
        if (SWDApplication.instance.loadedLevelName == "Star_LeisureMap" || isDailyQuest)
        {
            List<int> questTmpIDList = new List<int>();
            // Collects each held quest's template ID, dropping any that QuestDB has no template
            // for.
            foreach (KeyValuePair<int, S_QuestData> p in SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData)
            {
                S_Quest_Tmp tmp = GameDataDB.QuestDB.GetData(p.Value.iDBFID);
                if (tmp != null)
                    questTmpIDList.Add(p.Value.iDBFID);
            }

            // A daily button shows no progress text, so its label is hidden instead of filled.
            if( !isDailyQuest )
                SetQuestButtonID(questTmpIDList.ToArray());
            else
                progressLabel.gameObject.SetActive(false);
        }
    }
    
    void Update()
    {
        // Only an OpenQuest button with a chosen quest animates, and daily buttons are excluded
        // just below.
        if (questData == null || buttonType != QuestButtonType.OpenQuest)
            return;

        if (isDailyQuest)
        {
            return;
        }

        if (questData.emState == ENUM_QuestState.ENUM_QuestState_Accomplish)
        {
            buttonSprite.spriteName = "Button_Quest_Complete";
            if (!isFinish)
            {
                // Pulses the button between 1x and 1.2x scale, ping-ponging over 0.5 s, until the
                // quest goes back to in progress.
                TweenScale myTween = gameObject.AddComponent<TweenScale>();
                if (myTween != null)
                {
                    myTween.from = new Vector3(1f, 1f, 1f);
                    myTween.to = new Vector3(1.2f, 1.2f, 1.2f);
                    myTween.style = UITweener.Style.PingPong;
                    myTween.animationCurve = new AnimationCurve(new Keyframe[] { new Keyframe(0, 0), new Keyframe(1, 1) });
                    myTween.duration = 0.5f;
                }
                isFinish = true;
            }
        }
        else if (questData.emState == ENUM_QuestState.ENUM_QuestState_InProgress)
        {
            // Back in progress, the pulse tween is destroyed and the normal sprite restored.
            TweenScale myTween = gameObject.GetComponent<TweenScale>();
            GameObject.DestroyObject(myTween);
            buttonSprite.spriteName = "Button_Quest_Normal";
        }
    }

    void OnClick()
    {
        if (buttonType == QuestButtonType.OpenQuest)
        {
            // Opening the panel always starts paging at the first quest.
            QuestKey = 0;
            if( !isDailyQuest )
            { 
                for (int i = 0; i < questTypeButtons.Length; i++)
                {
                    questTypeButtons[i].gameObject.SetActive(true);
                }

                // After every tab is enabled, the daily (2) and cyclic (3) tabs are hidden again;
                // cyclic can still be pressed below through ActiveOnClick.
                questTypeButtons[2].gameObject.SetActive(false);
                questTypeButtons[3].gameObject.SetActive(false);
                

                // Each panel receives only the IDs of its own type, in questGUIDs order.
                questContents[0].SetQuestInfo(GetQuestIDsByType(ENUM_QuestType.ENUM_QuestType_Main));
                questContents[1].SetQuestInfo(GetQuestIDsByType(ENUM_QuestType.ENUM_QuestType_Branch));
                questContents[2].SetQuestInfo(GetQuestIDsByType(ENUM_QuestType.ENUM_QuestType_Cyclic));

                // Priority order: an accomplished main quest, then any accomplished branch quest,
                // then an accomplished cyclic quest; each wins only when questTypeTmp is None or
                // that same type. GetQuestIDByType returns 0 when no main quest exists, so the
                // lookup then tests key 0. Example: with questTypeTmp Branch and both main and a
                // branch accomplished, the main check is skipped and tab 1 is pressed.
                if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData.ContainsKey(GetQuestIDByType(ENUM_QuestType.ENUM_QuestType_Main)) && SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData[GetQuestIDByType(ENUM_QuestType.ENUM_QuestType_Main)].emState == ENUM_QuestState.ENUM_QuestState_Accomplish)
                {
                    if (questTypeTmp == ENUM_QuestType.ENUM_QuestType_Main || questTypeTmp == ENUM_QuestType.ENUM_QuestType_None)
                    {
                        questTypeButtons[0].ActiveOnClick();
                        return;
                    }
                }

                //分支完成
                int[] branch = GetQuestIDsByType(ENUM_QuestType.ENUM_QuestType_Branch);
                for (int i = 0; i < branch.Length; i++)
                {
                    if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData.ContainsKey(branch[i]) && SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData[branch[i]].emState == ENUM_QuestState.ENUM_QuestState_Accomplish)
                    {
                        if (questTypeTmp == ENUM_QuestType.ENUM_QuestType_Branch || questTypeTmp == ENUM_QuestType.ENUM_QuestType_None)
                        {
                            questTypeButtons[1].ActiveOnClick();
                            return;
                        }
                    }
                }

                if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData.ContainsKey(GetQuestIDByType(ENUM_QuestType.ENUM_QuestType_Cyclic)) && SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData[GetQuestIDByType(ENUM_QuestType.ENUM_QuestType_Cyclic)].emState == ENUM_QuestState.ENUM_QuestState_Accomplish)
                {
                    if (questTypeTmp == ENUM_QuestType.ENUM_QuestType_Cyclic || questTypeTmp == ENUM_QuestType.ENUM_QuestType_None)
                    {
                        questTypeButtons[3].ActiveOnClick();
                        return;
                    }
                }

                //正常點擊功能開啟
                if (questTypeTmp == ENUM_QuestType.ENUM_QuestType_Main || questTypeTmp == ENUM_QuestType.ENUM_QuestType_None)
                {
                    // No accomplished quest matched the preference, so the tab follows
                    // questTypeTmp alone, and None opens main.
                    questTypeButtons[0].ActiveOnClick();
                }
                else if (questTypeTmp == ENUM_QuestType.ENUM_QuestType_Branch)
                {
                    questTypeButtons[1].ActiveOnClick();
                }
                else if (questTypeTmp == ENUM_QuestType.ENUM_QuestType_Cyclic)
                {
                    questTypeButtons[3].ActiveOnClick();
                }
            }
            else
            {
                // A daily button presses its tab first, then hides every tab and shows only the
                // daily one.
                questTypeButtons[2].ActiveOnClick();
                for (int i = 0; i < questTypeButtons.Length; i++)
                {
                    questTypeButtons[i].gameObject.SetActive(false);
                }

                questTypeButtons[2].gameObject.SetActive(true);
            }

        }
        else
        {
            // Paging bounds come from the total count of held quests, including those without
            // templates.
            int questCount = SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData.Count;

            if (buttonType == QuestButtonType.QuestPageRight)
            {
                // Right wraps: with 3 quests QuestKey goes 0, 1, 2, then back to 0.
                QuestKey++;

                if (QuestKey >= questCount)
                {
                    QuestKey = 0;
                }
            }
            else if (buttonType == QuestButtonType.QuestPageLeft)
            {
                // Left clamps at 0 instead of wrapping to the last quest.
                QuestKey--;

                if (QuestKey < 0)
                    QuestKey = 0;
            }
        }
    }

    /// <summary>
    /// Stores the IDs, then sets questData and the progress text. If no main quest is held it
    /// returns right after storing, leaving both unchanged. Otherwise the first accomplished quest
    /// in array order wins, and its type picks the content panel for the text. If none is
    /// accomplished, or progressLabel is null, the main quest is used.
    /// </summary>
    public void SetQuestButtonID(int[] questIDs)
    {
        questGUIDs = questIDs;

        if (!SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData.ContainsKey(GetQuestIDByType(ENUM_QuestType.ENUM_QuestType_Main)))
            return;

        if (progressLabel != null)
        {
            for (int i = 0; i < questGUIDs.Length; i++)
            {
                if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData.ContainsKey(questGUIDs[i]) && SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData[questGUIDs[i]].emState == ENUM_QuestState.ENUM_QuestState_Accomplish)
                {
                    questData = SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData[questGUIDs[i]];

                    S_Quest_Tmp tmp = GameDataDB.QuestDB.GetData(questData.iDBFID);
                    if (tmp != null)
                    {
                        if (tmp.Type == ENUM_QuestType.ENUM_QuestType_Main)
                        {
                            progressLabel.text = questContents[0].GetQuestProgressString(questGUIDs[i]);
                        }
                        else if (tmp.Type == ENUM_QuestType.ENUM_QuestType_Branch)
                        {
                            progressLabel.text = questContents[1].GetQuestProgressString(questGUIDs[i]);
                        }
                        else if (tmp.Type == ENUM_QuestType.ENUM_QuestType_Cyclic)
                        {
                            progressLabel.text = questContents[2].GetQuestProgressString(questGUIDs[i]);
                        }

                        // Returning here keeps the main-quest fallback below from overwriting the
                        // accomplished quest.
                        return;
                    }
                }
            }
        }

        questData = SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData[GetQuestIDByType(ENUM_QuestType.ENUM_QuestType_Main)];

        if (progressLabel != null)
        {
            progressLabel.text = questContents[0].GetQuestProgressString(GetQuestIDByType(ENUM_QuestType.ENUM_QuestType_Main));
        }
    }

    /// <summary>
    /// Returns the template ID of the QuestKey-th held quest in the dictionary's enumeration order,
    /// or 0 when QuestKey is past the end.
    /// </summary>
    int GetQuestGUID()
    {
        var d = SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData;
        List<S_QuestData> dataList = new List<S_QuestData>();
        foreach (var kv in d)
            dataList.Add(kv.Value);

        if (QuestKey >= dataList.Count)
            return 0;

        return dataList[QuestKey].iDBFID;
    }

    /// <summary>
    /// Records the preferred type before running the click logic, so OnClick's tab choice follows
    /// it.
    /// </summary>
    public void ActiveOnClick(ENUM_QuestType questType = ENUM_QuestType.ENUM_QuestType_None)
    {
        questTypeTmp = questType;
        OnClick();
    }

    /// <summary>
    /// First ID of the given type in questGUIDs order, or 0 when none matches; IDs without a
    /// template are skipped.
    /// </summary>
    int GetQuestIDByType(ENUM_QuestType qType)
    {
        for (int i = 0; i < questGUIDs.Length; i++)
        {
            S_Quest_Tmp tmp = GameDataDB.QuestDB.GetData(questGUIDs[i]);
            if( tmp == null )
            {
                continue;
            }

            if (tmp.Type == qType)
            {
                return questGUIDs[i];
            }
        }

        return 0;
    }

    /// <summary>
    /// All IDs of the given type in questGUIDs order, or an empty array when none match.
    /// </summary>
    int[] GetQuestIDsByType(ENUM_QuestType qType)
    {
        List<int> ids = new List<int>();
        for (int i = 0; i < questGUIDs.Length; i++)
        {
            S_Quest_Tmp tmp = GameDataDB.QuestDB.GetData(questGUIDs[i]);
            if (tmp == null)
            {
                continue;
            }

            if (tmp.Type == qType)
            {
                ids.Add(questGUIDs[i]);
            }
        }

        return ids.ToArray();
    }
}
