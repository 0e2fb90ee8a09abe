/*
 * Switches a role status window among four pages by activating the matching entry of uiManagerGOs
 * and hiding the rest, with the experience bar shown only on the properties page. Opening the
 * window forces the properties page and, half a second later, turns every restart object off and
 * on again. Other panels raise a shared confirm box through CheckBoxSwitch. Its confirm button
 * runs the talent reset or the savvy add according to the current page, and its cancel button may
 * move quest 114 back to in progress.
 */
using UnityEngine;

public class UI_RoleStatusSwitch : MonoBehaviour
{
    public enum Page
    {
        Properties,     //屬性
        Talent,         //天賦 
        Savvy,          //侍心
        Course,         //角色課程
    }

    /// <summary>
    /// Starts on Savvy rather than Properties so that the first OnEnable call to
    /// ChangePage(Page.Properties) is not skipped by the same-page check.
    /// </summary>
    Page _currPage = Page.Savvy;

    /// <summary>
    /// Assigned in Awake, so it refers to the most recently awoken instance.
    /// </summary>
    public static UI_RoleStatusSwitch instance
    {
        private set;
        get;
    }

    public UI_SetRoleTalent uiTalent
    {
        private set;
        get;
    }

    public UI_SetRoleSavvy uiSavvy
    {
        private set;
        get;
    }

    [SerializeField]
    GameObject[] uiManagerGOs;
    [SerializeField]
    GameObject expBarGO;
    [SerializeField]
    GameObject checkBoxGO;
    [SerializeField]
    UILabel uiLabCheckBox;

    [SerializeField]
    UI_SetRoleStatusOption uiStatusOption;

    [SerializeField]
    GameObject[] m_RestartGOs;

    void Awake()
    {
        instance = this;
        uiTalent = GetComponentInChildren<UI_SetRoleTalent>();
        uiSavvy = GetComponentInChildren<UI_SetRoleSavvy>();
    }

    void OnEnable()
    {
        ChangePage(Page.Properties);
        Invoke("Restart", 0.5f);
    }

    //開啟屬性
    public void OnClickProperties()
    {
        ChangePage(Page.Properties);
    }

    //開啟天賦
    public void OnClickTalent()
    {
        ChangePage(Page.Talent);
    }

    //開啟侍心
    public void OnClickSavvy()
    {
        ChangePage(Page.Savvy);
    }

    //開啟課程
    public void OnClickCourse()
    {
        ChangePage(Page.Course);
    }

    /// <summary>
    /// Returns early when the page is already current, so re-enabling the window while on
    /// Properties leaves the active objects as they were.
    /// </summary>
    void ChangePage(Page _page)
    {
        if (_page == _currPage)
            return;

        if (uiManagerGOs == null)
            return;

        _currPage = _page;

        switch (_page)
        {
            case Page.Properties:
                expBarGO.SetActive(true);
                break;
            case Page.Talent:
                expBarGO.SetActive(false);
                break;
            case Page.Savvy:
                expBarGO.SetActive(false);
                break;
            case Page.Course:
                expBarGO.SetActive(false);
                break;
        }

        // Enum values double as array indexes: Properties is 0, so uiManagerGOs[0] is its panel,
        // and Course maps to index 3. Null slots are skipped, and a page past the end of the array
        // activates nothing.
        for (int i = 0; i < uiManagerGOs.Length; i++)
        {
            if (i == (int)_page)
            {
                if (uiManagerGOs[i] != null)
                    uiManagerGOs[i].SetActive(true);
            }
            else
            {
                if (uiManagerGOs[i] != null)
                    uiManagerGOs[i].SetActive(false);
            }
        }

        if (uiStatusOption != null)
            uiStatusOption.SetButtonShow(_page);

    }

    public void CheckBoxSwitch(bool sw)
    {
        checkBoxGO.SetActive(sw);
    }

    public void CheckBoxSwitch(bool sw, string text)
    {
        uiLabCheckBox.text = text;
        checkBoxGO.SetActive(sw);
    }

    //檢查盒按下取消
    public void OnClickCancel()
    {
        // A quest 114 entry is reset to in progress only when it exists and is not yet
        // accomplished; otherwise the quest state is left alone.
        if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData.ContainsKey(114))
            if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData[114].emState != ENUM_QuestState.ENUM_QuestState_Accomplish)
                SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData[114].emState = ENUM_QuestState.ENUM_QuestState_InProgress;
        CheckBoxSwitch(false);
    }

    //檢查盒按下確定
    public void OnClickSure()
    {
        CheckBoxSwitch(false);

        // Properties and Course have no confirm action, so for those pages the box just closes.
        switch (_currPage)
        {
            case Page.Properties:

                break;
            case Page.Talent:
                uiTalent.ExecuteTalentReset();
                break;
            case Page.Savvy:
                uiSavvy.ExecuteSavvyAdd();
                break;
        }
    }

    /// <summary>
    /// Turning each object off and then on again runs its disable and enable handlers once more.
    /// </summary>
    private void Restart()
    {
        if (m_RestartGOs == null)
            return;

        for (int i = 0; i < m_RestartGOs.Length; i++)
        {
            if(m_RestartGOs[i] != null)
                m_RestartGOs[i].SetActive(false);
        }

        for (int i = 0; i < m_RestartGOs.Length; i++)
        {
            if (m_RestartGOs[i] != null)
                m_RestartGOs[i].SetActive(true);
        }
    }

}
