/*
 * Shows one row of a rank list: name, score, contribution caption and a rank badge for an
 * S_StarAgencyRankData entry. The row keeps the entry, its index and the owning StarAgencyRankUI,
 * which also draws the badge. Visit clicks are passed back to that UI with both the data index and
 * the slot index set by SetPersonalIndex. Focus switches the background between its original
 * colour and white.
 */
using System;
using UnityEngine;

public class StarAgencyRankBox : MonoBehaviour
{
    [SerializeField]
    private UILabel m_UILabName;
    [SerializeField]
    private UILabel m_Score;
    [SerializeField]
    private UILabel m_Contribution;

    [SerializeField]
    private UISprite m_TopThreeSprite;

    [SerializeField]
    private UISprite m_NO1Sprite;
    [SerializeField]
    private UILabel m_NumLabel;
    [SerializeField]
    private string m_NumString;

    [SerializeField]
    private UISprite m_BG;

    [SerializeField]
    private GameObject m_VistBtn;

    /// <summary>
    /// m_DataIndex is the entry's position as given by the caller. m_ItemIndex is a separate slot
    /// index, set only through SetPersonalIndex. Both are passed back on a visit click.
    /// </summary>
    private StarAgencyRankUI m_UIRank;
    public int m_DataIndex;
    public S_StarAgencyRankData m_Data;
    private Color m_BtnColor;
    private bool m_IsInFocuce;
    private int m_ItemIndex;

    public int ItemInde
    {
        get
        {
            return m_ItemIndex;
        }
    }

    /// <summary>
    /// Saves the background's starting colour so that OnFocuce(false) can restore it after focus
    /// has turned it white.
    /// </summary>
    private void Awake()
    {
        if (m_BG != null)
        {
            m_BtnColor = m_BG.color;
        }
    }

    public void SetPersonalIndex(int iItemIndex)
    {
        m_ItemIndex = iItemIndex;
    }

    /// <summary>
    /// Null data leaves the row unchanged. iUIRank must not be null, because SetRankNum is called
    /// on it. The visit button is hidden only on the row whose role ID equals the current player's.
    /// </summary>
    public void PersonalSetInfo(S_StarAgencyRankData iData, int iDataIndex, StarAgencyRankUI iUIRank, string iContributionString)
    {
        if (iData == null)
        {
            return;
        }
        if (m_Contribution != null)
        {
            m_Contribution.text = iContributionString;
        }
        m_Data = iData;
        m_DataIndex = iDataIndex;
        m_UIRank = iUIRank;
        m_UILabName.text = iData.strRoleName;
        m_Score.text = iData.iScore.ToString();
        m_UIRank.SetRankNum(iData.iRank, m_TopThreeSprite, m_NO1Sprite, m_NumLabel, m_NumString);
        gameObject.SetActive(true);
        if (iData.iRoleID.Equals(SWDApplication.instance.roleSystem.GetRoleID()))
        {
            m_VistBtn.SetActive(false);
        }
        else
        {
            m_VistBtn.SetActive(true);
        }
    }

    /// <summary>
    /// Fills the row like PersonalSetInfo but leaves the visit button as it was.
    /// </summary>
    public void CompanySetInfo(S_StarAgencyRankData iData, int iIndex, StarAgencyRankUI iUIRank, string iContributionString)
    {
        if (iData == null)
        {
            return;
        }
        if (m_Contribution != null)
        {
            m_Contribution.text = iContributionString;
        }
        m_Data = iData;
        m_UIRank = iUIRank;
        m_DataIndex = iIndex;
        m_UILabName.text = iData.strRoleName;
        m_Score.text = iData.iScore.ToString();
        m_UIRank.SetRankNum(iData.iRank, m_TopThreeSprite, m_NO1Sprite, m_NumLabel, m_NumString);
        gameObject.SetActive(true);
    }

    /// <summary>
    /// Turns the row's click collider on or off if the row has one.
    /// </summary>
    private void SwitchClickEnable(bool isEnable)
    {
        BoxCollider tCollider = gameObject.GetComponent<BoxCollider>();

        if (tCollider != null)
        {
            tCollider.enabled = isEnable;
        }
    }

    /// <summary>
    /// Without a background nothing is recorded either, so IsFocuce keeps returning the last stored
    /// value.
    /// </summary>
    public void OnFocuce(bool iIsFocuce)
    {
        if (m_BG != null)
        {
            m_IsInFocuce = iIsFocuce;
            if (!m_IsInFocuce)
            {
                m_BG.color = m_BtnColor;

            }
            else
            {
                m_BG.color = Color.white;
            }
        }
    }

    public bool IsFocuce()
    {
        return m_IsInFocuce;
    }

    /// <summary>
    /// Ignored until a Set*Info call has stored the owning UI.
    /// </summary>
    public void OnClickVist()
    {
        if (m_UIRank != null)
        {
            m_UIRank.OnClickVist(m_DataIndex, m_ItemIndex);
        }
    }
}
