/*
 * Shows one reward slot: an icon, a count and a tap-for-details button.
 */
using UnityEngine;

public class OperationRewardQuest_Reward : MonoBehaviour
{
    [SerializeField]
    private UISprite m_RewardIcon;
    [SerializeField]
    private UILabel m_RewardCount;

    private ItemExplainButton m_Explain;

    /// <summary>
    /// Does nothing when the data is null; otherwise adds the explain button to the icon once,
    /// reuses it on later calls, maps clothes to the clothes award type and any other goods type to
    /// items, then sets the icon art and the count text.
    /// </summary>
    public void Initial(ActivityTool.RewardDataInfo iData, int iCount)
    {
        if (iData == null)
        {
            return;
        }            

        if (m_Explain == null)
        {
            m_Explain = m_RewardIcon.gameObject.AddComponent<ItemExplainButton>();
        }        
        m_Explain.SetData(iData.GUID, iData.e_Type == ENUM_GoodsType.ENUM_GoodsType_Clothes ? ENUM_DrawingBoxDataAwardType.ENUM_DrawingBoxDataAwardType_Clothes : 
            ENUM_DrawingBoxDataAwardType.ENUM_DrawingBoxDataAwardType_Item);

        if (m_RewardIcon != null)
        {
            m_RewardIcon.atlas = ResourceManager.Instance.GetUI(iData.m_AtlasName);
            m_RewardIcon.spriteName = iData.m_IconSpritName;
        }
        if (m_RewardCount != null)
        {
            m_RewardCount.text = iCount.ToString();
        }
    }
}
