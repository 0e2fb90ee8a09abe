/*
 * Shows the confirmation popup for running a notice directly. OpenUI gives the same notice and
 * callback to every Work_DirectCheckButton, shows progress, and shows the last shortage message
 * any button reports. It adds a pressure warning when the largest repeat count among the buttons
 * could push pressure to 50 or more. Both close handlers just hide the popup.
 */
using UnityEngine;

public class Work_DirectCheck : MonoBehaviour
{
    public enum ShortageType
    {
        None,
        AP,
        Pressure,
        Diamond,
        Money,
        Card,
    }

    [SerializeField]
    private Work_DirectCheckButton[] m_AllButtons;
    [SerializeField]
    private UILabel m_UILabProgressTimes;
    [SerializeField]
    private UILabel m_UILabShortage;
    [SerializeField] UIGrid m_Grid;
    [SerializeField] GameObject m_PressureTipGO;

    [SerializeField]
    private UISprite m_UISprBG;
    [SerializeField]
    private int m_Height_Tip = 360;
    [SerializeField]
    private int m_Height_Null = 300;


    public void OpenUI(int noticeGUID, Callback<int> callback)
    {
        S_NoticeData data = SWDApplication.instance.roleSystem.m_PlayerRoleData.sNoticeData[noticeGUID];
        S_Notice_Tmp nData = GameDataDB.NoticeDB.GetData(data.iDBFID);
        SetProgressTimes(string.Format(SentenceManager.GetSystemSentence(10017), data.iTotalCount, nData.TotalCount));

        for (int i = 0; i < m_AllButtons.Length; i++)
        {
            m_AllButtons[i].SetData(noticeGUID, callback);
        }

        //不足項目
        string shortage = string.Empty;
        for (int i = 0; i < m_AllButtons.Length; i++)
        {
            string temp = m_AllButtons[i].GetShortageString();
            if (string.IsNullOrEmpty(temp)) { continue; }
            // Later buttons overwrite earlier ones, so only the last non-empty shortage string is
            // displayed.
            shortage = temp;
        }
        SetShortage(shortage);

        //注意事項
        int times = 0;
        for (int i = 0; i < m_AllButtons.Length; i++)
        {
            if (m_AllButtons[i].times > times) {
                times = m_AllButtons[i].times;  }
        }
        // Projects pressure for the largest run count. For example, current pressure 30 plus 5
        // runs at 4 each gives 50, which shows the tip and uses the taller background height.
        int pressureMax = SWDApplication.instance.roleSystem.GetAbility(ENUM_AbilityType.ENUM_AbilityType_Pressure) + (times * nData.Pressure); //第一次檢查到的壓力
        if (m_PressureTipGO != null)
        {
            m_PressureTipGO.SetActive((pressureMax >= 50));
        }
        if (m_UISprBG != null)
        {
            m_UISprBG.height = (pressureMax >= 50) ? m_Height_Tip : m_Height_Null;
        }

        //啟動
        gameObject.SetActive(true);
        if (m_Grid != null)
        {
            // The grid is repositioned after activation so it lays out the now-visible buttons.
            m_Grid.Reposition();
        }
    }

    public void OnClickReturn()
    {
        gameObject.SetActive(false);
    }

    public void OnClickButton()
    {
        gameObject.SetActive(false);
    }

    private void SetProgressTimes(string str)
    {
        if (m_UILabProgressTimes != null)
        {
            m_UILabProgressTimes.text = str;
        }
    }

    private void SetShortage(string str)
    {
        if (m_UILabShortage != null)
        {
            m_UILabShortage.text = str;
        }
    }
}
