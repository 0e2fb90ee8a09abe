/*
 * Shows the current player's own entry under a rank list: name, contribution score and either a
 * rank badge drawn by StarAgencyRankUI.SetRankNum or a not-in-rank text.
 */
using System;
using UnityEngine;

public class StarAgencyRankPlayerInfo : MonoBehaviour
{
    [SerializeField]
    private UILabel m_PlayerName;
    [SerializeField]
    private UILabel m_PlayerContribution;
    [SerializeField]
    private UILabel m_Contribution;

    [SerializeField]
    private UISprite m_TopThreeSprite;
    [SerializeField]
    private UISprite m_NO1Sprite;
    [SerializeField]
    private UILabel m_NumLabel;
    [SerializeField]
    private GameObject m_NotInRankText;
    [SerializeField]
    private string m_NumString;

    /// <summary>
    /// The contribution caption is set whatever the data. Null data shows the player's name from
    /// roleSystem, a score of 0 and the not-in-rank text. Data that belongs to another role changes
    /// nothing else.
    /// </summary>
    public void SetPlayerData(S_StarAgencyRankData iData, StarAgencyRankUI iUI, string iContribution)
    {
        if (m_Contribution != null)
        {
            m_Contribution.text = iContribution;
        }

        if (iData != null)
        {
            if (iData.iRoleID.Equals(SWDApplication.instance.roleSystem.GetRoleID()))
            {
                m_PlayerName.text = iData.strRoleName.ToString();
                m_PlayerContribution.text = iData.iScore.ToString();

                // Ranks 1 to 200 inclusive get a badge. A rank of 0, a negative rank or one above
                // 200 hides every badge part and shows the not-in-rank text. A null iUI leaves the
                // badge as it was.
                if (iData.iRank > 0 && iData.iRank <=200)
                {
                    m_NotInRankText.SetActive(false);
                    if (iUI != null)
                    {
                        iUI.SetRankNum(iData.iRank,m_TopThreeSprite, m_NO1Sprite, m_NumLabel, m_NumString);
                    }
                }
                else
                {
                    m_TopThreeSprite.cachedGameObject.SetActive(false);
                    m_NO1Sprite.cachedGameObject.SetActive(false);
                    m_NumLabel.cachedGameObject.SetActive(false);
                    m_NotInRankText.SetActive(true);
                }
            }

        }
        else
        {
            m_PlayerName.text = SWDApplication.instance.roleSystem.GetRoleName();
            m_TopThreeSprite.cachedGameObject.SetActive(false);
            m_NO1Sprite.cachedGameObject.SetActive(false);
            m_NumLabel.cachedGameObject.SetActive(false);
            m_NotInRankText.SetActive(true);
            m_PlayerContribution.text = "0";
        }
    }
}
