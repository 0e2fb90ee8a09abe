/*
 * Shows one reward slot of a login-reward package. Initial fills the icon, name and count and
 * sizes the icon, then ChangeType picks one of three states. Only a box in the TodayReward state
 * reacts to a click, by passing its index to the UI manager to claim it. The Got and None states
 * instead get an item explain button for the reward.
 */
using UnityEngine;

public class ActivityLoginRewardBox : MonoBehaviour
{
    /// <summary>
    /// Clothes icons use a 135 by 120 frame; every other goods type gets a 100 by 100 square.
    /// </summary>
    private const int CLOTHS_WIDTH = 135;
    private const int CLOTHS_HEIGHT = 120;
    private const int ITEM_SIZE = 100;
    [SerializeField]
    private UISprite m_Icon;
    [SerializeField]
    private UILabel m_RewardName;
    [SerializeField]
    private UILabel m_Count;
    [SerializeField]
    private GameObject m_CanGetObj;
    [SerializeField]
    private GameObject m_AlreadyGetObj;
    private ActivityLoginRewardUIManage.GetRewardType e_Type;
    private S_ActivityLoginReward_Tmp.LoginRewardData m_RewardData;
    private int m_Index;
    /// <summary>
    /// The index is this box's position in the package's reward list and is what a click sends back
    /// for claiming.
    /// </summary>
    public void Initial(S_ActivityLoginReward_Tmp.LoginRewardData iRewardData, ActivityTool.RewardDataInfo iIconSetData, int iIndex, ActivityLoginRewardUIManage.GetRewardType ie_RewardType = ActivityLoginRewardUIManage.GetRewardType.None)
    {
        m_Index = iIndex;
        m_RewardData = iRewardData;
        m_Icon.atlas = ResourceManager.Instance.GetUI(iIconSetData.m_AtlasName);
        m_Icon.spriteName = iIconSetData.m_IconSpritName;
        m_RewardName.text = iIconSetData.m_Name;
        m_Count.text = iRewardData.RewardCount.ToString();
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
        ChangeType(ie_RewardType);
    }
    /// <summary>
    /// Click handler; boxes in the Got or None state ignore clicks, so a reward can only be claimed
    /// from the TodayReward state.
    /// </summary>
    private void OnClick()
    {
        if (e_Type == ActivityLoginRewardUIManage.GetRewardType.TodayReward)
        {
            ActivityLoginRewardSys.instance.uiManager.SendRewardDataToServer(m_Index);
        }

    }

    /// <summary>
    /// TodayReward shows the can-get marker and adds no explain button, so a click goes to
    /// claiming. Got and None attach one, which shows the reward's details instead.
    /// </summary>
    public void ChangeType(ActivityLoginRewardUIManage.GetRewardType ie_RewardType)
    {
        e_Type = ie_RewardType;
        if (ie_RewardType == ActivityLoginRewardUIManage.GetRewardType.Got)
        {
            m_CanGetObj.SetActive(false);
            m_AlreadyGetObj.SetActive(true);
            SetExplain();
        }
        else if (ie_RewardType == ActivityLoginRewardUIManage.GetRewardType.None)
        {
            m_CanGetObj.SetActive(false);
            m_AlreadyGetObj.SetActive(false);
            SetExplain();
        }
        else if (ie_RewardType == ActivityLoginRewardUIManage.GetRewardType.TodayReward)
        {
            m_CanGetObj.SetActive(true);
            m_AlreadyGetObj.SetActive(false);
        }
    }

    /// <summary>
    /// Adds a new ItemExplainButton on each call and maps goods type to award type: clothes stay
    /// clothes, while furniture and items both use the item type. Other types get the component
    /// with no data set.
    /// </summary>
    private void SetExplain()
    {
        if (m_RewardData == null)
        {
            return;
        }
        ItemExplainButton battlePropExplain = gameObject.AddComponent<ItemExplainButton>();
        switch (m_RewardData.RewardType)
        {
            case ENUM_GoodsType.ENUM_GoodsType_Clothes:
                battlePropExplain.SetData(m_RewardData.RewardGUID, ENUM_DrawingBoxDataAwardType.ENUM_DrawingBoxDataAwardType_Clothes);
                break;
            case ENUM_GoodsType.ENUM_GoodsType_Furniture:
                battlePropExplain.SetData(m_RewardData.RewardGUID, ENUM_DrawingBoxDataAwardType.ENUM_DrawingBoxDataAwardType_Item);
                break;
            case ENUM_GoodsType.ENUM_GoodsType_Item:
                battlePropExplain.SetData(m_RewardData.RewardGUID, ENUM_DrawingBoxDataAwardType.ENUM_DrawingBoxDataAwardType_Item);
                break;
            default:
                break;
        }
    }
}
