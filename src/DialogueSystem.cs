/*
 * Drives one dialogue panel GameObject through its Dialogue_Manager component and handles what
 * follows a dialogue: restoring the avatar, music and main-scene buttons, and showing rewards and
 * event notices. Initialize must run first, because most methods use m_dialogueManager without a
 * null check. StartDialogue, or its delayed form, shows the panel and hides the main buttons;
 * ResetWhenEndDialogue hides the panel, sets isEndDialogue and restores the scene.
 * SetRewardAfterDialogue stores a reward, and Update shows it only once both the end flag and the
 * reward flag are set, then clears them. ReceiveSpeakEvent queues speak events and
 * ExecuteSpeakEvent starts them.
 */
using UnityEngine;
using System.Collections;

public class DialogueSystem {
  public GameObject m_dialogue;
  public TriggerType triggerType;
  public Dialogue_Manager m_dialogueManager;
  public Dialogue_SwitchEnableObject m_SwitchEnableObject;

  public bool isActiveDialogue { get; set; }
  public bool isInGuide { get; set; }
  public bool isInCGMemories { get; set; }
  public bool isInQuest { get; set; }
  public bool isInShop { get; set; }
  public bool isQuestDialogue { get; set; }

  /// <summary>
  /// Set only when Initialize finds a Dialogue_Manager on the given object.
  /// </summary>
  public bool initialDone = false;

  public int currentDialogue;

  public enum TriggerType
  {
    TriggerType_None = 0,
    TriggerType_Quest,
    TriggerType_Event,
  }

  /// <summary>
  /// HasSpeakEvent and eventDialogueID form a one-shot pending dialogue: ReceiveSpeakEvent arms
  /// them and ExecuteSpeakEvent consumes and clears them. speakEventID lasts longer and is kept
  /// until a notice is shown or ResetSpeakEventID finds the event has no notice.
  /// </summary>
  public bool HasSpeakEvent = false;
  public int speakEventID = 0;
  private int eventDialogueID = 0;

  /// <summary>
  /// Pending post-dialogue reward. SetRewardAfterDialogue fills it, and InitialRewardAfterDialogue
  /// resets it to empty and zero after it has been displayed.
  /// </summary>
  public ENUM_AbilityType emAddAbilityType = ENUM_AbilityType.ENUM_AbilityType_Empty;
  public int iAddAbilityValue = 0;
  public int iAddFavorabilityNpc = 0;
  public int iAddFavorabilityValue = 0;
  public int iReward = 0;
  /// <summary>
  /// The reward is shown only when both flags are true, so it waits for whichever comes last: the
  /// dialogue ending or the reward arriving.
  /// </summary>
  bool isEndDialogue = false;
  bool isReceiveReward = false;

  /// <summary>
  /// Hides the panel as soon as its manager is found, so it starts closed. If the component is
  /// missing, only a log is written and the flags keep their previous values.
  /// </summary>
  public void Initialize(GameObject dialogue) {
    triggerType = TriggerType.TriggerType_None;
    m_dialogue = dialogue;
    m_dialogueManager = dialogue.GetComponent<Dialogue_Manager>();

    if (m_dialogueManager != null) {
      initialDone = true;
      isInGuide = false;
      isInShop = false;
      isInCGMemories = false;
      isInQuest = false;
      m_dialogue.SetActive(false);
    } else {
      Debug.Log("Initial DialogueSystem Failed");
    }
  }

  public void InitialDialogueSwitchObject(Dialogue_SwitchEnableObject d_SwitchEnableObject) {
    m_SwitchEnableObject = d_SwitchEnableObject;
  }

  /// <summary>
  /// The owner must call this every frame for rewards to appear. ShowDialogueRewardContent builds
  /// and shows the text, then InitialRewardAfterDialogue clears both flags so the display fires
  /// once.
  /// </summary>
  public void Update() {
    if (isEndDialogue && isReceiveReward) {
      ShowDialogueRewardContent();
      InitialRewardAfterDialogue();
    }
  }

  public void ClearDialogueContent() {
    m_dialogueManager.ClearDialogueContent();
  }

  /// <summary>
  /// The manager receives dialogueID + 1; StartDialogue(5) asks it for 6. If the manager refuses,
  /// this returns false and changes nothing. NPC expressions are cleared only when no dialogue is
  /// active, so a dialogue chained from ResetWhenEndDialogue keeps them.
  /// </summary>
  public bool StartDialogue(int dialogueID) {
    if (m_dialogueManager.StartDialogue(dialogueID + 1)) {
      isEndDialogue = false;
      m_dialogue.SetActive(true);

      if (!isActiveDialogue) {
        m_dialogueManager.ClearNpcExpression();
      }

      isActiveDialogue = true;

      if(m_SwitchEnableObject != null)
        m_SwitchEnableObject.OpenOrCloseMainSceneMainButtons(false);

      return true;
    }

    return false;
  }

  /// <summary>
  /// Runs DelayDialogue on the application's coroutine host because this class is not a
  /// MonoBehaviour; the caller gets no success result.
  /// </summary>
  public void StartDialogueWithDelay(int dialogueID)
  {
    SWDApplication.instance.StartCoroutine(DelayDialogue(dialogueID));
  }
  
  /// <summary>
  /// Repeats the steps of StartDialogue after a 0.4 second wait, including the +1 offset on the ID.
  /// </summary>
  public IEnumerator DelayDialogue(int dialogueID)
  {
    yield return new WaitForSeconds(0.4f);

    if (m_dialogueManager.StartDialogue(dialogueID + 1))
    {
      isEndDialogue = false;
      m_dialogue.SetActive(true);

      if (!isActiveDialogue)
      {
        m_dialogueManager.ClearNpcExpression();
      }

      isActiveDialogue = true;

      if(m_SwitchEnableObject != null)
        m_SwitchEnableObject.OpenOrCloseMainSceneMainButtons(false);
    }
    
  }

  /// <summary>
  /// Only starts the manager's mask fade-out; no state in this class is reset here.
  /// </summary>
  public void EndDialogue() {
    m_dialogueManager.EndMaskFadeOut();
  }

  public void ResetWhenEndDialogue() {
    // The avatar is shown everywhere except on Star_LeisureMap outside a shop; both branches set
    // the same camera, position and scale.
    if (!Application.loadedLevelName.Equals("Star_LeisureMap") || SWDApplication.instance.dialogueSystem.isInShop) {
      SWDApplication.instance.avatarSystem.SetAvatarCameraActive(true);
      SWDApplication.instance.avatarSystem.SetAvatarActive(true);
      SWDApplication.instance.avatarSystem.SetAvatarPosition(0, 0.6f);
      SWDApplication.instance.avatarSystem.SetAvatarPosition(1, -1.66f);
      SWDApplication.instance.avatarSystem.SetAvatarScale(new Vector3(1.5f, 1.5f, 1f));
    } else {
      SWDApplication.instance.avatarSystem.SetAvatarCameraActive(true);
      SWDApplication.instance.avatarSystem.SetAvatarActive(false);
      SWDApplication.instance.avatarSystem.SetAvatarPosition(0, 0.6f);
      SWDApplication.instance.avatarSystem.SetAvatarPosition(1, -1.66f);
      SWDApplication.instance.avatarSystem.SetAvatarScale(new Vector3(1.5f, 1.5f, 1f));
    }

    triggerType = TriggerType.TriggerType_None;
    m_dialogue.SetActive(false);
    // Arms the reward display in Update; if a reward was already received, it appears on the next
    // frame.
    isEndDialogue = true;

    SWDApplication.instance.soundSetting.PlayDefaultBGM();
    
    // BGM volume is restored from the account setting only when the global BGM switch equals 1.
    if(SWDApplication.instance.gsScript.GlobalGetInt(ENUM_GlobalPrefsInt.SystemSoundBGM) == 1) {
      SWDApplication.instance.soundSetting.SetBGMVolumeFromAudioSource(SWDApplication.instance.gsScript.AccountGetFloat(ENUM_GlobalPrefsFloat.SystemSoundBGMVolume));
    }
    
    if(SWDApplication.instance.noticeSystem.friendHelpUI != null) {
      SWDApplication.instance.noticeSystem.friendHelpUI.CloseWorkUI();
    }
    
    // When CG memories has a next dialogue (> 0), that dialogue starts and the method returns
    // before the flags below are cleared and the main buttons restored, so the session continues
    // as one dialogue.
    if(isInCGMemories) {
      int nextDialogue = SWDApplication.instance.cgmemoriesSystem.GetNextDialogue();
      if(nextDialogue > 0) {
        SWDApplication.instance.dialogueSystem.StartDialogue(nextDialogue);
        return;
      }
    }
    
    if(SWDApplication.instance.dialogueSystem.isInCGMemories) {
      SWDApplication.instance.cgmemoriesSystem.OpenOrCloseCGPanel(true);
    }
    
    if(isInCGMemories) {
      SWDApplication.instance.dialogueSystem.m_SwitchEnableObject.OpenOrCloseMainSceneFunctionUI(Dialogue_SwitchEnableObject.UIType.UI_ArtsState, true);
    }
    
    // Reached only when no chained dialogue started; clears the session state and re-enables the
    // main buttons.
    isActiveDialogue = false;
    isInQuest = false;
    isQuestDialogue = false;
    
    if(m_SwitchEnableObject != null)
      m_SwitchEnableObject.OpenOrCloseMainSceneMainButtons(true);

    isInGuide = false;
    
    if(SWDApplication.instance.questSystem.m_QuestManager != null) {
      SWDApplication.instance.questSystem.m_QuestManager.SetupQuestButtons();
    }
  }

  public void SwitchEnableSkipButton(bool enable) {
    m_dialogueManager.skipButton.SetActive(enable);
  }

  public void InitialRewardAfterDialogue() {
    emAddAbilityType = ENUM_AbilityType.ENUM_AbilityType_Empty;
    iAddAbilityValue = 0;
    iAddFavorabilityNpc = 0;
    iAddFavorabilityValue = 0;
    iReward = 0;
    isEndDialogue = false;
    isReceiveReward = false;
  }

  /// <summary>
  /// Stores the reward and sets isReceiveReward; the display waits in Update until the dialogue has
  /// also ended. Also resets the event system's recent event ID.
  /// </summary>
  public void SetRewardAfterDialogue(ENUM_AbilityType abilityType, int abilityValue, int NPCID, int NPCValue, int reward) {
    emAddAbilityType = abilityType;
    iAddAbilityValue = abilityValue;
    iAddFavorabilityNpc = NPCID;
    iAddFavorabilityValue = NPCValue;
    iReward = reward;
    isReceiveReward = true;

    SWDApplication.instance.eventSystem.ResetRecentEventID();

    Debug.LogWarning("Received RewardAfterDialogue : " + abilityType + " : " + abilityValue + " : " + NPCID + " : " + NPCValue + " : " + reward);
  }

  /// <summary>
  /// Builds one line joined by double spaces: the ability change, then NPC favorability, then
  /// reward items wrapped in sentence 1512. Positive values get an explicit "+", and negatives keep
  /// the "-" from ToString, so 5 gives "word +5" and -3 gives "word -3". A zero ability value adds
  /// nothing. If the line ends up empty, the event notice is checked instead, so the notice shows
  /// here only when there is no reward text.
  /// </summary>
  private void ShowDialogueRewardContent() {
    isEndDialogue = false;

    string abilityContent = string.Empty;
    if (iAddAbilityValue != 0) {
      if (iAddAbilityValue > 0) {
        abilityContent = S_Ability.GetAbilityWord(emAddAbilityType) + " +" + iAddAbilityValue.ToString();
      } else {
        abilityContent = S_Ability.GetAbilityWord(emAddAbilityType) + " " + iAddAbilityValue.ToString();
      }
    }

    // Favorability text appears whenever the NPC ID resolves to data, even if the value is 0.
    S_NpcData_Tmp npcData = GameDataDB.NpcDataDB.GetData(iAddFavorabilityNpc);

    if (npcData != null) {
      string temp = string.Format(SentenceManager.GetSystemSentence(9104), iAddFavorabilityValue.ToString());

      if (iAddFavorabilityValue > 0) {
        temp = string.Format(SentenceManager.GetSystemSentence(9104), "+" + iAddFavorabilityValue.ToString());
      }

      if (string.IsNullOrEmpty(abilityContent)) {
        abilityContent = npcData.ArtsName + temp;
      } else {
        abilityContent = abilityContent + "  " + npcData.ArtsName + temp;
      }
    }

    S_Reward_Tmp rewardData = GameDataDB.RewardDB.GetData(iReward);

    if (rewardData != null) {
      string getRewardText = string.Empty;

      // Reward parts come in this order: clothes (nonzero GUID), money, diamonds, AP, experience
      // prefixed with its savvy word, then the item as name "x" count. Money, diamonds, AP,
      // experience and item are added only when their amount is positive, and clothes and item
      // also need their lookup to succeed.
      if (rewardData.ClothesGUID != 0) {
        S_Clothes_Tmp clothesTmp = GameDataDB.ClothesDB.GetData(rewardData.ClothesGUID);

        if (clothesTmp != null) {
          string temp = clothesTmp.Name;

          if (string.IsNullOrEmpty(getRewardText)) {
            getRewardText += temp;
          } else {
            getRewardText = getRewardText + "  " + temp;
          }
        }
      }

      if (rewardData.Money > 0) {
        string temp = string.Format(SentenceManager.GetSystemSentence(13001), rewardData.Money.ToString());

        if (string.IsNullOrEmpty(getRewardText)) {
          getRewardText += temp;
        } else {
          getRewardText = getRewardText + "  " + temp;
        }
      }

      if (rewardData.Diamond > 0) {
        string temp = string.Format(SentenceManager.GetSystemSentence(13002), rewardData.Diamond.ToString());

        if (string.IsNullOrEmpty(getRewardText)) {
          getRewardText += temp;
        } else {
          getRewardText = getRewardText + "  " + temp;
        }
      }

      if (rewardData.AP > 0) {
        string temp = string.Format(SentenceManager.GetSystemSentence(13003), rewardData.AP.ToString());

        if (string.IsNullOrEmpty(getRewardText)) {
          getRewardText += temp;
        } else {
          getRewardText = getRewardText + "  " + temp;
        }
      }

      if (rewardData.Exp > 0) {
        string temp = string.Format(SentenceManager.GetSystemSentence(13004), rewardData.Exp.ToString());

        if (string.IsNullOrEmpty(getRewardText)) {
          getRewardText = getRewardText + S_Savvy.GetSavvyWord(rewardData.ExpType) + temp;
        } else {
          getRewardText = getRewardText + "  " + S_Savvy.GetSavvyWord(rewardData.ExpType) + temp;
        }
      }

      if (rewardData.ItemCount > 0) {
        S_Item_Tmp itemTmp = GameDataDB.ItemDB.GetData(rewardData.ItemGUID);

        if (itemTmp != null) {
          if (string.IsNullOrEmpty(getRewardText)) {
            getRewardText = getRewardText + itemTmp.Name + "x" + rewardData.ItemCount.ToString();
          } else {
            getRewardText = getRewardText + "  " + itemTmp.Name + "x" + rewardData.ItemCount.ToString();
          }
        }
      }

      // Sentence 1512 is applied even when every part was skipped, so any reward row that is found
      // adds text.
      string getReward = string.Format(SentenceManager.GetSystemSentence(1512), getRewardText);

      if (string.IsNullOrEmpty(abilityContent)) {
        abilityContent += getReward;
      } else {
        abilityContent = abilityContent + "  " + getReward;
      }
    }

    if (!string.IsNullOrEmpty(abilityContent)) {
      SWDApplication.instance.ShowAbilityChange(abilityContent, null, null);
    } else {
      CheckGetEventNotice();
    }

    Debug.LogWarning("ShowDialogueRewardContent : " + abilityContent);
  }

  /// <summary>
  /// The event ID is recorded even when the event has no dialogue; only a nonzero dialogue ID arms
  /// HasSpeakEvent.
  /// </summary>
  public void ReceiveSpeakEvent(S_Event_Tmp eventTmp) {
    speakEventID = eventTmp.GetGUID();
    eventDialogueID = eventTmp.DialogueGUID;

    SWDApplication.UniWarningDebug(" 收到對話事件 : " + speakEventID + " 對話編號 : " + eventDialogueID);

    if (eventDialogueID == 0) return;

    HasSpeakEvent = true;
  }

  /// <summary>
  /// Starts the pending dialogue at most once and disarms it whether or not it started.
  /// MustActNoticeEvent is zeroed on every call, pending or not.
  /// </summary>
  public bool ExecuteSpeakEvent() {
    bool isStartDialogueOK = false;

    if (HasSpeakEvent) {
      isStartDialogueOK = StartDialogue(eventDialogueID);
      HasSpeakEvent = false;
      eventDialogueID = 0;
    }

    JsonSlot_Notice.MustActNoticeEvent = 0;

    return isStartDialogueOK;
  }

  /// <summary>
  /// Clears speakEventID only when the event exists and has no notice (GiveNoticeGUID &lt;= 0);
  /// otherwise the ID is kept so CheckGetEventNotice can show its notice.
  /// </summary>
  public void ResetSpeakEventID() {
    S_Event_Tmp eventTmp = GameDataDB.EventDB.GetData(SWDApplication.instance.dialogueSystem.speakEventID);

    if (eventTmp != null) {
      if (eventTmp.GiveNoticeGUID <= 0) { // Event沒有配通知
        speakEventID = 0;
      }
    }
  }

  /// <summary>
  /// Schedules the notice with a 0.5 second delay and clears speakEventID so the notice is shown
  /// once. With no event or no notice, the ID is left unchanged.
  /// </summary>
  public void CheckGetEventNotice() {
    S_Event_Tmp eventTmp = GameDataDB.EventDB.GetData(speakEventID);

    if (eventTmp != null) {
      S_Notice_Tmp noticeTmp = GameDataDB.NoticeDB.GetData(eventTmp.GiveNoticeGUID);

      if (noticeTmp != null) {
        string noticeContent = string.Format(SentenceManager.GetSystemSentence(1511), noticeTmp.Name);
        SWDApplication.instance.StartCoroutine(ShowGetEventNotice(noticeContent));
        speakEventID = 0;
      }
    }
  }

  private IEnumerator ShowGetEventNotice(string str) {
    yield return new WaitForSeconds(0.5f);
    SWDApplication.instance.ShowAbilityChange(str, null, null);
  }

  public S_Dialogue_Tmp GetDialogueTmp(int guid) {
    S_Dialogue_Tmp temp = GameDataDB.DialogueDB.GetData(guid);
    return temp;
  }

  public void SetDialogueMaskColor(int alphaValue) {
    m_dialogueManager.AdjustMaskAlpha(alphaValue);
  }
}
