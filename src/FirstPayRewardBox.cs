/*
 * Fills one first-pay reward cell with the icon, name and count from the given reward and icon
 * data. It sizes the icon by goods type and attaches an ItemExplainButton configured from the
 * reward's type. The index is stored alongside the reward data.
 */
using UnityEngine;

public class FirstPayRewardBox : MonoBehaviour
{
    private const int CLOTHS_WIDTH = 135;
    private const int CLOTHS_HEIGHT = 120;
    private const int ITEM_SIZE = 100;

    [SerializeField]
    private UISprite m_Icon;
    [SerializeField]
    private UILabel m_RewardName;
    [SerializeField]
    private UILabel m_Count;
    private S_ActivityLoginReward_Tmp.LoginRewardData m_RewardData;
    private int m_Index;

    public void Initial(S_ActivityLoginReward_Tmp.LoginRewardData iRewardData,ActivityTool.RewardDataInfo iIconSetData,int iIndex)
    {
        m_Index = iIndex;
        m_RewardData = iRewardData;
        m_Icon.atlas = ResourceManager.Instance.GetUI(iIconSetData.m_AtlasName);
        m_Icon.spriteName = iIconSetData.m_IconSpritName;
        m_RewardName.text = iIconSetData.m_Name;
        m_Count.text = iRewardData.RewardCount.ToString();
        // Clothes icons get 135 by 120, and every other type is 100 square. The size follows the
        // icon data's type, while the explain setup follows the reward data's type.
        if (iIconSetData.e_Type == ENUM_GoodsType.ENUM_GoodsType_Clothes)
        {
            m_Icon.width = CLOTHS_WIDTH;
            m_Icon.height = CLOTHS_HEIGHT;
        }
        else 
        {
            m_Icon.width = ITEM_SIZE;
            m_Icon.height = ITEM_SIZE;
        }
        SetExplain();
    }

    private void SetExplain()
    {
        if(m_RewardData == null)
        {
            return;
        }

        // The component is added before the type is checked, so types other than clothes,
        // furniture and item get one with no data set.
        ItemExplainButton clsExplain = gameObject.AddComponent<ItemExplainButton>();
        switch (m_RewardData.RewardType)
        {
            case ENUM_GoodsType.ENUM_GoodsType_Clothes:
                clsExplain.SetData(m_RewardData.RewardGUID, ENUM_DrawingBoxDataAwardType.ENUM_DrawingBoxDataAwardType_Clothes);
                break;
            // Furniture uses the same explain type as items.
            case ENUM_GoodsType.ENUM_GoodsType_Furniture:
                clsExplain.SetData(m_RewardData.RewardGUID, ENUM_DrawingBoxDataAwardType.ENUM_DrawingBoxDataAwardType_Item);
                break;
            case ENUM_GoodsType.ENUM_GoodsType_Item:
                clsExplain.SetData(m_RewardData.RewardGUID, ENUM_DrawingBoxDataAwardType.ENUM_DrawingBoxDataAwardType_Item);
                break;
            default:
                break;
        }
    }
}
