/*
 * Panel of recommended players. The list is cached per server day through ClientRolesSocialDate
 * under the FriendRecommend key, and each method reloads it from storage by building a new
 * instance. CreateBoxs removes players who are already friends, then clones the row prefab once
 * per remaining record. Inviting a player removes that player from the stored list and rebuilds
 * the rows.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 加入好友的推薦係統
/// </summary>
public class Friend_AddRecommendManager : MonoBehaviour
{
    [SerializeField]
    private UILabel m_UILabTip; // 搜尋次數 顯示Label 
    [SerializeField]
    private Friend_SetFriendFace m_FriendPrefab; //實體化物件
    List<Friend_SetFriendFace> m_AllFriends; //實體化出的物件清單
    [SerializeField]
    private GameObject m_NullTipGO;

    /// <summary>
    /// Set搜尋次數
    /// </summary>
    /// <param name="count"></param>
    private void SetTip(int count)
    {
        // Sentence 12040 shows the row count together with define value 2801.
        if (m_UILabTip != null)
            m_UILabTip.text = string.Format(SentenceManager.GetSystemSentence(12040), count, SentenceManager.GetDefineValueInt(2801));
    }

    /// <summary>
    /// 檢查是否需要獲取更新下一輪數據
    /// </summary>
    /// <returns></returns>
    public bool CheckUpdate()
    {
        ClientRolesSocialDate iSocialDate = new ClientRolesSocialDate(ENUM_RolePrefsString.FriendRecommend, SentenceManager.GetDefineValueInt(2801));
        // Inverted, so true means a new list has to be fetched.
        return !iSocialDate.CheckDate();
    }

    /// <summary>
    /// 由資料庫取資料
    /// </summary>
    /// <param name="datas"></param>
    public void Ready(List<S_SocialData> datas)
    {
        ClientRolesSocialDate iSocialDate = new ClientRolesSocialDate(ENUM_RolePrefsString.FriendRecommend, SentenceManager.GetDefineValueInt(2801));
        // Add clears a previous day's list, skips duplicates and saves before any filtering, so
        // stored records can include players who are already friends.
        iSocialDate.Add(datas.ToArray());
        // CreateBoxs removes existing friends from this same list object.
        CreateBoxs(datas);
    }

    /// <summary>
    /// 已本地存檔重建物件
    /// </summary>
    public void Ready()
    {
        ClientRolesSocialDate iSocialDate = new ClientRolesSocialDate(ENUM_RolePrefsString.FriendRecommend, SentenceManager.GetDefineValueInt(2801));
        // Shows the stored list as it is; this path does not run the day check.
        CreateBoxs(iSocialDate.roles);
    }

    /// <summary>
    /// 實體化物件
    /// </summary>
    /// <param name="datas"></param>
    private void CreateBoxs(List<S_SocialData> datas)
    {
        if (datas == null) return;
        if (m_FriendPrefab == null) return;

        //實體化前先生成 物件群的List
        m_AllFriends = new List<Friend_SetFriendFace>();
        Dictionary<int, S_SocialData> dicFriendData = SWDApplication.instance.roleSystem.m_PlayerRoleData.sFriendData;
        //SocialData中如果已經有好友資料的話,就剃除
        for (int i = datas.Count - 1; i >= 0; i--)
        {
            if (dicFriendData.ContainsKey(datas[i].iTargetRoleID))
            {
                datas.RemoveAt(i);
            }
        }
        //實體化物件 並 Set 資料
        for (int i = 0; i < datas.Count; i++)
        {
            Friend_SetFriendFace go = (Instantiate(m_FriendPrefab) as Friend_SetFriendFace);
            // Rows share the prefab's parent and stack 106 units apart below it; for example, the
            // row at index 2 sits 212 units lower.
            go.transform.parent = m_FriendPrefab.transform.parent;
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = m_FriendPrefab.transform.localPosition + new Vector3(0, -106 * i, 0);

            int iLastLoginYear = SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iLastLoginYearDay;

            // Salon ID indexes map to hair 0, eyes 1, mouth 2, blush 3 and head 4, so each record
            // needs at least five entries.
            go.SetHairPartTexture(datas[i].sSalonID[0], datas[i].iHairColor);
            go.SetHeadPartTexture(datas[i].sSalonID[4]);
            go.SetEyesPartTexture(datas[i].sSalonID[1]);
            go.SetBlushPartTexture(datas[i].sSalonID[3]);
            go.SetMouthPartTexture(datas[i].sSalonID[2]);

            go.SetFriendButtons(datas[i].iTargetRoleID);
            go.iRoleID = datas[i].iTargetRoleID; //和好友系統不同 在這邊的好友ID是RoleID
            go.onClickAdd = OnClickAdd;
            string strLastLogin = string.Empty;
            int iDayAgo = SWDApplication.instance.roleSystem.m_PlayerRoleData.CalLastLoginFewDaysAgo(datas[i].iLastLoginYearDay);
            // 0 days or fewer uses sentence 12006, more than 365 uses 12007, and anything else
            // formats the day count into 12008.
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

            go.SetFriendInfo(datas[i].strRoleName, datas[i].iLevel, strLastLogin);
            go.gameObject.SetActive(true);
            m_AllFriends.Add(go);
        }

        //nullTip Switch
        NullTipSwitch(m_AllFriends.Count == 0);
        //顯示搜尋次數
        SetTip(m_AllFriends.Count);
    }

    private void NullTipSwitch(bool sw)
    {
        if (m_NullTipGO != null)
            m_NullTipGO.SetActive(sw);
    }

    /// <summary>
    /// 按下"邀請好友" 發送好友邀請
    /// </summary>
    /// <param name="roleID"></param>
    private void OnClickAdd(Friend_SetFriendFace roleID)
    {
        ClientRolesSocialDate iSocialDate = new ClientRolesSocialDate(ENUM_RolePrefsString.FriendRecommend, SentenceManager.GetDefineValueInt(2801));
        for (int i = 0; i < iSocialDate.roles.Count; i++)
        {
            if (iSocialDate.roles[i].iTargetRoleID == roleID.iRoleID)
            {
                // A nonzero iFriendFull is passed on as true.
                JsonSlot_Social.ApplyForSocial(iSocialDate.roles[i].iTargetRoleID, iSocialDate.roles[i].iFriendFull != 0);
                //將成功添加的人剃除
                iSocialDate.Less(iSocialDate.roles[i]);
                ClearBoxs();
                CreateBoxs(iSocialDate.roles);
                // The loop has to stop here because the list was just changed.
                break;
            }
        }
    }

    public void OnClickReturn()
    {
        // Rows are cleared only after the fade-out has finished.
        UIFade.FadeInFadeOut(null, gameObject, OnReturnFinished);
    }

    void OnReturnFinished(object obj)
    {
        ClearBoxs();
    }

    void ClearBoxs()
    {
        if (m_AllFriends == null) return;
        for (int i = 0; i < m_AllFriends.Count; i++)
        {
            if (m_AllFriends[i] != null)
            {
                Destroy(m_AllFriends[i].gameObject);
            }
        }
        // Set to null so a repeat call does nothing.
        m_AllFriends = null;
    }

}
