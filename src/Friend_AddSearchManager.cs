/*
 * Searches for a player by game ID. The input is reduced to its digits and parsed, the game
 * database identity is looked up, and SearchRoleID is sent. A result fills the single result row
 * and is kept for OnClickInvite; returning clears the input and hides the row.
 */
using System;
using UnityEngine;

public class Friend_AddSearchManager : MonoBehaviour
{
    [SerializeField]
    private UIInput m_Input;
    [SerializeField]
    private Friend_SetFriendFace m_Friend;

    S_SocialData m_SocialData;
    
    public void OnClickSearch()
    {
        int iGameID = 0;
        long iValue;
        // Empty input or input with no digits leaves nothing to search for.
        if (!long.TryParse(SWDApplication.GetDecimalString(m_Input.value), out iValue))
        {
            return;
        }
        // Values above int.MaxValue leave iGameID at 0, and the search is still sent with 0.
        if (iValue <= int.MaxValue)
        {
            iGameID = (int)iValue;
        }

        int iGameDbID = SWDApplication.instance.roleSystem.GetGameDbIdentity(iGameID);
        JsonSlot_Social.SearchRoleID(iGameID, iGameDbID);
    }

    public void OnSearchSuccess(S_SocialData socialData)
    {
        if (m_Friend == null)
        {
            return;
        }

        if (socialData == null)
        {
            return;
        }
        // Kept for OnClickInvite; a null result leaves the previous record in place.
        m_SocialData = socialData;

        int iLastLoginYear = SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iLastLoginYearDay;
        // Same salon ID index mapping as the recommend rows: hair 0, eyes 1, mouth 2, blush 3,
        // head 4.
        m_Friend.SetHairPartTexture(socialData.sSalonID[0], socialData.iHairColor);
        m_Friend.SetHeadPartTexture(socialData.sSalonID[4]);
        m_Friend.SetEyesPartTexture(socialData.sSalonID[1]);
        m_Friend.SetBlushPartTexture(socialData.sSalonID[3]);
        m_Friend.SetMouthPartTexture(socialData.sSalonID[2]);
        m_Friend.SetFriendButtons(socialData.iTargetRoleID);
        m_Friend.iRoleID = socialData.iTargetRoleID; //和好友系統不同 這邊的ID是RoleID
        string strLastLogin = string.Empty;
        int iDayAgo = SWDApplication.instance.roleSystem.m_PlayerRoleData.CalLastLoginFewDaysAgo(socialData.iLastLoginYearDay);
        // 0 days or fewer uses sentence 12006, more than 365 uses 12007, and anything else formats
        // the day count into 12008.
        if (iDayAgo <= 0)
        {
            strLastLogin = SentenceManager.GetSystemSentence(12006);
        }
        else if (iDayAgo > 365)
        {
            strLastLogin = SentenceManager.GetSystemSentence(12007);
        }
        else
        {
            strLastLogin = String.Format(SentenceManager.GetSystemSentence(12008), iDayAgo);
        }

        m_Friend.SetFriendInfo(socialData.strRoleName, socialData.iLevel, strLastLogin);
        m_Friend.gameObject.SetActive(true);
    }

    public void OnClickReturn()
    {
        UIFade.FadeInFadeOut(null, gameObject, OnReturnFinished);
    }

    void OnReturnFinished(object obj)
    {
        if (m_Input != null)
        {
            m_Input.value = string.Empty;
        }
        if (m_Friend != null)
        {
            m_Friend.gameObject.SetActive(false);
        }
    }

    public void OnClickInvite()
    {
        // Depends on an earlier successful search having set m_SocialData.
        JsonSlot_Social.ApplyForSocial(m_SocialData.iTargetRoleID, m_SocialData.iFriendFull != 0);
    }

    public void OnInviteSuccess()
    {
        if (m_Friend != null)
        {
            // Only the result row is hidden; the input text stays.
            m_Friend.gameObject.SetActive(false);
        }
    }
}
