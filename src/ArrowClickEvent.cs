/*
 * Shows or hides an arrow object according to the state of one quest in the player's quest data,
 * and swaps it for a second arrow when clicked. Unity calls OnEnable before Start, so OnEnable
 * applies the showType rule first. Start then applies defaultActive and defaultDeactive on top of
 * that, and defaultDeactive is applied last. Update keeps ShowWhenInProgress and
 * ShowWhenAccomplish arrows in step with the quest by polling. OnClick hides disableArrow and
 * shows enableArrow unless the quest is accomplished.
 */
using UnityEngine;

public class ArrowClickEvent : MonoBehaviour
{
    public enum ArrowShowType
    {
        None,
        ShowWhenInProgress,
        ShowWhenAccomplish,
    }
    public GameObject disableArrow;
    /// <summary>
    /// Only OnClick touches this arrow, and it only turns it on; nothing here turns it off again.
    /// </summary>
    public GameObject enableArrow;
    
    /// <summary>
    /// In Start, makes the arrow follow the quest, shown only while it is in progress; in
    /// OnEnable's None case it is also required for the arrow to show at all.
    /// </summary>
    public bool defaultActive;
    /// <summary>
    /// Hides the arrow at the end of Start, overriding both defaultActive and whatever OnEnable
    /// set.
    /// </summary>
    public bool defaultDeactive;
    public int questID; //任務ID
    public ArrowShowType showType; //顯示類型

    void Start()
    {
        // Without an arrow, nothing is set up and the component stays enabled.
        if (disableArrow == null)
        {
            return;
        }

        // If the player does not have the quest, the arrow is hidden and this component is
        // disabled, which stops Update from polling.
        if (!SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData.ContainsKey(questID))
        {
            disableArrow.SetActive(false);
            this.enabled = false;
            return;
        }

        if (defaultActive && SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData.ContainsKey(questID))
        {
            ENUM_QuestState eState = SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData[questID].emState;

            if (eState == ENUM_QuestState.ENUM_QuestState_InProgress)
            {
                disableArrow.SetActive(true);
            }
            else
            {
                disableArrow.SetActive(false);
            }
        }

        if (defaultDeactive)
        {
            disableArrow.SetActive(false);
        }
    }

    void OnEnable()
    {
        // This runs on every enable, so showing the object again re-evaluates the arrow; if the
        // quest is missing, the arrow is left as it is.
        if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData.ContainsKey(questID))
        {
            ENUM_QuestState eState = SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData[questID].emState;

            switch (showType)
            {
                case ArrowShowType.None:
                    // None shows the arrow only for an in-progress quest with defaultActive set;
                    // every other state hides it.
                    if (eState == ENUM_QuestState.ENUM_QuestState_InProgress && defaultActive)
                    {
                        disableArrow.SetActive(true);
                    }
                    else
                    {
                        disableArrow.SetActive(false);
                    }
                    break;
                case ArrowShowType.ShowWhenInProgress:
                    // These two cases only turn the arrow on; turning it off is left to Update.
                    if (eState == ENUM_QuestState.ENUM_QuestState_InProgress)
                    {
                        disableArrow.SetActive(true);
                    }
                    break;
                case ArrowShowType.ShowWhenAccomplish:
                    if (eState == ENUM_QuestState.ENUM_QuestState_Accomplish)
                    {
                        disableArrow.SetActive(true);
                    }
                    break;
            }
        }
    }

    void Update()
    {
        // Polls every fifth frame, for example frames 5, 10 and 15, and skips the frames between.
        if (Time.frameCount % 5 == 0)
        {
            // None is fixed by OnEnable and Start and never changes here.
            if (showType != ArrowShowType.None)
            {
                if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData.ContainsKey(questID))
                {
                    ENUM_QuestState eState = SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData[questID].emState;
                    // Quest states other than in progress and accomplished leave the arrow
                    // untouched in both modes.
                    if (showType == ArrowShowType.ShowWhenInProgress)
                    {
                        if (eState == ENUM_QuestState.ENUM_QuestState_InProgress)
                        {
                            // The activeSelf check calls SetActive only when the arrow is not
                            // already in the wanted state.
                            if (!disableArrow.activeSelf)
                            {
                                disableArrow.SetActive(true);
                            }
                        }
                        else if(eState== ENUM_QuestState.ENUM_QuestState_Accomplish)
                        {
                            if (disableArrow.activeSelf)
                            {
                                disableArrow.SetActive(false);
                            }
                        }
                    }
                    else if (showType == ArrowShowType.ShowWhenAccomplish)
                    {
                        if (eState == ENUM_QuestState.ENUM_QuestState_Accomplish)
                        {
                            if (!disableArrow.activeSelf)
                            {
                                disableArrow.SetActive(true);
                            }
                        }
                        else if (eState == ENUM_QuestState.ENUM_QuestState_InProgress)
                        {
                            if (disableArrow.activeSelf)
                            {
                                disableArrow.SetActive(false);
                            }
                        }

                    }
                }
            }
        }
    }

    void OnClick()
    {
        // An unknown quest is logged and the click is ignored.
        if (!SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData.ContainsKey(questID))
        {
            SWDApplication.UniWarningDebug("No This Quest " + questID);
            return;
        }
        if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData.ContainsKey(questID))
        {
            ENUM_QuestState eState = SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData[questID].emState;
            // A completed quest leaves both arrows as they are.
            if (eState == ENUM_QuestState.ENUM_QuestState_Accomplish)
            {
                return;
            }
        }
        // Both arrows are optional here, so each is null-checked before the swap.
        if (disableArrow != null)
        {
            disableArrow.SetActive(false);
        }
        if (enableArrow != null)
        {
            enableArrow.SetActive(true);
        }

    }

}
