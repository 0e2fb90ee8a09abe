/*
 * A Unity button component whose inspector-set type picks what a click does for the currently
 * selected work or notice. A click passes unlock, outfit and cost checks, then either sends a
 * schedule or notice request, opens a confirm or count dialog whose callback sends it later, or
 * closes a finished result screen. Update polls static success flags on JsonSlot_Schedule and
 * JsonSlot_Notice and then hides the list and fills the score panel. The instance fields workID,
 * hasClick and m_NoticeEnforceExecuteTimes carry state from a click to its dialog callbacks and to
 * Update, and the static coolDown is shared by every instance.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Each button carries one instance. The type field decides which branches of OnEnable, Update and
/// OnClick run, so several instances with different types can sit in the same screen and react to
/// the same static flags.
/// </summary>
public class Work_ExcuteWorkOnClick : MonoBehaviour
{
    /// <summary>
    /// Work and notice variants come in pairs. ExcuteDone and ExcuteNoticeDone close a result
    /// screen. Agreement has no case in either switch of OnClick, so clicking it only starts the
    /// cooldown.
    /// </summary>
    public enum ExcuteType
    {
        Excute = 0,
        EnforceExcute = 1,
        ExcuteDone = 2,
        ExcuteNotice = 3,
        EnforceExcuteNotice = 4,
        ExcuteNoticeDone = 5,
        FriendHelp = 6,
        FriendHelpNotice = 7,
        Agreement = 8,
        QuickExcute = 9,
        QuickExcuteNotice = 10,
    }

    public ExcuteType type;
    public GameObject excuteInfoObject;
    public Work_ShowResult detectResultObject;
    /// <summary>
    /// Entries are addressed by position. The last entry is left out of the OnEnable loop and is
    /// hidden or shown on its own by Update and the ExcuteDone case. ExcuteDone() also indexes
    /// entries 0, 3 and 4, so that path needs at least five entries.
    /// </summary>
    public GameObject[] workListObjects;
    public GameObject gameStateParent;

    /// <summary>
    /// This is resolved once in Awake and may stay null. Every use checks it first.
    /// </summary>
    private Work_WorkExcuteInfo excuteInfo;
    /// <summary>
    /// OnClick sets this from the selected work or notice GUID. The dialog callbacks read it later,
    /// so a confirmed dialog acts on the id that was selected at click time.
    /// </summary>
    private int workID;
    /// <summary>
    /// This is set once a notice request has been sent or a dialog has been opened for one. Update
    /// closes the list on JsonSlot_Notice.ExcuteSuccess only while it is true, which keeps other
    /// instances from reacting to that static flag.
    /// </summary>
    private bool hasClick = false;

    /// <summary>
    /// This holds the run count chosen in a direct check dialog. It scales the diamond cost shown
    /// in the confirm window and is passed as the count to RunMoreNotice or MakeSchedules. For
    /// example, CostDiamond 4 with 3 runs shows 12.
    /// </summary>
    private int m_NoticeEnforceExecuteTimes = 1;

    [SerializeField]
    private SwitchGameobjectEnable m_sge;
    [SerializeField]
    private GameObject m_DirectCardGO;
    [SerializeField]
    private UILabel m_UILabSpend;

    [SerializeField]
    private Work_DirectCheck m_DirectCheck;

    [SerializeField]
    private Work_DirectCheckWork m_DirectCheckWork;

    // Use this for initialization
    private void Awake()
    {
        // When several instances with an info object wake, the last one to run Awake is the one
        // left as noticeSystem.scoreUI.
        if (excuteInfoObject != null)
            excuteInfo = excuteInfoObject.GetComponent<Work_WorkExcuteInfo>();
        if (excuteInfo != null)
            SWDApplication.instance.noticeSystem.scoreUI = excuteInfo;
    }

    /// <summary>
    /// This returns the direct card and spend label to their idle look, so the next enable starts
    /// from "x0".
    /// </summary>
    private void OnDisable()
    {
        if (this.m_DirectCardGO != null)
            this.m_DirectCardGO.SetActive(false);
        if (this.m_UILabSpend != null)
            this.m_UILabSpend.text = "x0";
        this.isEnable = false;
    }

    private void OnEnable()
    {
        // The enforce and friend-help buttons are gated on role level 3. Below that level the
        // first child BoxCollider, every child UISprite, the first child UILabel and the card
        // sprite are disabled, so the button can be neither seen nor clicked. At level 3 or above
        // all of them are enabled again. The object or one of its children must hold a
        // BoxCollider.
        if(type == ExcuteType.EnforceExcute
            || type == ExcuteType.EnforceExcuteNotice
            || type == ExcuteType.FriendHelp
            || type == ExcuteType.FriendHelpNotice)
        {
            if(SWDApplication.instance.roleSystem.GetRole_Level() < 3)
            {
                this.gameObject.GetComponentInChildren<BoxCollider>().enabled = false;
                foreach(var item in this.GetComponentsInChildren<UISprite>())
                {
                    item.enabled = false;
                }
                var t2 = this.GetComponentInChildren<UILabel>();
                if (t2 != null)
                    t2.enabled = false;
                if (this.m_DirectCardGO != null)
                    this.m_DirectCardGO.GetComponent<UISprite>().enabled = false;
                this.isEnable = false;
            }
            else
            {
                this.gameObject.GetComponentInChildren<BoxCollider>().enabled = true;
                foreach (var item in this.GetComponentsInChildren<UISprite>())
                {
                    item.enabled = true;
                }
                var t2 = this.GetComponentInChildren<UILabel>();
                if (t2 != null)
                    t2.enabled = true;
                if (this.m_DirectCardGO != null)
                    this.m_DirectCardGO.GetComponent<UISprite>().enabled = true;
                this.isEnable = true;
            }
        }
        // Quick buttons skip the level gate and always count as enabled.
        if(type == ExcuteType.QuickExcute
            || type == ExcuteType.QuickExcuteNotice)
        {
            this.isEnable = true;
        }
        // A done button leaves the list as it is; its click decides what to show.
        if (type == ExcuteType.ExcuteDone)
        {
            return;
        }

        // Every list entry except the last is turned back on. The last entry is handled by Update
        // and by the done paths.
        for (int i = 0; i < workListObjects.Length - 1; i++)
        {
            workListObjects[i].SetActive(true);
        }
    }

    // Update is called once per frame
    private void Update()
    {
        // Work buttons wait for JsonSlot_Schedule.scheduleSuccess, which OpenScoreUIForWork raises
        // 0.75 s after a request made here. Because the flag is static and cleared below, the
        // first matching instance whose Update runs consumes it.
        if (type == ExcuteType.Excute || type == ExcuteType.EnforceExcute || type == ExcuteType.QuickExcute)
        {
            if (JsonSlot_Schedule.scheduleSuccess)
            {
                workListObjects[workListObjects.Length - 1].SetActive(false);

                if (excuteInfo != null)
                {
                    // True goes to the panel for enforce or quick buttons, or when the selected
                    // work's Type is Train or Leisurely. A plain Excute button on a Wage work
                    // passes false. For example, Excute on a Train work still passes true, because
                    // the type test comes first in the OR chain.
                    if (type == ExcuteType.EnforceExcute || type == ExcuteType.QuickExcute || GameDataDB.WageEarnersDB.GetData(SWDApplication.instance.tempDataSystem.selectedWorkGUID).Type == ENUM_WageEarnersType.ENUM_WageEarnersType_Train
                        || GameDataDB.WageEarnersDB.GetData(SWDApplication.instance.tempDataSystem.selectedWorkGUID).Type == ENUM_WageEarnersType.ENUM_WageEarnersType_Leisurely)
                        excuteInfo.SetWorkExcuteInfo(true);
                    else if (type == ExcuteType.Excute)
                        excuteInfo.SetWorkExcuteInfo(false);
                }

                JsonSlot_Schedule.scheduleSuccess = false;
                SWDApplication.UniDebug("Excute Work GUID : " + SWDApplication.instance.tempDataSystem.selectedWorkGUID);
            }
        }

        // Notice buttons watch two separate flags. ExcuteSuccess together with this instance's
        // hasClick closes the list. noticeGameSuccess hides the last entry and fills the score
        // panel, with true for enforce and quick notices.
        if (type == ExcuteType.ExcuteNotice || type == ExcuteType.EnforceExcuteNotice || type == ExcuteType.QuickExcuteNotice)
        {
            if (JsonSlot_Notice.ExcuteSuccess && hasClick)
            {
                CloseList();
                JsonSlot_Notice.ExcuteSuccess = false;
                hasClick = false;
            }
            if (JsonSlot_Notice.noticeGameSuccess)
            {
                workListObjects[workListObjects.Length - 1].SetActive(false);
                if (excuteInfo != null)
                {
                    if (type == ExcuteType.EnforceExcuteNotice || type == ExcuteType.QuickExcuteNotice)
                        excuteInfo.SetNoticeExcuteInfo(true);
                    else if (type == ExcuteType.ExcuteNotice)
                        excuteInfo.SetNoticeExcuteInfo(false);
                }

                JsonSlot_Notice.noticeGameSuccess = false;
                SWDApplication.UniDebug("Run Notice GUID : " + SWDApplication.instance.tempDataSystem.selectedNoticeGUID);
            }
        }
    }

    /// <summary>
    /// The cooldown is static, so a click on any instance blocks every instance for 0.5 s until
    /// DelayResetOpera sets it back below zero.
    /// </summary>
    private static float coolDown = -1f;
    /// <summary>
    /// OnEnable sets this for gated and quick buttons and OnDisable clears it. It is read only from
    /// outside this class.
    /// </summary>
    public bool isEnable { get; private set; }

    private void DelayResetOpera()
    {
        coolDown = -1f;
    }

    /// <summary>
    /// OnClick runs on a click and from ActiveClick. The first switch applies unlock rules and the
    /// second performs the action. A return in either switch aborts the whole click, but the
    /// cooldown has already started.
    /// </summary>
    private void OnClick()
    {
        if (coolDown > 0)
            return;
        coolDown = 0.5f;
        Invoke("DelayResetOpera", 0.5f);

        // For work, Wage needs function 2, Train needs function 4, and Leisurely needs function 3
        // only while pressure is below 100. Other work types and the done types pass with no
        // check. A missing template aborts silently.
        switch (type)
        {
            case ExcuteType.Excute:
            case ExcuteType.EnforceExcute:
            case ExcuteType.FriendHelp:
            case ExcuteType.QuickExcute:
                workID = SWDApplication.instance.tempDataSystem.selectedWorkGUID;
                S_WageEarners_Tmp tmp = GameDataDB.WageEarnersDB.GetData(workID);
                if (tmp == null) return;
                if (tmp.Type == ENUM_WageEarnersType.ENUM_WageEarnersType_Wage)
                {
                    if (!SWDApplication.instance.questSystem.CheckMainQuestOpenFunction(ENUM_MainQuestOpenFunction.ENUM_MainQuestOpenFunction_2, workID))
                        return;
                }
                else if (tmp.Type == ENUM_WageEarnersType.ENUM_WageEarnersType_Leisurely)
                {
                    if (SWDApplication.instance.roleSystem.GetAbility(ENUM_AbilityType.ENUM_AbilityType_Pressure) < 100)
                    {
                        if (!SWDApplication.instance.questSystem.CheckMainQuestOpenFunction(ENUM_MainQuestOpenFunction.ENUM_MainQuestOpenFunction_3, workID))
                            return;
                    }
                }
                else if (tmp.Type == ENUM_WageEarnersType.ENUM_WageEarnersType_Train)
                {
                    if (!SWDApplication.instance.questSystem.CheckMainQuestOpenFunction(ENUM_MainQuestOpenFunction.ENUM_MainQuestOpenFunction_4, workID))
                        return;
                }
                break;
            // A notice must exist, have function 5 open and be present in the player's
            // sNoticeData. Each failure logs a warning and aborts.
            case ExcuteType.ExcuteNotice:
            case ExcuteType.EnforceExcuteNotice:
            case ExcuteType.FriendHelpNotice:
            case ExcuteType.QuickExcuteNotice:
                workID = SWDApplication.instance.tempDataSystem.selectedNoticeGUID;
                S_Notice_Tmp temp = GameDataDB.NoticeDB.GetData(workID);
                if (temp == null)
                {
                    SWDApplication.UniWarningDebug("Warning:通告樣版NULL! : " + workID);
                    return;
                }
                if (!SWDApplication.instance.questSystem.CheckMainQuestOpenFunction(ENUM_MainQuestOpenFunction.ENUM_MainQuestOpenFunction_5, workID))
                {
                    SWDApplication.UniWarningDebug("未開放功能!");
                    return;
                }
                if (!SWDApplication.instance.roleSystem.m_PlayerRoleData.sNoticeData.ContainsKey(workID))
                {
                    SWDApplication.UniWarningDebug("未接取該通告: [" + workID + "]");
                    return;
                }
                break;
        }

        switch (type)
        {
            case ExcuteType.Excute:
                // SetExcuteToUpdate runs before the checks below, so the result object has already
                // received the type even if the click then aborts.
                detectResultObject.SetExcuteToUpdate(type);
                workID = SWDApplication.instance.tempDataSystem.selectedWorkGUID;
                if (workID == 0 || !WarningDetect())
                    return;
                // A true result from CheckHelpers stops the run here, before the list closes. The
                // helper UI is left to handle the click.
                if (SWDApplication.instance.noticeSystem.friendHelpUI.CheckHelpers())
                    return;
                if (this.m_sge != null)
                    this.m_sge.ActiveOnClick();
                CloseList();
                // The game stage is built under gameStateParent. Unlike the enforce path, no
                // coroutine raises scheduleSuccess here.
                SWDApplication.instance.noticeSystem.AddGameStagetStystem(NoticeSystem.ScheduleType.ScheduleType_Work, workID, gameStateParent);
                break;
            case ExcuteType.EnforceExcute:
                detectResultObject.SetExcuteToUpdate(type);
                workID = SWDApplication.instance.tempDataSystem.selectedWorkGUID;
                if (workID == 0 || !WarningDetect())
                    return;
                // While function switch 55 is 0, the click uses a single diamond run, with or
                // without a confirm depending on the EnforceExcuteTip preference. Otherwise the
                // direct check dialog chooses a count and returns it through OnEnforceDirectWork.
                if (GameDataDB.GetFunctionSwitchValue(ENUM_FunctionSwitchType.ENUM_FunctionSwitchType_55) == 0)
                {
                    if (SWDApplication.instance.gsScript.RoleGetInt(ENUM_RolePrefsInt.EnforceExcuteTip) == 0)
                    {
                        S_WageEarners_Tmp tmp2 = GameDataDB.WageEarnersDB.GetData(SWDApplication.instance.tempDataSystem.selectedWorkGUID);
                        UI_WorkEnforceExcuteWindow.OpenUI(tmp2.CostDiamond, ContinueEnforceExcute);
                    }
                    else
                    {
                        CloseList();
                        ENUM_HelpFriendCheck check = SWDApplication.instance.noticeSystem.friendHelpUI.HaveHelpers();
                        // The schedule is always sent as Solo, whatever HaveHelpers returned.
                        check = ENUM_HelpFriendCheck.ENUM_HelpFriendCheck_Solo;
                        JsonSlot_Schedule.MakeSchedules(workID, ENUM_RunSchedulesType.ENUM_RunSchedulesType_CostDiamond, ENUM_GameEvaluation.ENUM_GameEvaluation_3, check, 0, 1);
                        // The coroutine is started on the application object instead of this
                        // component because CloseList may deactivate this button. That would stop
                        // coroutines running on it, and scheduleSuccess would never be raised.
                        SWDApplication.instance.StartCoroutine(OpenScoreUIForWork());
                    }
                }
                else
                {
                    var tmp2 = GameDataDB.WageEarnersDB.GetData(SWDApplication.instance.tempDataSystem.selectedWorkGUID);
                    if(this.m_DirectCheckWork != null && tmp2 != null)
                        this.m_DirectCheckWork.OpenUI(tmp2, OnEnforceDirectWork);
                }
                break;
            case ExcuteType.ExcuteDone:
                // When CheckAddDriend is true, the add-friend box is shown, the parent is hidden
                // and the method returns. ResetData and SetDemote are then skipped for this click.
                if (SWDApplication.instance.noticeSystem.friendHelpUI.CheckAddDriend())
                {
                    SWDApplication.instance.noticeSystem.friendHelpUI.CheckBoxSwitch(true);
                    this.transform.parent.gameObject.SetActive(false);
                    return;
                }
                else
                    SWDApplication.instance.noticeSystem.friendHelpUI.SaveRoleHelped();
                SWDApplication.instance.noticeSystem.friendHelpUI.ResetData();
                bool IsNotice = SWDApplication.instance.noticeSystem.successNotice;
                // successNotice picks the closing path. When it is false, the panel ends and
                // ExcuteDone() runs the follow-up chain. When it is true, the flag is cleared,
                // only the last list entry is shown again and this button hides, so no follow-up
                // event runs.
                if (!IsNotice)
                {
                    if (excuteInfo != null)
                        excuteInfo.EndExcute(false);
                    ExcuteDone();
                }
                else
                {
                    SWDApplication.instance.noticeSystem.successNotice = false;
                    if (excuteInfo != null)
                        excuteInfo.EndExcute(true);
                    workListObjects[workListObjects.Length - 1].SetActive(true);
                    this.gameObject.SetActive(false);
                }
                SWDApplication.instance.noticeSystem.SetDemote(0, false);
                break;
            case ExcuteType.ExcuteNotice:
                detectResultObject.SetExcuteToUpdate(type);
                workID = SWDApplication.instance.tempDataSystem.selectedNoticeGUID;
                if (workID == 0 || !WarningDetect())
                    return;
                // The window is shown only when CheckTimesOver returns true.
                if (CheckTimesOver())
                {
                    SWDApplication.instance.ShowCheckWindow(CheckWindowType.ClearNoticeCountPerHour, 0);
                    return;
                }
                if (SWDApplication.instance.noticeSystem.friendHelpUI.CheckHelpers())
                    return;
                if (this.m_sge != null)
                    this.m_sge.ActiveOnClick();
                // The parent is set before RunNotice so the notice game builds under this screen.
                // hasClick then lets Update close the list once ExcuteSuccess arrives.
                SWDApplication.instance.noticeSystem.noticeGameParent = gameStateParent;
                JsonSlot_Notice.RunNotice(workID, ENUM_RunSchedulesType.ENUM_RunSchedulesType_General);
                this.hasClick = true;
                break;
            case ExcuteType.EnforceExcuteNotice:
                // The count is reset to 1 because ContinueEnforceExcuteNotice_New reads it. The
                // confirm path at the level-gated branch opens that callback without asking for a
                // count, so a count left over from an earlier dialog would otherwise be reused.
                this.m_NoticeEnforceExecuteTimes = 1;
                // While function switch 32 is 0, the click takes the single-run path, which spends
                // item 14 first when the notice's flag is set. Otherwise the direct check dialog
                // may be used.
                if (GameDataDB.GetFunctionSwitchValue(ENUM_FunctionSwitchType.ENUM_FunctionSwitchType_32) == 0)
                {
                    detectResultObject.SetExcuteToUpdate(type);
                    workID = SWDApplication.instance.tempDataSystem.selectedNoticeGUID;
                    if (workID == 0 || !WarningDetect())
                        return;
                    if (CheckTimesOver())
                    {
                        SWDApplication.instance.ShowCheckWindow(CheckWindowType.ClearNoticeCountPerHour, 0);
                        return;
                    }

                    S_Notice_Tmp usingTmp = GameDataDB.NoticeDB.GetData(workID);
                    if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sNoticeFlag.GetFlag(usingTmp.NoticeFlag)
                        && SWDApplication.instance.roleSystem.GetItemCount(14) > 0)
                    {
                        // 沒有達到可以拭除特性的次數，有拭除筆，直接使用
                        JsonSlot_Notice.RunNotice(workID, ENUM_RunSchedulesType.ENUM_RunSchedulesType_CostItem);
                    }
                    else if (SWDApplication.instance.gsScript.RoleGetInt(ENUM_RolePrefsInt.EnforceExcuteTip) == 0)
                    {
                        UI_WorkEnforceExcuteWindow.OpenUI(usingTmp.CostDiamond, ContinueEnforceExcuteNotice);
                    }
                    else
                    {
                        // 設為不提醒
                        JsonSlot_Notice.RunNotice(workID, ENUM_RunSchedulesType.ENUM_RunSchedulesType_CostDiamond);
                    }
                    this.hasClick = true;
                }
                else
                {
                    detectResultObject.SetExcuteToUpdate(type);
                    workID = SWDApplication.instance.tempDataSystem.selectedNoticeGUID;
                    if (workID == 0 || !WarningDetect())
                        return;
                    if (CheckTimesOver())
                    {
                        SWDApplication.instance.ShowCheckWindow(CheckWindowType.ClearNoticeCountPerHour, 0);
                        return;
                    }

                    S_Notice_Tmp usingTmp = GameDataDB.NoticeDB.GetData(workID);
                    // When the direct check dialog is used, the method returns without setting
                    // hasClick. OnDecideEnforceExecuteTimes sets it after a count is chosen.
                    if(this.m_DirectCheck != null && SWDApplication.instance.roleSystem.GetRole_Level() >= SentenceManager.GetDefineValueInt(612))
                    {
                        this.m_DirectCheck.OpenUI(workID, OnDecideEnforceExecuteTimes);
                        return;
                    }
                    else if (SWDApplication.instance.gsScript.RoleGetInt(ENUM_RolePrefsInt.EnforceExcuteTip) == 0)
                    {
                        UI_WorkEnforceExcuteWindow.OpenUI(usingTmp.CostDiamond, ContinueEnforceExcuteNotice_New);
                    }
                    else
                    {
                        // 設為不提醒
                        JsonSlot_Notice.RunNotice(workID, ENUM_RunSchedulesType.ENUM_RunSchedulesType_CostDiamond);
                    }
                    this.hasClick = true;
                }
                break;
            case ExcuteType.ExcuteNoticeDone:
                if (excuteInfo != null)
                    excuteInfo.EndExcute(false);
                ExcuteDone();
                break;
            case ExcuteType.FriendHelp:
                // Friend help checks only the outfit and costs here, plus the notice check for
                // notices. The friend help UI then takes over the flow.
                workID = SWDApplication.instance.tempDataSystem.selectedWorkGUID;
                if (workID == 0 || !WarningDetect())
                    return;
                SWDApplication.instance.noticeSystem.friendHelpUI.OnClickHelp_Work();
                break;
            case ExcuteType.FriendHelpNotice:
                workID = SWDApplication.instance.tempDataSystem.selectedNoticeGUID;
                if (workID == 0 || !WarningDetect())
                    return;
                if (CheckTimesOver())
                {
                    SWDApplication.instance.ShowCheckWindow(CheckWindowType.ClearNoticeCountPerHour, 0);
                    return;
                }
                SWDApplication.instance.noticeSystem.friendHelpUI.OnClickHelp_Notice();
                break;
            case ExcuteType.QuickExcute:
                // A quick work run pays with items and needs no confirm dialog. Its schedule is
                // sent with count 1 and raises scheduleSuccess after the usual 0.75 s delay.
                detectResultObject.SetExcuteToUpdate(type);
                workID = SWDApplication.instance.tempDataSystem.selectedWorkGUID;
                if (workID == 0 || !WarningDetect())
                    return;
                CloseList();
                ENUM_HelpFriendCheck quickCheck = SWDApplication.instance.noticeSystem.friendHelpUI.HaveHelpers();
                quickCheck = ENUM_HelpFriendCheck.ENUM_HelpFriendCheck_Solo;
                JsonSlot_Schedule.MakeSchedules(workID, ENUM_RunSchedulesType.ENUM_RunSchedulesType_CostItem, ENUM_GameEvaluation.ENUM_GameEvaluation_3, quickCheck, 0, 1);
                SWDApplication.instance.StartCoroutine(OpenScoreUIForWork());
                break;
            case ExcuteType.QuickExcuteNotice:
                // The count is reset to 1 here as well. When the direct check dialog opens,
                // OnDecideQuickTimes receives the chosen count directly; otherwise a single item
                // run is sent.
                this.m_NoticeEnforceExecuteTimes = 1;
                detectResultObject.SetExcuteToUpdate(type);
                workID = SWDApplication.instance.tempDataSystem.selectedNoticeGUID;
                if (workID == 0 || !WarningDetect())
                    return;
                if (CheckTimesOver())
                {
                    SWDApplication.instance.ShowCheckWindow(CheckWindowType.ClearNoticeCountPerHour, 0);
                    return;
                }

                if(this.m_DirectCheck != null && SWDApplication.instance.roleSystem.GetRole_Level() >= SentenceManager.GetDefineValueInt(612))
                {
                    this.m_DirectCheck.OpenUI(workID, OnDecideQuickTimes);
                    return;
                }

                JsonSlot_Notice.RunNotice(workID, ENUM_RunSchedulesType.ENUM_RunSchedulesType_CostItem);
                this.hasClick = true;
                break;
        }
    }

    /// <summary>
    /// This is the confirm callback for a single enforced work run. On false the dialog was
    /// declined, and nothing is closed or sent.
    /// </summary>
    private void ContinueEnforceExcute(bool isExecute)
    {
        if (!isExecute)
        {
            return;
        }

        CloseList();

        ENUM_HelpFriendCheck check = SWDApplication.instance.noticeSystem.friendHelpUI.HaveHelpers();
        check = ENUM_HelpFriendCheck.ENUM_HelpFriendCheck_Solo;

        JsonSlot_Schedule.MakeSchedules(workID, ENUM_RunSchedulesType.ENUM_RunSchedulesType_CostDiamond, ENUM_GameEvaluation.ENUM_GameEvaluation_3, check, 0, 1);

        SWDApplication.instance.StartCoroutine(OpenScoreUIForWork());
    }

    /// <summary>
    /// This sends a single diamond run for the workID captured on click. hasClick is set so that
    /// Update closes the list on success.
    /// </summary>
    private void ContinueEnforceExcuteNotice(bool isExecute)
    {
        if (!isExecute)
        {
            return;
        }

        // 設為确认提醒
        JsonSlot_Notice.RunNotice(workID, ENUM_RunSchedulesType.ENUM_RunSchedulesType_CostDiamond);
        this.hasClick = true;
    }

    /// <summary>
    /// The chosen count is stored so that the confirm callback can reuse it. The cost shown is
    /// CostDiamond × times, for example 5 × 2 = 10. The template comes from the current
    /// selectedNoticeGUID, while the request uses workID.
    /// </summary>
    private void OnDecideEnforceExecuteTimes(int times)
    {
        this.m_NoticeEnforceExecuteTimes = times;

        S_Notice_Tmp usingTmp = GameDataDB.NoticeDB.GetData(SWDApplication.instance.tempDataSystem.selectedNoticeGUID);
        if (SWDApplication.instance.gsScript.RoleGetInt(ENUM_RolePrefsInt.EnforceExcuteTip) == 0)
        {
            UI_WorkEnforceExcuteWindow.OpenUI(usingTmp.CostDiamond * this.m_NoticeEnforceExecuteTimes, ContinueEnforceExcuteNotice_New);
        }
        else
        {
            // 設為不提醒
            JsonSlot_Notice.RunMoreNotice(workID, ENUM_RunSchedulesType.ENUM_RunSchedulesType_CostDiamond, this.m_NoticeEnforceExecuteTimes);
        }
        this.hasClick = true;
    }

    /// <summary>
    /// This count is passed straight to the request and is not stored, since no confirm step
    /// follows.
    /// </summary>
    private void OnDecideQuickTimes(int times)
    {
        JsonSlot_Notice.RunMoreNotice(workID, ENUM_RunSchedulesType.ENUM_RunSchedulesType_CostItem, times);
        this.hasClick = true;
    }

    /// <summary>
    /// This is the confirm callback for multi-run diamond notices. It sends the count stored by
    /// OnDecideEnforceExecuteTimes, or 1 after the reset at click time.
    /// </summary>
    private void ContinueEnforceExcuteNotice_New(bool isExecute)
    {
        if (!isExecute)
        {
            return;
        }

        // 設為确认提醒
        JsonSlot_Notice.RunMoreNotice(workID, ENUM_RunSchedulesType.ENUM_RunSchedulesType_CostDiamond, this.m_NoticeEnforceExecuteTimes);
        this.hasClick = true;
    }

    /// <summary>
    /// After 0.75 s this raises the static flag that Update's work branch polls. That is how a
    /// locally sent schedule ends up hiding the last entry and filling the score panel.
    /// </summary>
    System.Collections.IEnumerator OpenScoreUIForWork()
    {
        yield return new WaitForSeconds(0.75f);
        JsonSlot_Schedule.scheduleSuccess = true;
    }

    /// <summary>
    /// This raises the static flag that Update's notice branch checks together with hasClick.
    /// </summary>
    System.Collections.IEnumerator OpenScoreUIForNotice()
    {
        yield return new WaitForSeconds(0.75f);
        JsonSlot_Notice.ExcuteSuccess = true;
    }

    /// <summary>
    /// The method returns true when the notice template is missing or the notice is absent from the
    /// player's sNoticeData, and false otherwise. Callers respond to true with the
    /// ClearNoticeCountPerHour window.
    /// </summary>
    private bool CheckTimesOver()
    {
        S_Notice_Tmp tmp = GameDataDB.NoticeDB.GetData(workID);
        if(tmp == null)
        {
            return true;
        }

        S_NoticeData data = null;
        if (!SWDApplication.instance.roleSystem.m_PlayerRoleData.sNoticeData.ContainsKey(workID))
        {
            return true;
        }
        data = SWDApplication.instance.roleSystem.m_PlayerRoleData.sNoticeData[workID];

        return false;
    }

    private void ExcuteDone()
    {
        //先关掉旧avatar 
        SWDApplication.instance.avatarSystem.SetWorkAvatarEnable(false);

        // 點擊不會運行，非最後一張
        if (type == ExcuteType.ExcuteDone)
        {
            // A done button reopens every entry except the last. ExcuteNoticeDone reopens all of
            // them.
            for (int i = 0; i < workListObjects.Length - 1; i++)
            {
                workListObjects[i].SetActive(true);
            }
        }
        else
        {
            for (int i = 0; i < workListObjects.Length; i++)
            {
                workListObjects[i].SetActive(true);
            }
        }

        // 工作
        if (SWDApplication.instance.tempDataSystem.selectedWorkGUID > 0)
        {
            // selectedWorkGUID is checked first. A work result shows entry 0 and hides entry 4,
            // while a notice result hides entries 0 and 3 and shows entry 4.
            workListObjects[0].SetActive(true);
            workListObjects[4].SetActive(false);
        }
        // 通告
        else if (SWDApplication.instance.tempDataSystem.selectedNoticeGUID > 0)
        {
            workListObjects[0].SetActive(false);
            workListObjects[3].SetActive(false);
            workListObjects[4].SetActive(true);
        }
        else
        {
            // When neither GUID is positive, both are logged and the list stays as it was reopened
            // above.
            Debug.LogError("selectedWorkGUID : " + SWDApplication.instance.tempDataSystem.selectedWorkGUID);
            Debug.LogError("selectedNoticeGUID : " + SWDApplication.instance.tempDataSystem.selectedNoticeGUID);
        }

        this.gameObject.SetActive(false);

        // Only the first pending follow-up in this chain runs on each call. For example, with an
        // upgrade and a new title both pending, only the upgrade plays now, and this call leaves
        // the title flag set.
        if (SWDApplication.instance.roleSystem.IsShowUpgradeEffect())
        {
            // 6.玩家升級（完成工作或完成通告時）
            UpgradeEffectManager.Play();
            SWDApplication.instance.roleSystem.SetIsShowUpgradeEffect(false);
        }
        else if (SWDApplication.instance.roleSystem.IsShowGotTitleEffect())
        {
            // 5.玩家獲得稱號（完成工作或完成通告時）
            GotTitleEffectManager.Play(SWDApplication.instance.roleSystem.GetShowGotTitleID());
			SWDApplication.instance.roleSystem.SetIsShowGotTitleEffect(false, 0);
        }
        else if (SWDApplication.instance.incidentSystem.isNewIncident)
        {
            // GameObject.Find only returns active objects, so the null check covers a work screen
            // that is already hidden.
            GameObject go = GameObject.Find("3_Work");
            if (go != null)
                go.SetActive(false);
            SWDApplication.instance.incidentSystem.TriggerIncident();
        }
        else if (SWDApplication.instance.dialogueSystem.HasSpeakEvent)
        {
            // 8.預約角色的AE事件（完成工作或完成通告結算時）
            SWDApplication.instance.dialogueSystem.ExecuteSpeakEvent();

            // A speak event hides the whole list while the dialogue runs.
            for (int i = 0; i < workListObjects.Length; i++)
            {
                workListObjects[i].SetActive(false);
            }
        }
        else if (SWDApplication.instance.closeUpSystem.CloseUpEvent)
        {
            SWDApplication.instance.ShowConfirmWindow(ConfirmWindowType.CloseUpActive);
            // The flag is cleared here so that the close-up confirm window is shown once.
            SWDApplication.instance.closeUpSystem.CloseUpEvent = false;
        }
        else if (SWDApplication.instance.eventSystem.HasNewsEvent)
        {
            #region 換新聞紙
            // The list is handed to the event system, which builds the news UI against these
            // entries.
            SWDApplication.instance.eventSystem.AddNewsEventUI(workListObjects);
            #endregion
        }
        else
        {
            #region 刷頒獎快訊
            // When no other follow-up is pending, the award newspaper is added against the same
            // list.
            SWDApplication.instance.awardsSystem.AddAwardNewsPaper(workListObjects);
            #endregion
        }

        // The default BGM is played whichever follow-up branch ran.
        SWDApplication.instance.soundSetting.PlayDefaultBGM();
    }

    /// <summary>
    /// Outfit rules come first and cost rules second, and any failure returns false. Clothing
    /// passes when slot 13 is non-zero, or slot 10 together with slot 11 or slot 12. For example,
    /// slots 10 = 5, 11 = 0 and 12 = 7 pass on the third test.
    /// </summary>
    private bool WarningDetect()
    {
        int nCount = SWDApplication.instance.roleSystem.GetItemCount(14);  //服装知识書

        #region 沒穿全身服無法工作執行
        if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[13] != 0)//有穿套装
        {
            SWDApplication.UniDebug("有穿套裝");
        }
        else if ((SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[10] != 0) && (SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[11] != 0))//有穿上衣加褲子
        {
            SWDApplication.UniDebug("有穿上衣加褲子");
        }
        else if ((SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[10] != 0) && (SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[12] != 0))//有穿上衣加裙子
        {
            SWDApplication.UniDebug("有穿上衣加裙子");
        }
        else
        {
            SWDApplication.instance.ShowConfirmWindow(SentenceManager.GetSystemSentence(1024));
            return false;
        }
        #endregion
        #region 行動力不夠
        // The cost rules run only when exactly one of the two GUIDs is set. When both or neither
        // are set, no cost check runs and the method returns true.
        if ((SWDApplication.instance.tempDataSystem.selectedWorkGUID == 0) && SWDApplication.instance.tempDataSystem.selectedNoticeGUID > 0)  //通告
        {
            S_Notice_Tmp tmp = GameDataDB.NoticeDB.GetData(SWDApplication.instance.tempDataSystem.selectedNoticeGUID);
            if (tmp != null)
            {
                // For a notice, a failed AP check aborts. Diamonds are checked only for
                // EnforceExcuteNotice, and pressure at or above its maximum shows a message and
                // aborts.
                if (!SWDApplication.instance.shoppingMallSystem.CheckCostItem(-3, tmp.CostAP))  //call popup
                {
                    return false;
                }
                if (type == ExcuteType.EnforceExcuteNotice)
                {
                    if (!SWDApplication.instance.shoppingMallSystem.CheckCostItem(-1, tmp.CostDiamond))  //call popup
                    {
                        return false;
                    }
                }
                if (SWDApplication.instance.roleSystem.GetAbility(ENUM_AbilityType.ENUM_AbilityType_Pressure) >= SWDApplication.instance.roleSystem.GetMaxAbility(ENUM_AbilityType.ENUM_AbilityType_Pressure))  //高压公费
                {
                    SWDApplication.instance.ShowConfirmWindow(SentenceManager.GetSystemSentence(10023));
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
        else if ((SWDApplication.instance.tempDataSystem.selectedWorkGUID > 0) && SWDApplication.instance.tempDataSystem.selectedNoticeGUID == 0)  //工作
        {
            // A work checks money and AP, and checks diamonds only for EnforceExcute. Full
            // pressure blocks every work type except Leisurely, and a missing template returns
            // false.
            S_WageEarners_Tmp tmp = GameDataDB.WageEarnersDB.GetData(SWDApplication.instance.tempDataSystem.selectedWorkGUID);
            if (tmp != null)
            {
                if (!SWDApplication.instance.shoppingMallSystem.CheckCostItem(-2, tmp.CostMoney))  //call popup
                {
                    return false;
                }
                if (!SWDApplication.instance.shoppingMallSystem.CheckCostItem(-3, tmp.CostAP))  //call popup
                {
                    return false;
                }
                if (type == ExcuteType.EnforceExcute)
                {
                    if (!SWDApplication.instance.shoppingMallSystem.CheckCostItem(-1, tmp.CostDiamond))  //call popup
                    {
                        return false;
                    }
                }
                if (SWDApplication.instance.roleSystem.GetAbility(ENUM_AbilityType.ENUM_AbilityType_Pressure) >= SWDApplication.instance.roleSystem.GetMaxAbility(ENUM_AbilityType.ENUM_AbilityType_Pressure))  //高压公费
                {
                    if (tmp.Type != ENUM_WageEarnersType.ENUM_WageEarnersType_Leisurely)
                    {
                        SWDApplication.instance.ShowConfirmWindow(SentenceManager.GetSystemSentence(10023));
                        return false;
                    }
                }
            }
            else
            {
                return false;
            }
        }
        #endregion

        return true;
    }

    /// <summary>
    /// Every entry is hidden, the last one included.
    /// </summary>
    private void CloseList()
    {
        for (int i = 0; i < workListObjects.Length; i++)
        {
            workListObjects[i].SetActive(false);
        }
    }

    /// <summary>
    /// Other code can trigger a click this way; it goes through the same cooldown and checks.
    /// </summary>
    public void ActiveClick()
    {
        OnClick();
    }

    /// <summary>
    /// This receives the work run count from the direct check dialog and stores it in the same
    /// field the notice paths use. The confirm window shows CostDiamond × times; when the
    /// EnforceExcuteTip preference is set, the run proceeds without asking.
    /// </summary>
    private void OnEnforceDirectWork(int times)
    {
        this.m_NoticeEnforceExecuteTimes = times;

        if (SWDApplication.instance.gsScript.RoleGetInt(ENUM_RolePrefsInt.EnforceExcuteTip) == 0)
        {
            S_WageEarners_Tmp tmp2 = GameDataDB.WageEarnersDB.GetData(SWDApplication.instance.tempDataSystem.selectedWorkGUID);
            UI_WorkEnforceExcuteWindow.OpenUI(tmp2.CostDiamond * times, ContinueEnforceExcute_New);
        }
        else
        {
            this.ContinueEnforceExcute_New(true);
        }
    }

    private void ContinueEnforceExcute_New(bool isExecute)
    {
        if (!isExecute)
        {
            return;
        }

        // The direct check dialog is closed before the list, so it does not remain above the
        // hidden screen.
        if (this.m_DirectCheckWork != null)
            this.m_DirectCheckWork.OnClickReturn();

        CloseList();

        // The schedule is sent as a Solo diamond run with the stored count. The coroutine then
        // raises scheduleSuccess, which lets Update finish the screen.
        JsonSlot_Schedule.MakeSchedules(workID, ENUM_RunSchedulesType.ENUM_RunSchedulesType_CostDiamond, ENUM_GameEvaluation.ENUM_GameEvaluation_3, ENUM_HelpFriendCheck.ENUM_HelpFriendCheck_Solo, 0, this.m_NoticeEnforceExecuteTimes);

        SWDApplication.instance.StartCoroutine(OpenScoreUIForWork());
    }
}
