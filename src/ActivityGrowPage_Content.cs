/*
 * Fills the grow activity's main page from the static ActivityGrowSystem.ActivityTmp when the page
 * is entered: notes, the date range, the reward item icon and the score labels. The join and
 * reward buttons are toggled from the static sign-in state se_SignInTyep. Button handlers forward
 * to the UI manager, growSystem or ActivityGrowSystem. On entering, the shared background and
 * buttons fade in with the page; on exiting, only the page itself fades out.
 */
using System.Collections.Generic;
using UnityEngine;

public class ActivityGrowPage_Content : ActivityGrowPage
{
    [SerializeField]
    private GameObject m_PublicBGGO;
    [SerializeField]
    private GameObject m_PublicButtonGO;
    [SerializeField]
    private UILabel[] m_UILabContents;
    [SerializeField]
    private UILabel m_UILabTypeString;
    [SerializeField]
    private UILabel m_UILabCurrValue;    
    [SerializeField]
    private UILabel m_UILabAddValueDay;
    [SerializeField]
    private UILabel m_UILabAddValueWeek;

    /// <summary>
    /// Each of these two arrays needs at least two entries. Index 0 and index 1 are toggled as a
    /// pair by SetSingInAndRewardBtn.
    /// </summary>
    [SerializeField]
    private GameObject[] m_GetRewardButtons;
    [SerializeField]
    private GameObject[] m_JoinButtons;
    [SerializeField]
    private ActivityGrow_DailyReward m_DayRewardPage;
    [SerializeField]
    private GameObject m_ValueObj;
    [SerializeField]
    private UISprite m_RewardIcon;
    [SerializeField]
    private UILabel m_RewardCount;
    [SerializeField]
    private UISprite m_RewardCountBG;
    [SerializeField]
    private UILabel m_RewardName;
    [SerializeField]
    private GameObject m_TipsObj;
    /// <summary>
    /// Local X position for the tips object while the score panel is visible; otherwise X is 0.
    /// </summary>
    [SerializeField]
    private float m_TipsJoinPosX;

    const int COUNT_BG_WIDTH = 15;

    /// <summary>
    /// Added to the reward icon on first use and reused afterwards, so entering the page again does
    /// not stack components.
    /// </summary>
    ItemExplainButton m_Explain;

    public override ActivityGrowUIManager.EPage GetPrevPage()
    {
        return ActivityGrowUIManager.EPage.Null;
    }
    public override string GetTitleString()
    {
        return SentenceManager.GetSystemSentence(28003);
    }
    public override List<GameObject> GetGOsOnEnterPageFadeIn()
    {
        // The shared background and buttons fade in with this page but are left out of the exit
        // list, so they stay visible when leaving.
        return new List<GameObject>() { gameObject, m_PublicBGGO, m_PublicButtonGO };
    }
    public override List<GameObject> GetGOsOnExitPageFadeOut()
    {
        return new List<GameObject>() { gameObject };
    }

    public void OnClickCheckReward()
    {
        // The page changes only after SetUIManaget has supplied a manager.
        if (uiManager != null)
        {
            uiManager.ChangePage(ActivityGrowUIManager.EPage.Reward);
            
        }
    }    
    public void OnClickCheckRank()
    {
        ActivityGrowSystem.instance.PostGetRankData();
    }

    public override void BeforeEnter()
    {
        // Without an activity template nothing is refreshed, and the labels keep their previous
        // text.
        if (ActivityGrowSystem.ActivityTmp != null)
        {
            string beginDate = SetDate(ActivityGrowSystem.ActivityTmp.Begin_Date);//起始時間
            string endDate = SetDate(ActivityGrowSystem.ActivityTmp.End_Date);//結束時間
            string note = string.Empty;
            // A null Note or SubNote shows as an empty label.
            if (ActivityGrowSystem.ActivityTmp.Note != null)
            {
                note = ActivityGrowSystem.ActivityTmp.Note;
            }
            string subNote = string.Empty;
            if (ActivityGrowSystem.ActivityTmp.SubNote != null)
            {
                subNote = ActivityGrowSystem.ActivityTmp.SubNote;
            }
            //=============StartView==============
            m_UILabContents[0].text = note;
            m_UILabContents[1].text = subNote;
            m_UILabContents[2].text = string.Format(SentenceManager.GetSystemSentence(28019), beginDate, endDate);

            SetSingInAndRewardBtn();

            S_Item_Tmp itemTmp = GameDataDB.ItemDB.GetData(ActivityGrowSystem.ActivityTmp.ItemGUID);
            // If the item is not found, only a debug line is logged and the icon keeps its
            // previous content.
            if(itemTmp != null)
            {
                ActivityGrowSystem.instance.SetIconValue(m_RewardIcon, m_RewardCount, m_RewardName, m_RewardCountBG, COUNT_BG_WIDTH, itemTmp);                
                
                if (m_Explain == null)
                    m_Explain = m_RewardIcon.gameObject.AddComponent<ItemExplainButton>();
                m_Explain.SetData(ActivityGrowSystem.ActivityTmp.ItemGUID, ENUM_DrawingBoxDataAwardType.ENUM_DrawingBoxDataAwardType_Item);
            }
            else
            {
                SWDApplication.UniDebug("樣板找不到道具");
            }
        }
    }

    /// <summary>
    /// Expects a yyyyMMdd integer and splits it into 4, 2 and 2 digits with sentence suffixes
    /// between them. For example, 12345678 becomes "1234"+s139+"56"+s22+"78"+s23. Fewer than eight
    /// digits make Substring throw ArgumentOutOfRangeException.
    /// </summary>
    protected string SetDate(int iDate)
    {
        string value = iDate.ToString();
        string resultStr = value.Substring(0, 4) + SentenceManager.GetSystemSentence(139) +
            value.Substring(4, 2) + SentenceManager.GetSystemSentence(22) +
            value.Substring(6, 2) + SentenceManager.GetSystemSentence(23);
        return resultStr;
    }    
    public void SetSingInAndRewardBtn()
    {
        // Everything is hidden and the score panel is shown first; each state below then turns on
        // only its own buttons.
        CloseBtn();
        SetValueAndOpenBG(true);

        // With no sign-up, the score panel is hidden, which also moves the tips to X 0.
        if (ActivityGrowSystem.se_SignInTyep == ActivityGrowSystem.SIGN_IN_TYPE.NONE)// 如果還沒有參加活勳  則關閉領獎按鈕與顯示參加活動按鈕
        {
            m_JoinButtons[0].SetActive(false);
            m_JoinButtons[1].SetActive(true);
            SetValueAndOpenBG(false);
        }
        else if (ActivityGrowSystem.se_SignInTyep == ActivityGrowSystem.SIGN_IN_TYPE.CLOSE_REWARD)// 已經參加了 因為時間沒到不能領獎 所以關閉按鈕
        {
            m_JoinButtons[0].SetActive(true);
            m_JoinButtons[1].SetActive(false);
        }
        else if (ActivityGrowSystem.se_SignInTyep == ActivityGrowSystem.SIGN_IN_TYPE.OPEN_REWARD)// 已經參加而且時間到了 可以領獎
        {
            m_GetRewardButtons[0].SetActive(false);
            m_GetRewardButtons[1].SetActive(true);
        }
        else if (ActivityGrowSystem.se_SignInTyep == ActivityGrowSystem.SIGN_IN_TYPE.GOT_REWARD)// 已經領獎 關閉按鈕
        {
            m_GetRewardButtons[0].SetActive(true);
            m_GetRewardButtons[1].SetActive(false);
        }
        else
        {
            // For an unknown state, all buttons stay hidden while the score panel remains visible.
            SWDApplication.UniDebug("未有參加或領獎任何狀態");//未知的狀態
        }
    }
    public void CloseBtn()
    {
        for (int i = 0; i < m_JoinButtons.Length; i++)
        {
            m_JoinButtons[i].SetActive(false);
        }
        for (int i = 0; i < m_GetRewardButtons.Length; i++)
        {
            m_GetRewardButtons[i].SetActive(false);
        }
    }
    public void OnClickSinginButton()
    {
        // Uses ActivityTmp's GUID, so this handler needs the template to be loaded.
        SWDApplication.instance.growSystem.ServerSignUpGrow(ActivityGrowSystem.ActivityTmp.GetGUID());
    }
    public void OpenRewardPgae()
    {
        m_DayRewardPage.OpenUI();
    }
    public void OpenRewardSuccessPgae(S_Item_Tmp iItemTmp)
    {
        m_DayRewardPage.OnSuccessGetReaward(iItemTmp);
    }
    private void SetValueAndOpenBG(bool iISEnable)
    {
        // When no grow data exists, both score labels show "0".
        S_GrowData data = ActivityGrowSystem.instance.GetGrowData();
        
        if(data != null)
        {
            m_UILabAddValueDay.text = data.iTodayScore.ToString();
            m_UILabAddValueWeek.text = data.iTotalScore.ToString();
        }
        else
        {
            m_UILabAddValueDay.text = "0";
            m_UILabAddValueWeek.text = "0";
        }        
        m_ValueObj.SetActive(iISEnable);
        if(iISEnable)
        {            
            m_TipsObj.transform.localPosition = new Vector3(m_TipsJoinPosX, m_TipsObj.transform.localPosition.y, m_TipsObj.transform.localPosition.z);
        }
        else
        {
            m_TipsObj.transform.localPosition =new Vector3(0, m_TipsObj.transform.localPosition.y, m_TipsObj.transform.localPosition.z);
        }
    }
}
