/*
 * Shows one reward as an icon with a count and attaches an ItemExplainButton to the icon so the
 * reward can be inspected; null reward info hides the box instead.
 */
using UnityEngine;

public class StarAgencyLastWeekRewardBox : MonoBehaviour
{
    [SerializeField]
    private UISprite m_Icon;

    [SerializeField]
    private UILabel m_Count;

    private ItemExplainButton m_Explain;

    /// <summary>
    /// The icon comes from the atlas and sprite named in the reward info. The explain component is
    /// added on the first call and reused afterwards. Clothes rewards use the clothes award type,
    /// and all other goods types use the item type.
    /// </summary>
    public void Initial(ActivityTool.RewardDataInfo iRewardInfo, int iCount)
    {
        if (iRewardInfo == null)
        {
            gameObject.SetActive(false);
            return;
        }

        m_Icon.atlas = ResourceManager.Instance.GetUI(iRewardInfo.m_AtlasName);
        m_Icon.spriteName = iRewardInfo.m_IconSpritName;
        m_Count.text = iCount.ToString();
        if (m_Explain == null)
        {
            m_Explain = m_Icon.cachedGameObject.AddComponent<ItemExplainButton>();
        }
        if (iRewardInfo.e_Type == ENUM_GoodsType.ENUM_GoodsType_Clothes)
        {
            m_Explain.SetData(iRewardInfo.GUID, ENUM_DrawingBoxDataAwardType.ENUM_DrawingBoxDataAwardType_Clothes);
        }
        else
        {
            m_Explain.SetData(iRewardInfo.GUID, ENUM_DrawingBoxDataAwardType.ENUM_DrawingBoxDataAwardType_Item);
        }
        gameObject.SetActive(true);
    }

    public void SetPos(Vector3 iPos)
    {
        this.transform.localPosition = iPos;
    }
}
