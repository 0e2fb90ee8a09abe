/*
 * Drives the client side of a dating feature. It keeps the player's choice of target, map and
 * gift, mirrors the server's date record and its state, and opens or tears down one LoveDateUI
 * instance whose LoveDate_Manager the selection methods drive. SyncDateData has to run before any
 * timing method, because it sets the end time that GetDateRemainTime, GetDateRemainTimeString and
 * StartDate measure against; until then endTime holds DateTime's default. StartDate dispatches on
 * the server state to the opening dialogue, a topic dialogue, the tarot game or settlement, and
 * results go back through JsonSlot_Date. Each NPC's invite map is saved in user prefs and wiped
 * when a date finishes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LoveDateSystem {
    public int selectTargetGUID { get; private set; }

    /// <summary>
    /// SelectTarget reads this to decide whether the map comes from the NPC's saved invite scene or
    /// from the player's own pick.
    /// </summary>
    public bool npcInvite { get; set; }

    public int selectMapGUID { get; private set; }

    public int selectGiftGUID { get; private set; }

    public bool isLoveDating { get; set; }

    public bool isDateProcessing { get; set; }

    public bool isTopciFinish { get; set; }

    public bool isTarotGame { get; set; }

    public bool isEndDating { get; set; }

    public int topicDialogueGUID { get; set; }

    public int selectDialogueOption { get; set; }

    public ENUM_DateStateType currentState { get; set; }

    /// <summary>
    /// m_UI and m_Manager are replaced together by the Add methods and nulled together by
    /// RemoveLoveDateUI. SelectTarget, SelectMap, SelectGift and the Show methods use m_Manager
    /// without a null check, so a UI must be open before they are called.
    /// </summary>
    public GameObject m_UI;
    public LoveDate_Manager m_Manager;
    /// <summary>
    /// Server-side date record, replaced whole by SyncDateData; this starting instance lets state
    /// checks run before the first sync.
    /// </summary>
    public S_DateData m_DateData;

    public LoveDateSystem() {
        selectTargetGUID = 0;
        npcInvite = false;
        selectMapGUID = 0;
        selectGiftGUID = 0;
        isLoveDating = false;
        isDateProcessing = false;
        isTopciFinish = false;
        isTarotGame = false;
        isEndDating = false;
        selectDialogueOption = 0;
        currentState = ENUM_DateStateType.ENUM_DateStateType_Wait;
        dateFavor = 0;
        m_DateData = new S_DateData();
    }

    /// <summary>
    /// endTime is server time plus the server's remaining seconds at the last sync, and every
    /// remaining-time value counts down toward it. startDialouge and endDialogue hold the opening
    /// and closing dialogues picked by StartDate.
    /// </summary>
    private DateTime endTime = new DateTime();
    private int startDialouge = 0;
    private int endDialogue = 0;
    /// <summary>
    /// Favor values reported at the end of the date and stored by EndLoveDateDialogue.
    /// </summary>
    public int dateFavor { get; private set; }
    public int presentFavor { get; private set; }

    /// <summary>
    /// Stores the server's record and re-anchors endTime on the current server clock; for example,
    /// iSecond 1500 puts the end 25 minutes after this call.
    /// </summary>
    public void SyncDateData(S_DateData datedata) {
        SWDApplication.UniWarningDebug(" 同步心跳約會資料");
        m_DateData = datedata;
        endTime = S_Tools.GetServerDateTime().AddSeconds(m_DateData.iSecond);

        // 初始化本地端的變數
        if (m_DateData.emState == ENUM_DateStateType.ENUM_DateStateType_Wait) {
            // In the waiting state, local choices and progress flags are cleared so a new date
            // starts from nothing. endDialogue is cleared too, so EndLoveDateDialogue falls back
            // to the NPC's default ending.
            selectTargetGUID = 0;
            npcInvite = false;
            selectMapGUID = 0;
            selectGiftGUID = 0;
            isLoveDating = false;
            isDateProcessing = false;
            isTopciFinish = false;
            isTarotGame = false;
            isEndDating = false;
            selectDialogueOption = 0;
            endDialogue = 0;
        }

        //  心動值計算後，清除Npc邀約場景
        if (m_DateData.emState == ENUM_DateStateType.ENUM_DateStateType_Finish) {
            // After a finished date, every NPC's saved invite scene is set to 0. SelectTarget
            // reads 0 as no saved map, so the next invite rolls a new random map.
            SortedDictionary<string, S_NpcLoveDate_Tmp> npcList = GameDataDB.NpcLoveDateDB.GetDataDictionary();

            foreach (KeyValuePair<string, S_NpcLoveDate_Tmp> item in npcList) {
                // SelectTarget builds the same key (invite-scene prefix plus NPC GUID, passed
                // through GetRoleIDCombinationKey), so both places must stay in step.
                string timeString = SWDApplication.instance.gsScript.GetRoleIDCombinationKey(ENUM_RolePrefsInt.LoveDateNpcInviteScene_.ToString() + item.Value.GUID);
                SWDApplication.instance.gsScript.SaveUserPrefInt(timeString, 0);
            }
        }

        SWDApplication.UniWarningDebug("emState = " + m_DateData.emState);
    }

    /// <summary>
    /// Opens the setup screen, first removing any open UI so that only one instance exists. From
    /// the Go state onward (by enum order) it reopens the gift picker; before Go it clears the
    /// target, map and gift choices. Unlike the other two Add methods, it also hides the avatar and
    /// clears dialogue content, and RemoveLoveDateUI shows the avatar again.
    /// </summary>
    public void AddLoveDateUI() {
        if (m_UI != null) {
            RemoveLoveDateUI();
        }

        SWDApplication.instance.dialogueSystem.m_dialogue.SetActive(true);
        GameObject prefabUI = ResourceManager.Instance.GetGameObjectPrefab("LoveDateUI");
        m_UI = UnityEngine.Object.Instantiate(prefabUI) as GameObject;

        // A failed instantiate or a missing manager logs an error and returns before any window is
        // opened.
        if (m_UI == null) {
            SWDApplication.UniErrorDebug("LoveDateUI Null");
            return;
        }

        m_Manager = m_UI.GetComponent<LoveDate_Manager>();

        if (m_Manager == null) {
            SWDApplication.UniErrorDebug("LoveDate_Manager Null");
            return;
        }

        m_Manager.OpenDateSettingWindows();

        if (m_DateData.emState >= ENUM_DateStateType.ENUM_DateStateType_Go) {
            m_Manager.OpenGiftSelectUI();
        }
        else {
            selectTargetGUID = 0;
            selectMapGUID = 0;
            selectGiftGUID = 0;
        }

        SWDApplication.instance.avatarSystem.SetAvatarActive(false);
        SWDApplication.instance.dialogueSystem.ClearDialogueContent();
    }

    /// <summary>
    /// Same open sequence as AddLoveDateUI, but it shows the game window and leaves the avatar and
    /// dialogue content as they are.
    /// </summary>
    public void AddLoveDateGame() {
        if (m_UI != null) {
            RemoveLoveDateUI();
        }

        SWDApplication.instance.dialogueSystem.m_dialogue.SetActive(true);
        GameObject prefabUI = ResourceManager.Instance.GetGameObjectPrefab("LoveDateUI");
        m_UI = UnityEngine.Object.Instantiate(prefabUI) as GameObject;

        if (m_UI == null) {
            SWDApplication.UniErrorDebug("LoveDateUI Null");
            return;
        }

        m_Manager = m_UI.GetComponent<LoveDate_Manager>();

        if (m_Manager == null) {
            SWDApplication.UniErrorDebug("LoveDate_Manager Null");
            return;
        }

        m_Manager.OpenDateGameWindows();
    }

    /// <summary>
    /// Same open sequence again, this time showing the result text window.
    /// </summary>
    public void AddLoveDateResultString() {
        if (m_UI != null) {
            RemoveLoveDateUI();
        }

        SWDApplication.instance.dialogueSystem.m_dialogue.SetActive(true);
        GameObject prefabUI = ResourceManager.Instance.GetGameObjectPrefab("LoveDateUI");
        m_UI = UnityEngine.Object.Instantiate(prefabUI) as GameObject;

        if (m_UI == null) {
            SWDApplication.UniErrorDebug("LoveDateUI Null");
            return;
        }

        m_Manager = m_UI.GetComponent<LoveDate_Manager>();

        if (m_Manager == null) {
            SWDApplication.UniErrorDebug("LoveDate_Manager Null");
            return;
        }

        m_Manager.OpenResultStringWindows();
    }

    /// <summary>
    /// Called by every Add method before it instantiates, so only one LoveDateUI is alive at a
    /// time. It hides the dialogue object and shows the avatar again.
    /// </summary>
    public void RemoveLoveDateUI() {
        SWDApplication.instance.dialogueSystem.m_dialogue.SetActive(false);
        UnityEngine.Object.DestroyObject(m_UI);
        m_UI = null;
        m_Manager = null;
        SWDApplication.instance.avatarSystem.SetAvatarActive(true);
    }

    /// <summary>
    /// Records the chosen NPC. With initiativeInvite, the player is asked to confirm a date at the
    /// NPC's saved invite map. Without it, npcInvite decides between letting the player pick a map
    /// (map prompt shown, collider off) and silently using the saved invite map; either way the
    /// target info panel is then filled.
    /// </summary>
    public void SelectTarget(int id, bool initiativeInvite) {
        selectTargetGUID = id;

        if (initiativeInvite == true) {
            m_Manager.foreCollider.SetActive(true);
            string inviteSceneString = SWDApplication.instance.gsScript.GetRoleIDCombinationKey(ENUM_RolePrefsInt.LoveDateNpcInviteScene_.ToString() + selectTargetGUID);
            selectMapGUID = SWDApplication.instance.gsScript.LoadUserPrefInt(inviteSceneString);

            // 0 means no saved map, so a random one is taken from the map list and saved. Repeat
            // calls for this NPC then reuse that map until a finished date clears it.
            if (selectMapGUID == 0) {
                selectMapGUID = m_Manager.mapList.GetRandom();
                SWDApplication.instance.gsScript.SaveUserPrefInt(inviteSceneString, selectMapGUID);
            }

            string content = string.Format(SentenceManager.GetSystemSentence(20003), GameDataDB.NpcDataDB.GetData(selectTargetGUID).ArtsName, GameDataDB.SceneDB.GetData(selectMapGUID).Name);
            ShowConfirmWindows(LoveDateConfirmType.TargetInvite, content);
        }
        else {
            if (npcInvite == false) {
                m_Manager.foreCollider.SetActive(false);
                m_Manager.selectMapString.SetActive(true);
            }
            else {
                // Same saved-map lookup as the initiative branch, but with no confirmation window.
                string inviteSceneString = SWDApplication.instance.gsScript.GetRoleIDCombinationKey(ENUM_RolePrefsInt.LoveDateNpcInviteScene_.ToString() + selectTargetGUID);
                selectMapGUID = SWDApplication.instance.gsScript.LoadUserPrefInt(inviteSceneString);

                if (selectMapGUID == 0) {
                    selectMapGUID = m_Manager.mapList.GetRandom();
                    SWDApplication.instance.gsScript.SaveUserPrefInt(inviteSceneString, selectMapGUID);
                }

                m_Manager.foreCollider.SetActive(true);
                m_Manager.selectMapString.SetActive(false);
            }

            m_Manager.targetInfo.SetTargetInfo(selectTargetGUID);
        }
    }

    /// <summary>
    /// Records the player's map pick and asks for confirmation with system sentence 20004, filled
    /// with the NPC and scene names.
    /// </summary>
    public void SelectMap(int id) {
        selectMapGUID = id;
        string content = string.Format(SentenceManager.GetSystemSentence(20004), GameDataDB.NpcDataDB.GetData(selectTargetGUID).ArtsName, GameDataDB.SceneDB.GetData(selectMapGUID).Name);
        ShowConfirmWindows(LoveDateConfirmType.Map, content);
    }

    /// <summary>
    /// The id is stored before the item lookup, so an unknown id still becomes selectGiftGUID but
    /// shows no confirmation.
    /// </summary>
    public void SelectGift(int id) {
        selectGiftGUID = id;
        S_Item_Tmp itemData = GameDataDB.ItemDB.GetData(selectGiftGUID);

        if (itemData == null) {
            return;
        }

        string content = string.Format(SentenceManager.GetSystemSentence(20012), itemData.Name);
        ShowConfirmWindows(LoveDateConfirmType.AcceptGift, content);
    }

    /// <summary>
    /// Each Refresh method passes the highlighted id to its matching list and does nothing while no
    /// UI is open.
    /// </summary>
    public void RefreshTargetSelectStatus(int id) {
        if (m_Manager == null) {
            return;
        }

        m_Manager.targetItemList.RefreshSelectStatus(id);
    }

    public void RefreshMapSelectStatus(int id) {
        if (m_Manager == null) {
            return;
        }

        m_Manager.mapList.RefreshSelectStatus(id);
    }

    public void RefreshGiftSelectStatus(int id) {
        if (m_Manager == null) {
            return;
        }

        m_Manager.giftList.RefreshSelectStatus(id);
    }

    /// <summary>
    /// Both windows go through the manager's confirmWindow, tagged with the confirm type.
    /// </summary>
    public void ShowConfirmWindows(LoveDateConfirmType type, string content) {
        m_Manager.confirmWindow.SetConfirmContent(type, content);
    }

    public void ShowOkWindows(LoveDateConfirmType type, string content) {
        m_Manager.confirmWindow.SetOkContent(type, content);
    }

    public void UpdateTargetDateInfo() {
        if (m_Manager != null) {
            m_Manager.targetInfo.ShowDateInfo();
        }
    }

    /// <summary>
    /// Seconds left until endTime, truncated toward zero; the value is negative once the end has
    /// passed.
    /// </summary>
    public int GetDateRemainTime() {
        int timeSpan = (int)endTime.Subtract(S_Tools.GetServerDateTime()).TotalSeconds;
        return timeSpan;
    }

    /// <summary>
    /// Formats the remaining time as two-digit minutes and seconds: 754 s gives 12 and 34, so
    /// "12:34", and 65 s gives "01:05". Minutes are not capped at 59, so 3700 s gives "61:40".
    /// </summary>
    public string GetDateRemainTimeString() {
        string remainTimeString = string.Empty;
        int timeSpan = (int)endTime.Subtract(S_Tools.GetServerDateTime()).TotalSeconds;
        int min = timeSpan / 60;
        string minString = min.ToString();

        if (min < 10) {
            minString = "0" + min.ToString();
        }

        int sec = timeSpan % 60;
        string secString = sec.ToString();

        if (sec < 10) {
            secString = "0" + sec.ToString();
        }

        remainTimeString = minString + ":" + secString;

        // An expired timer, or any state other than Go, yields an empty string, so the text
        // appears only during the Go countdown.
        if (timeSpan <= 0 || m_DateData.emState != ENUM_DateStateType.ENUM_DateStateType_Go) {
            return string.Empty;
        }

        return remainTimeString;
    }

    /// <summary>
    /// Counts the NPCs in NpcLoveDateDB for which the role system reports an invite.
    /// </summary>
    public int GetNpcInviteCount() {
        SortedDictionary<string, S_NpcLoveDate_Tmp> npcList = GameDataDB.NpcLoveDateDB.GetDataDictionary();
        int count = 0;

        foreach (KeyValuePair<string, S_NpcLoveDate_Tmp> item in npcList) {
            if (SWDApplication.instance.roleSystem.CheckNpcInvite(item.Value.GUID) == true) {
                count++;
            }
        }

        return count;
    }

    /// <summary>
    /// Gives the date's scene only while a date is in progress; the waiting, finished, missed and
    /// present states give 0.
    /// </summary>
    public int GetLoveDataSceneID() {
        // 不在進行状态中，返回0
        if (m_DateData.emState == ENUM_DateStateType.ENUM_DateStateType_Wait ||
            m_DateData.emState == ENUM_DateStateType.ENUM_DateStateType_Finish ||
            m_DateData.emState == ENUM_DateStateType.ENUM_DateStateType_Miss ||
            m_DateData.emState == ENUM_DateStateType.ENUM_DateStateType_Present) {
                return 0;
        }

        if (m_DateData == null) {
            return 0;
        }

        return m_DateData.iSceneID;
    }

    /// <summary>
    /// 約會開始，傳入要開始自動演戲的SceneID
    /// 約會情境連動
    /// </summary>
    /// <param name="sceneID">要開始的SceneID</param>
    /// <returns></returns>
    public bool StartDate(int sceneID) {
        // 不在進行状态中，返回false
        if (m_DateData.emState == ENUM_DateStateType.ENUM_DateStateType_Wait ||
            m_DateData.emState == ENUM_DateStateType.ENUM_DateStateType_Finish ||
            m_DateData.emState == ENUM_DateStateType.ENUM_DateStateType_Miss ||
            m_DateData.emState == ENUM_DateStateType.ENUM_DateStateType_Present) {
            return false;
        }

        // SceneID和约会状态进行状态中的SceneID不同，返回false
        if(sceneID != m_DateData.iSceneID) {
            // Only the scene recorded for the date can run it, so entering any other scene returns
            // false.
            return false;
        }

        S_NpcLoveDate_Tmp npcData = GameDataDB.NpcLoveDateDB.GetData(m_DateData.iHeroID);
        if (npcData == null) {
            return false;
        }

        // Past the checks, the date is marked as processing and dialogue skipping is turned off
        // before any state branch runs.
        isDateProcessing = true;
        SWDApplication.instance.dialogueSystem.SwitchEnableSkipButton(false);

        if (m_DateData.emState == ENUM_DateStateType.ENUM_DateStateType_Go) {
            // Entering from Go first reports to the server with a zero topic and a zero result.
            JsonSlot_Date.Dating(0, 0);

            // The dialogue pair depends on time left: 1200 s or more uses pair 1/4, 600 s or less
            // uses pair 3/6, and anything between uses pair 2/5. For example, with 900 s left it
            // starts DialogueGUID_2 and keeps DialogueGUID_5 for EndLoveDateDialogue.
            int timeSpan = (int)endTime.Subtract(S_Tools.GetServerDateTime()).TotalSeconds;
            startDialouge = npcData.DialogueGUID_2;
            endDialogue = npcData.DialogueGUID_5;

            if (timeSpan >= 1200) {
                startDialouge = npcData.DialogueGUID_1;
                endDialogue = npcData.DialogueGUID_4;
            }
            else if (timeSpan <= 600) {
                startDialouge = npcData.DialogueGUID_3;
                endDialogue = npcData.DialogueGUID_6;
            }

            SWDApplication.instance.dialogueSystem.StartDialogue(startDialouge);
        }
        else if (m_DateData.emState == ENUM_DateStateType.ENUM_DateStateType_Dating) {
            // Later states resume their step: Dating opens a topic dialogue, DatingTalk starts the
            // tarot game, and DatingGame asks the server to settle.
            StartTopicDialogue();
        }
        else if (m_DateData.emState == ENUM_DateStateType.ENUM_DateStateType_DatingTalk) {
            StartTarotGame();
        }
        else if (m_DateData.emState == ENUM_DateStateType.ENUM_DateStateType_DatingGame) {
            JsonSlot_Date.Settle();
        }

        // Returns true for every active state whose scene and NPC data match, whichever branch
        // ran.
        return true;
    }

    /// <summary>
    /// Picks a topic from the NPC's range and plays its dialogue. Unity's integer Random.Range
    /// excludes the upper bound, so EndNumber itself is never chosen. The dialogue GUID is kept for
    /// SendTopicResult; a missing topic leaves the previous value in place.
    /// </summary>
    public void StartTopicDialogue() {
        S_NpcLoveDate_Tmp npcData = GameDataDB.NpcLoveDateDB.GetData(m_DateData.iHeroID);
        if (npcData == null) {
            return;
        }

        int topicID = UnityEngine.Random.Range(npcData.BeginNumber, npcData.EndNumber);
        S_TopicLoveDate_Tmp topicData = GameDataDB.TopicLoveDateDB.GetData(topicID);

        if (topicData != null) {
            SWDApplication.instance.dialogueSystem.StartDialogue(topicData.DialogueGUID);
            topicDialogueGUID = topicData.DialogueGUID;
        }
    }

    /// <summary>
    /// Reports the player's answer for the current topic dialogue to the server.
    /// </summary>
    public void SendTopicResult(int topicIndex) {
        JsonSlot_Date.Dating(topicDialogueGUID, topicIndex);
    }

    /// <summary>
    /// Flags the tarot game as running and plays its fixed opening dialogue.
    /// </summary>
    public void StartTarotGame() {
        isTarotGame = true;
        SWDApplication.instance.dialogueSystem.StartDialogue(100800);
    }

    /// <summary>
    /// Plays one of three outcome dialogues by score (2 or less, 3 to 5, above 5); for example, a
    /// score of 4 plays 100820. It then restarts the date scene's music when the scene record
    /// exists.
    /// </summary>
    public void EndTarotGame(int totalScore) {
        isTarotGame = false;

        if (totalScore <= 2) {
            SWDApplication.instance.dialogueSystem.StartDialogue(100830);
        }
        else if (totalScore > 2 && totalScore <= 5) {
            SWDApplication.instance.dialogueSystem.StartDialogue(100820);
        }
        else if (totalScore > 5) {
            SWDApplication.instance.dialogueSystem.StartDialogue(100810);
        }

        S_Scene_Tmp sceneData = GameDataDB.SceneDB.GetData(m_DateData.iSceneID);

        if(sceneData != null) {
            SWDApplication.instance.soundSetting.SetSoundAndPlay(sceneData.MusicName, true);
        }
    }

    /// <summary>
    /// Sends the tarot success count as the result, with 0 in the topic slot.
    /// </summary>
    public void SendTarotGameResult(int successCount) {
        JsonSlot_Date.Dating(0, successCount);
    }

    /// <summary>
    /// Stores both favor values, then plays the closing dialogue StartDate chose. That dialogue is
    /// used once and reset to 0; when none is pending, the NPC's DialogueGUID_5 plays instead.
    /// </summary>
    public void EndLoveDateDialogue(int iDateFavor, int iPresentFavor) {
        dateFavor = iDateFavor;
        presentFavor = iPresentFavor;
        S_NpcLoveDate_Tmp npcData = GameDataDB.NpcLoveDateDB.GetData(m_DateData.iHeroID);

        if(endDialogue != 0) {
            SWDApplication.instance.dialogueSystem.StartDialogue(endDialogue);
            endDialogue = 0;
        }
        else {
            SWDApplication.instance.dialogueSystem.StartDialogue(npcData.DialogueGUID_5);
        }
    }
}
