/*
 * Shows one ranking row: Initial stores the entry and its index, writes the level, name and score
 * labels, and picks the rank badge through SetRankNum. A click forwards the row index to the UI
 * manager when input is allowed. OnFocuce switches the background between the color captured in
 * Awake and white.
 */
using UnityEngine;
using System.Collections.Generic;

public class ActivityGrowPage_RankBox : MonoBehaviour
{
	[SerializeField]
	UILabel m_UILabName;
	
	[SerializeField]
	UILabel m_Score;

	[SerializeField]
	UISprite m_TopThreeSprite;
	
    [SerializeField]
    UISprite m_NO1Sprite;

    [SerializeField]
    UISprite m_Ten;

    [SerializeField]
    UISprite m_One;

    [SerializeField]
    List<string> m_NumString;

	[SerializeField]
	UISprite m_BG;
	[SerializeField]
	UISprite m_BG2;
    [SerializeField]
    List<string> m_BG2Names;

    public int m_Index;

	public S_GrowRankData m_Data;

    Color m_BtnColor;

	bool m_IsInFocuce;
    void Awake()
    {
        // Keeps the designer-set background color so that OnFocuce(false) can restore it.
        m_BtnColor = m_BG.color;
    }

    public void Initial(S_GrowRankData iData, int iIndex)
    {
		// With null data the row keeps its previous index and data.
		if(iData==null)
		{
			return;
		}
		
		m_Index = iIndex;
		m_Data = iData;
		
        SetRankNum(iData.iRank);

        m_UILabName.text = SentenceManager.GetSystemSentence(152) + iData.iLevel.ToString() + " " + iData.strRoleName;
		m_Score.text = SentenceManager.GetSystemSentence(28013)+" :" + iData.iScore.ToString();
    }

    public void SetRankNum(int iRankNum)
    {
        // m_BG2Names needs at least four entries; entry 3 is the background for any rank outside 1
        // to 3.
        m_BG2.spriteName = m_BG2Names[3];
        if (iRankNum>0 && iRankNum <= 3)
        {
            // For example, rank 2 uses background entry 1 and the sprite m_NumString[0] + "2".
            m_BG2.spriteName = m_BG2Names[iRankNum - 1];
            m_TopThreeSprite.cachedGameObject.SetActive(true);
            m_TopThreeSprite.spriteName = m_NumString[0] + iRankNum.ToString();
            m_NO1Sprite.cachedGameObject.SetActive(true);
        }
        
        else if (iRankNum > 3 && iRankNum <= 9)
        {
            m_One.cachedGameObject.SetActive(true);
            // Ranks 4 to 9 use one digit sprite; rank 7 gives m_NumString[1] + "7".
            m_One.spriteName = m_NumString[1] + iRankNum.ToString();
        }

        else if (iRankNum > 9 && iRankNum <= 50)
        {
            // Ranks 10 to 50 are split into two digits; rank 42 gives "4" for tens and "2" for
            // ones. Ranks above 50 or below 1 get no digits.
            string l_TenNum = iRankNum.ToString().Substring(0, 1);
            string l_OneNum = iRankNum.ToString().Substring(1, 1);
            m_Ten.cachedGameObject.SetActive(true);
            m_One.cachedGameObject.SetActive(true);
            m_Ten.spriteName = m_NumString[1] + l_TenNum;
            m_One.spriteName = m_NumString[1] + l_OneNum;
        }
    }

	void OnClick()
	{
		if(!ActivityGrowSystem.instance.uiManager.IsCanInput(ActivityGrowUIManager.EPage.Rank, false))
		{
			return;
		}
		
		ActivityGrowSystem.instance.uiManager.RankBoxOnClick(m_Index);
	}

    void SwitchClickEnable(bool isEnable)
    {
        BoxCollider l_BoxCollider = GetComponent<BoxCollider>();

        if (l_BoxCollider != null)
        {
            // Does nothing when the object has no BoxCollider.
            l_BoxCollider.enabled = isEnable;
        }
    }
	
	public void OnFocuce(bool iIsFocuce)
	{
		m_IsInFocuce = iIsFocuce;
		
		if(!m_IsInFocuce)
		{
			m_BG.color = m_BtnColor;
		}
		else
		{
			m_BG.color = Color.white;
		}
	}
	
	public bool IsFocuce()
	{
		return m_IsInFocuce;
	}

}
