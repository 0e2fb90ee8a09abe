/*
 * An accept button for a notice. On click it checks action points, the notice's ability
 * requirements, breach state and the role's take limit, then sends a take request through
 * JsonSlot_Notice. When a requirement is not met, the feedback box shows a rest line and no
 * request is sent. Update polls the static JsonSlot_Notice.setNoticeSuccess flag; once it is set,
 * it shows the success line, returns to the refreshed notice list and clears the flag. OnEnable
 * fills the remaining-takes label.
 */
using UnityEngine;

public class Notice_AcceptNotice : MonoBehaviour 
{
    public enum AcceptType
    {
        Normal,
        Enforce,
        Company
    }

    /// <summary>
    /// Picks which limit applies. Enforce skips every check after the AP one, Company uses the star
    /// agency counter with a limit of 1, and Normal uses the role's take count and maximum.
    /// </summary>
    public AcceptType type;
    public Notice_SetupNoticeList noticeList;
    public GameObject noticeListReturnBtn;
    public Notice_NoticeContent noticeContent;
    public GameObject checkWindows;
    public UILabel totalAcceptTime;
    public Notice_ContactFeedback contaceFeedback;

    private int noticeID;

	//Use this for initialization
	void Start () 
    {
	
	}

    void OnEnable()
    {
        RoleSystem roleSystem = SWDApplication.instance.roleSystem;

        if (type == AcceptType.Company)
        {
            // Company allows one take, so the label gets 1 minus the count used, and 1; a count of
            // 0 gives 1 and 1.
            totalAcceptTime.text = string.Format(SentenceManager.GetSystemSentence(10017), 1 - roleSystem.m_PlayerRoleData.sRoleBaseData.iStarAgencyTakeNoticeCount, 1);
        }
        else
        {
            // Remaining takes are the maximum minus those taken; a maximum of 5 with 2 taken
            // passes 3 and 5.
            totalAcceptTime.text = string.Format(SentenceManager.GetSystemSentence(10017), roleSystem.m_PlayerRoleData.sRoleBaseData.iMaxTakeNoticeTimes - roleSystem.m_PlayerRoleData.sRoleBaseData.iTakeNoticeCount, roleSystem.m_PlayerRoleData.sRoleBaseData.iMaxTakeNoticeTimes);
        }
    }
	
	// Update is called once per frame
	void Update () 
    {
        // ClosePanel sets the flag back to false, so the success feedback shows once per
        // successful take rather than every frame.
        if (JsonSlot_Notice.setNoticeSuccess)
        {
            ShowDialogue(true);
            ClosePanel();
        }
	}

    void OnClick()
    {
        // At least 2 AP are needed before any other check, for Enforce as well.
        if (SWDApplication.instance.roleSystem.GetRole_AP() < 2)
        {
            SWDApplication.instance.ShowConfirmWindow(GameDataDB.StringTablePacketDB.GetData(50103).Name);
            return;
        }        

        S_Notice_Tmp tmp = GameDataDB.NoticeDB.GetData(noticeID);
        if (tmp == null)
        {
            SWDApplication.UniWarningDebug("Notice ID: " + noticeID + " Null");
            return;
        }

        if (type == AcceptType.Enforce)
        {
            JsonSlot_Notice.TakeNotice(SWDApplication.instance.tempDataSystem.selectedCompany, noticeID, ENUM_TakeNoticeType.ENUM_TakeNoticeType_Free, 0);
              return;
        }

        bool lessCondition = false;

        // The non-short-circuit | evaluates all five checks; the result is true if any requirement
        // is unmet.
        lessCondition = LessCondition(tmp.AbilityType1, tmp.AbilityValue1) |
                        LessCondition(tmp.AbilityType2, tmp.AbilityValue2) |
                        LessCondition(tmp.AbilityType3, tmp.AbilityValue3) |
                        LessCondition(tmp.AbilityType4, tmp.AbilityValue4) |
                        LessSpecialCondition(tmp.AbilityType5, tmp.AbilityValue5);

        if (lessCondition)
        {
            ShowDialogue(false);
        }
        else
        {
            // A breach blocks taking, but it is checked only after the abilities pass.
            if (SWDApplication.instance.noticeSystem.CheckNoticeBreach())
            {
                SWDApplication.instance.ShowConfirmWindow(SentenceManager.GetSystemSentence(1061));

                return;
            }

            if (type == AcceptType.Company)
            {
                if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iStarAgencyTakeNoticeCount >= 1)
                {
                    SWDApplication.instance.ShowConfirmWindow(SentenceManager.GetSystemSentence(1286));
                    return;
                }
            }
            else
            {
                if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iTakeNoticeCount >= SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iMaxTakeNoticeTimes)
                {
                    // With item 12 owned the item window opens, otherwise the diamond window.
                    if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sItemData.ContainsKey(12))
                    {
                        SWDApplication.instance.ShowCheckWindow(CheckWindowType.TakeNotice_Item, noticeID);
                    }
                    else
                        SWDApplication.instance.ShowCheckWindow(CheckWindowType.TakeNotice_Diamond, noticeID);
                    return;
                }
            }

            //新人通告接取條件檢查
            bool isNovice = tmp.CompanyGUID == 9;

            if (isNovice)
            {
                JsonSlot_Notice.TakeNotice(SWDApplication.instance.tempDataSystem.selectedCompany, noticeID, ENUM_TakeNoticeType.ENUM_TakeNoticeType_StarAgency, 0);
            }
            else
            {
                JsonSlot_Notice.TakeNotice(SWDApplication.instance.tempDataSystem.selectedCompany, noticeID, ENUM_TakeNoticeType.ENUM_TakeNoticeType_Free, 0);
            }
            
            UnityEngine.Debug.LogWarning("符合條件");
        }
    }

    public void SetNoticeID(int guid)
    {
        noticeID = guid;
    }

    private bool LessCondition(ENUM_AbilityType type, int value)
    {
        if (SWDApplication.instance.roleSystem.GetTotalAbility(type) < value)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Values 0 to 14 are treated as plain ability types. _16 needs the highest of abilities 0 to 4
    /// to reach value, and _17 needs their sum to reach it. For example, abilities 10, 20, 5, 0, 0
    /// against 25 fail _16 (max 20) but pass _17 (sum 35). None and any other value count as met.
    /// </summary>
    private bool LessSpecialCondition(ENUM_AbilitySpecialConditionsType type, int value)
    {
        if ((int)type >= 0 && (int)type <= 14)
        {
            return LessCondition((ENUM_AbilityType)((int)type), value);
        }
        switch (type)
        {
            case ENUM_AbilitySpecialConditionsType.ENUM_AbilitySpecialConditionsType_None:
            return false;

            case ENUM_AbilitySpecialConditionsType.ENUM_AbilitySpecialConditionsType_16:
                int maxValue = 0;
                for (int i = 0; i <= 4; i++)
                {
                    int abilityValue = SWDApplication.instance.roleSystem.GetTotalAbility((ENUM_AbilityType)i);
                    if (abilityValue > maxValue)
                    {
                        maxValue = abilityValue;
                    }
                }
                if (maxValue >= value)
                {
                    return false;
                }
                break;

            case ENUM_AbilitySpecialConditionsType.ENUM_AbilitySpecialConditionsType_17:
                int totalValue = 0;
                for (int i = 0; i <= 4; i++)
                {
                    totalValue += SWDApplication.instance.roleSystem.GetTotalAbility((ENUM_AbilityType)i);
                }
                if (totalValue >= value)
                {
                    return false;
                }
                break;

            default:
                return false;
        }
        return true;
    }

    private void ShowDialogue(bool success)
    {
        contaceFeedback.ContactFeedback(success);
    }

    /// <summary>
    /// Resetting ConatctingNotice to 0 makes Notice_ConditionCompare hide its panel the next time
    /// it is enabled.
    /// </summary>
    private void ClosePanel()
    {
        SWDApplication.instance.noticeSystem.ConatctingNotice = 0;
        noticeList.gameObject.SetActive(true);
        if (noticeListReturnBtn != null) noticeListReturnBtn.SetActive(true);
        noticeList.RefreshNoticeList();
        noticeContent.gameObject.SetActive(false);
        JsonSlot_Notice.setNoticeSuccess = false;
    }
}
