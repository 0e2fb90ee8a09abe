/*
 * Shows one row of the reward table: a rank badge for a reward band plus one icon per reward
 * entry. Personal and company rows differ only in how the band is labelled, through
 * PersonalSetRankNum and the band overload of SetRankNum. StarAgencyLastWeekReward uses the static
 * single-rank SetRankNum for one agency rank. CreateReward fills the m_Icon template with the
 * first entry and clones it to the left for each further entry.
 */
using System;
using UnityEngine;

public class StarAgencyRankRewardBox : MonoBehaviour
{
    [Serializable]
    public class RewardBoxData
    {
        public UISprite m_Reward;
        public UILabel m_RewardCount;
    }

    [SerializeField]
    private UISprite m_TopThreeSprite;
    [SerializeField]
    private GameObject m_Crown;
    [SerializeField]
    private string m_NumString;
    [SerializeField]
    private UILabel m_RewardNo;

    [SerializeField]
    private float m_RewardIconInterval;

    [SerializeField]
    private GameObject m_Icon;

    private StarAgencyRankUI m_UIRank;
    public int m_Index;

    private bool m_IsPlayerData;

    public void PersonalSetInfo(S_StarAgencyReward_Tmp _Tmp, int iIndex)
    {
        PersonalSetRankNum(_Tmp, m_TopThreeSprite, m_Crown, m_RewardNo, m_NumString);
        gameObject.SetActive(true);
        CreateReward(_Tmp);

    }

    public void CompanySetInfo(S_StarAgencyReward_Tmp _Tmp, int iIndex)
    {
        SetRankNum(_Tmp, m_TopThreeSprite, m_Crown, m_RewardNo, m_NumString);

        gameObject.SetActive(true);
        CreateReward(_Tmp);
    }

    /// <summary>
    /// The first entry reuses m_Icon. Each later entry i is a clone moved left by i *
    /// m_RewardIconInterval, so an interval of 80 puts entry 2 at 160 left of the template. A null
    /// icon lookup is passed on, and the box then hides itself.
    /// </summary>
    private void CreateReward(S_StarAgencyReward_Tmp _Tmp)
    {
        for (int i = 0; i < _Tmp.m_RewardDatas.Count; i++)
        {

            if (i == 0)
            {
                StarAgencyLastWeekRewardBox tMode = m_Icon.GetComponent<StarAgencyLastWeekRewardBox>();
                ActivityTool.RewardDataInfo tRewardData = ActivityTool.GetIconData(_Tmp.m_RewardDatas[i].AwardGUID, _Tmp.m_RewardDatas[i].AwardType);
                // An entry is skipped when the icon object has no StarAgencyLastWeekRewardBox
                // component.
                if (tMode == null)
                {
                    continue;
                }
                tMode.Initial(tRewardData, _Tmp.m_RewardDatas[i].AwardCount);
            }
            else
            {
                GameObject Newgo = (GameObject)GameObject.Instantiate(m_Icon.gameObject);
                Newgo.transform.parent = m_Icon.transform.parent;
                Newgo.transform.localScale = m_Icon.transform.localScale;
                Newgo.transform.localPosition = m_Icon.transform.localPosition + new Vector3(i * -m_RewardIconInterval, 0, 0);
                StarAgencyLastWeekRewardBox tMode = Newgo.GetComponent<StarAgencyLastWeekRewardBox>();
                ActivityTool.RewardDataInfo tRewardData = ActivityTool.GetIconData(_Tmp.m_RewardDatas[i].AwardGUID, _Tmp.m_RewardDatas[i].AwardType);
                if (tMode == null)
                {
                    continue;
                }
                tMode.Initial(tRewardData, _Tmp.m_RewardDatas[i].AwardCount);
            }
        }
    }

    /// <summary>
    /// Any rank up to 3, including 0 or a negative rank, shows the sprite named iNumString followed
    /// by the number, with the crown only on rank 1. Higher ranks show the number as text. The
    /// top-three branch does not touch iRewardNo, so that label keeps its earlier visibility.
    /// </summary>
    public static void SetRankNum(int iNo, UISprite iTopThree, GameObject iCrown, UILabel iRewardNo, string iNumString)
    {
        if (iNo <= 3)
        {
            int tNo = iNo;
            iTopThree.cachedGameObject.SetActive(true);
            iTopThree.spriteName = iNumString + tNo.ToString();
            if (iNo == 1)
            {
                iCrown.SetActive(true);
            }
            else
            {
                iCrown.SetActive(false);
            }

        }
        else
        {
            iTopThree.cachedGameObject.SetActive(false);
            iCrown.SetActive(false);
            iRewardNo.cachedGameObject.SetActive(true);
            iRewardNo.text = iNo.ToString();
        }
    }

    /// <summary>
    /// Labels a company band by Rank_Lowest. A lowest rank of 1 to 3 uses the sprite, 4 to 9 shows
    /// that single number, and 10 or more shows "lowest~highest", for example "11~20".
    /// </summary>
    public static void SetRankNum(S_StarAgencyReward_Tmp _Tmp, UISprite iTopThree, GameObject iCrown, UILabel iRewardNo, string iNumString)
    {
        if (_Tmp.Rank_Lowest <= 3)
        {
            int tNo = _Tmp.Rank_Lowest;
            iTopThree.cachedGameObject.SetActive(true);
            iTopThree.spriteName = iNumString + tNo.ToString();
            if (_Tmp.Rank_Lowest == 1)
            {
                iCrown.SetActive(true);
            }
            else
            {
                iCrown.SetActive(false);
            }

        }
        else if (_Tmp.Rank_Lowest <= 9)
        {
            iTopThree.cachedGameObject.SetActive(false);
            iCrown.SetActive(false);
            iRewardNo.cachedGameObject.SetActive(true);
            string tNo = _Tmp.Rank_Lowest.ToString();
            iRewardNo.text = tNo;
        }
        else
        {
            iTopThree.cachedGameObject.SetActive(false);
            iCrown.SetActive(false);
            iRewardNo.cachedGameObject.SetActive(true);
            string tRankNum = _Tmp.Rank_Lowest.ToString() + "~" + _Tmp.Rank_Highest.ToString();
            iRewardNo.text = tRankNum;
        }
    }
    /// <summary>
    /// Personal bands have no single-number case, so any band starting above 3 reads as a range; a
    /// band from 4 to 10 shows "4~10".
    /// </summary>
    public static void PersonalSetRankNum(S_StarAgencyReward_Tmp _Tmp, UISprite iTopThree, GameObject iCrown, UILabel iRewardNo, string iNumString)
    {
        if (_Tmp.Rank_Lowest <= 3)
        {
            int tNo = _Tmp.Rank_Lowest;
            iTopThree.cachedGameObject.SetActive(true);
            iTopThree.spriteName = iNumString + tNo.ToString();
            if (_Tmp.Rank_Lowest == 1)
            {
                iCrown.SetActive(true);
            }
            else
            {
                iCrown.SetActive(false);
            }

        }
        else
        {
            iTopThree.cachedGameObject.SetActive(false);
            iCrown.SetActive(false);
            iRewardNo.cachedGameObject.SetActive(true);
            string tRankNum = _Tmp.Rank_Lowest.ToString() + "~" + _Tmp.Rank_Highest.ToString();
            iRewardNo.text = tRankNum;
        }
    }
}
