/*
 * Routes between the search and recommend panels of the add-friend screen. Recommendations come
 * from storage when the stored list is for the current day; otherwise PostGetRecommendList starts
 * a new list and sends a request. OnGetOnce collects records and OnGetListSuccess hands them to
 * the recommend panel, so PostGetRecommendList must run before OnGetOnce.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 加入好友的分頁管理器
/// </summary>
public class Friend_AddManager : MonoBehaviour
{
    [SerializeField]
    private Friend_AddSearchManager m_Search;
    [SerializeField]
    private Friend_AddRecommendManager m_Recommend;
    List<S_SocialData> m_TempDatas;

    public static Friend_AddManager instance { get; private set; }

    private void Awake()
    {
        instance = this;
    }

    public void OnClickSearch()
    {
        UIFade.FadeInFadeOut(m_Search.gameObject);
    }

    public void OnClickRecommend()
    {
        // CheckUpdate is true when the stored list is not for the current server day.
        if (m_Recommend.CheckUpdate())
        {
            PostGetRecommendList();
        }
        else
        {
            m_Recommend.Ready();
            UIFade.FadeInFadeOut(m_Recommend.gameObject);
        }
    }

    private void PostGetRecommendList()
    {
        // A new list replaces any records collected earlier.
        m_TempDatas = new List<S_SocialData>();
        JsonSlot_Social.GetRecommendList();
    }

    public void OnSearchSuccess(S_SocialData SocialData)
    {
        m_Search.OnSearchSuccess(SocialData);
    }

    public void OnInviteSuccess()
    {
        m_Search.OnInviteSuccess();
    }

    public void OnGetOnce(S_SocialData data)
    {
        // m_TempDatas is only created by PostGetRecommendList.
        m_TempDatas.Add(data);
    }

    public void OnGetListSuccess()
    {
        // Ready saves these records and builds the rows.
        m_Recommend.Ready(m_TempDatas);
        UIFade.FadeInFadeOut(m_Recommend.gameObject);
    }
}
