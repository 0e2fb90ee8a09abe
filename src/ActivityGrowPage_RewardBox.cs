/*
 * Fills one reward-tier row: icons, counts and plus signs come from ActivityTool for the
 * template's GUID. Indices 0 to 2 show a numbered sprite and a colored mask, and index 0 also
 * shows the crown. Later indices show the given tier text instead.
 */
using UnityEngine;

public class ActivityGrowPage_RewardBox : MonoBehaviour 
{
	[SerializeField]
	UILabel m_UILabNumber;

    [SerializeField]
    UISprite m_TopThree;

    [SerializeField]
    GameObject m_Crown;

    [SerializeField]
    UISprite[] m_Reward_Icon;
    
	[SerializeField]
    UILabel[] m_RewardCount;
    
	[SerializeField]
    GameObject[] m_PlusIcon;

	S_Reward_Tmp m_RewardTmp;

    [SerializeField]
    UISprite m_TopThreeMask;

	
    public void Initail(S_Reward_Tmp iRewardTmp ,int iIndex,string iNoText,Color[] iColors) 
	{
		m_RewardTmp = iRewardTmp;
		if(m_RewardTmp!=null)
		{
			ActivityTool.GetRewardTexture(m_RewardTmp.GUID, m_Reward_Icon, m_RewardCount, m_PlusIcon);
        }

        if (iIndex <= 2)
        {
            int l_Num = iIndex + 1;
            m_TopThree.cachedGameObject.SetActive(true);
            // For example, index 1 gives the sprite name "Num_no2".
            m_TopThree.spriteName = "Num_no" + l_Num.ToString();

            m_TopThreeMask.cachedGameObject.SetActive(true);

            if (iColors != null)
            {
                // A color is applied only when the array has an entry for this index; otherwise
                // the mask keeps its current color.
                if (iIndex <= iColors.Length - 1)
                {
                    m_TopThreeMask.color = iColors[iIndex];
                }
            }

            if (iIndex == 0)
            {
                m_Crown.SetActive(true);
            }
            else
            {
                m_Crown.SetActive(false);
            }
        }

        else
        {
            m_TopThree.cachedGameObject.SetActive(false);

            m_Crown.SetActive(false);
            m_TopThreeMask.cachedGameObject.SetActive(false);
            // Rows after the top three show their tier text in the number label.
            m_UILabNumber.cachedGameObject.SetActive(true);
			if(iIndex>=3)
			{
            	m_UILabNumber.text = iNoText;
			}
        }
    }
}
