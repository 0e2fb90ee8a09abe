/*
 * Handles clicks on the dialogue advance control or on one option button. A click while a line is
 * still typing only finishes the typewriter. Otherwise Normal and Story clicks continue the
 * current dialogue. When no entry follows it, they either move the love-date flow on by its state
 * or close the dialogue and set the recent event's flag. Option clicks use the target dialogue and
 * index stored by SetOptionContent, so that call must come before the click. They start or end the
 * dialogue, report the choice to the date system or the event flag, and clear the option list.
 */
using System;
using UnityEngine;

public class Dialogue_NextContent : MonoBehaviour 
{
    /// <summary>
    /// Picks the branch OnClick takes; Normal and Story share one path, and only Option reads the
    /// stored target and index.
    /// </summary>
    public enum NextType {
        Normal = 0,
        Option,
        Story,
    };

    public NextType nextType;

    public UILabel optionLabel;

    /// <summary>
    /// Set only by SetOptionContent and read only on Option clicks; until then both stay 0.
    /// </summary>
    private int nextDialogue;
    private int optionIndex;

	private void Start () {
	    
	}

    /// <summary>
    /// Returns at once while concertMode is set, so clicks during a concert do nothing.
    /// </summary>
    private void OnClick() {
        if (SWDApplication.instance.dialogueSystem.m_dialogueManager.concertMode)
            return;

        // While a line is still typing, the first click only completes it; a second click is
        // needed to advance.
        if (SWDApplication.instance.dialogueSystem.m_dialogueManager.speechOn)
        {
            SWDApplication.instance.dialogueSystem.m_dialogueManager.SkipTypeWriter();
            Debug.Log("Skip TypeWriter");
        }
        else
        {
            if (nextType == NextType.Normal || nextType == NextType.Story)
            {
                // A null entry at currentDialogue + 1 means the script has no further line, so the
                // click ends it instead of continuing.
                if (SWDApplication.instance.dialogueSystem.GetDialogueTmp(SWDApplication.instance.dialogueSystem.currentDialogue + 1) == null)
                {
                    if (SWDApplication.instance.loveDateSystem.isDateProcessing)
                    {

                        // The tarot flag is tested before emState, so while it is set the state is
                        // ignored: portraits are hidden, the avatar is shown at a fixed position
                        // and a date game is added.
                        if (SWDApplication.instance.loveDateSystem.isTarotGame)
                        {
                            SWDApplication.instance.dialogueSystem.m_dialogueManager.HideAllPortraitAndChatView();
                            SWDApplication.instance.avatarSystem.SetAvatarActive(true);
                            SWDApplication.instance.avatarSystem.SetAvatarPosition(new Vector3(0.7f, -1.9f, 1.0f));
                            SWDApplication.instance.loveDateSystem.AddLoveDateGame();
                        }
                        else if (SWDApplication.instance.loveDateSystem.m_DateData.emState == ENUM_DateStateType.ENUM_DateStateType_Dating)
                        {
                            SWDApplication.instance.loveDateSystem.StartTopicDialogue();
                        }
                        else if (SWDApplication.instance.loveDateSystem.m_DateData.emState == ENUM_DateStateType.ENUM_DateStateType_DatingTalk)
                        {
                            //開始進入小遊戲 撲克牌
                            SWDApplication.instance.loveDateSystem.StartTarotGame();
                        }
                        else if (SWDApplication.instance.loveDateSystem.m_DateData.emState == ENUM_DateStateType.ENUM_DateStateType_DatingGame)
                        {
                            JsonSlot_Date.Settle();
                        }
                        else if (SWDApplication.instance.loveDateSystem.m_DateData.emState == ENUM_DateStateType.ENUM_DateStateType_Finish)
                        {
                            // At Finish the date is marked as ended and the view is cleared before
                            // the result string is added, with the avatar hidden.
                            SWDApplication.instance.loveDateSystem.isEndDating = true;
                            SWDApplication.instance.dialogueSystem.m_dialogueManager.HideAllPortraitAndChatView();
                            SWDApplication.instance.avatarSystem.SetAvatarActive(false);
                            SWDApplication.instance.loveDateSystem.AddLoveDateResultString();
                        }
                    }
                    else
                    {
                        //事件觸發
                        int recentEventID = SWDApplication.instance.eventSystem.GetRecentEventID();
                        // The flag is triggered with option 0 only when the event exists, the
                        // dialogue came from an event and not a quest, and the role does not yet
                        // hold EventFlag_Set, so later clicks do not trigger it again.
                        S_Event_Tmp eventTmp = GameDataDB.EventDB.GetData(recentEventID);
                        if (eventTmp != null) {
                            if (SWDApplication.instance.dialogueSystem.triggerType == DialogueSystem.TriggerType.TriggerType_Event && !SWDApplication.instance.dialogueSystem.isQuestDialogue) {
                                bool hasEventFlag = SWDApplication.instance.roleSystem.GetRole_EventFlag(eventTmp.EventFlag_Set);
                                if (!hasEventFlag) {
                                    JsonSlot_Event.TriggerEventFlag(recentEventID, 0);
                                }
                            }
                        }
                        // This cleanup runs whether or not an event was found.
                        SWDApplication.instance.dialogueSystem.m_dialogueManager.SetArtistColor(false);
                        SWDApplication.instance.dialogueSystem.EndDialogue();
                        // The avatar stays visible on Star_Main and while in a shop; everywhere
                        // else it is hidden once the dialogue ends.
                        if (!Application.loadedLevelName.Equals("Star_Main") && !SWDApplication.instance.dialogueSystem.isInShop)
                        {
                            SWDApplication.instance.avatarSystem.SetAvatarActive(false);
                        }
                    }
                }
                else
                {
                    // Another entry exists after currentDialogue, so the dialogue system is asked
                    // to continue from currentDialogue.
                    SWDApplication.instance.dialogueSystem.StartDialogue(SWDApplication.instance.dialogueSystem.currentDialogue);
                }

            }
            else if (nextType == NextType.Option)
            {
                if (SWDApplication.instance.loveDateSystem.isDateProcessing)
                {
                    // Option clicks test nextDialogue + 1 rather than the current index; if it is
                    // null the dialogue ends and nextDialogue is logged.
                    if (SWDApplication.instance.dialogueSystem.GetDialogueTmp(nextDialogue + 1) == null)
                    {
                        SWDApplication.instance.dialogueSystem.EndDialogue();
                        SWDApplication.UniDebug("Dialogue GUID[" + nextDialogue + "] Null");
                    } else {
                        SWDApplication.instance.dialogueSystem.StartDialogue(nextDialogue);
                    }
                    // The chosen optionIndex is reported to the date system whichever branch ran,
                    // and only then are the option buttons cleared.
                    SWDApplication.instance.loveDateSystem.SendTopicResult(optionIndex); 
                    SWDApplication.instance.dialogueSystem.m_dialogueManager.ClearOptionList();
                }
                else
                {
                    if (SWDApplication.instance.dialogueSystem.GetDialogueTmp(nextDialogue + 1) == null)
                    {
                        // OpenEventFlag is called before EndDialogue or StartDialogue in both
                        // branches.
                        OpenEventFlag();
                        SWDApplication.instance.dialogueSystem.EndDialogue();
                    }
                    else
                    {
                        OpenEventFlag();
                        SWDApplication.instance.dialogueSystem.StartDialogue(nextDialogue);
                    }
                    SWDApplication.instance.dialogueSystem.m_dialogueManager.ClearOptionList();
                }
            }
        }
    }

    /// <summary>
    /// Reads speakEventID and then resets it on the dialogue system even when no event matches. It
    /// triggers the flag with the chosen optionIndex only for event-triggered dialogue whose
    /// EventFlag_Set is not yet held. Unlike the Normal path, it does not exclude quest dialogue.
    /// </summary>
    private void OpenEventFlag() {
        int speakEventID = SWDApplication.instance.dialogueSystem.speakEventID;
        S_Event_Tmp eventTmp = GameDataDB.EventDB.GetData(speakEventID);
        SWDApplication.instance.dialogueSystem.ResetSpeakEventID();

        if (eventTmp != null) {
            bool hasEventFlag = SWDApplication.instance.roleSystem.GetRole_EventFlag(eventTmp.EventFlag_Set);
            if (SWDApplication.instance.dialogueSystem.triggerType == DialogueSystem.TriggerType.TriggerType_Event && !hasEventFlag) {
                JsonSlot_Event.TriggerEventFlag(speakEventID, optionIndex);
            }
        }
    }


    /// <summary>
    /// Called when an option button is filled in. The text is set only if a label is assigned, but
    /// the index and target dialogue are stored either way for OnClick.
    /// </summary>
    public void SetOptionContent(int index, int next, string content)
    {
        if (optionLabel != null)
        {
            optionLabel.text = content;
        }
        nextDialogue = next;
        optionIndex = index;
    }
}
