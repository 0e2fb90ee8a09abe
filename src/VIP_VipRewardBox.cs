/*
 * Shows one VIP reward as an icon and count inside the info panel. SetReward hides the box when
 * the count is 0 or when the reward resolves to no group. Otherwise it picks a handler class by
 * group, attaches or reuses an item explanation button, activates itself and lets the handler set
 * the icon. Clothes and furniture always show a count of 1.
 */
using UnityEngine;

public class VIP_VipRewardBox : MonoBehaviour {

    #region 設定 UI 图片、数量

    [SerializeField]
    private UISprite	m_UISprICON;

    [SerializeField]
    private UILabel		m_UILabCount;

    public void SetReward(ENUM_DrawingBoxDataAwardType type, int GUID, int count)
    {
        if (count == 0)
        {
            BoxSwitch(false);
            return;
        }
        //----
        IGroupHandler aGroupHandler = GetGroupHandler(type, GUID);

        if (aGroupHandler == null)
        {
            BoxSwitch(false);
            return;
        }
        //----
        //加入物件提示面板
        ItemExplainButton aExplainButton;

        // Reused across calls so repeated SetReward calls do not stack ItemExplainButton
        // components.
        aExplainButton = this.GetComponent<ItemExplainButton>();

        if (aExplainButton == null)
        {
            aExplainButton = this.gameObject.AddComponent<ItemExplainButton>();
        }

        aExplainButton.SetData(GUID, type);
        //--------
        BoxSwitch(true);
        //----
        aGroupHandler.SetItemUI(type, GUID, m_UISprICON);

        if (aGroupHandler.group == ENUM_CraftGroup.ENUM_CraftGroup_Clothes ||
            aGroupHandler.group == ENUM_CraftGroup.ENUM_CraftGroup_Furniture)
        {
            //衣服数量应该永远不大于1
            count = 1;
        }

        // A clothes reward with count 3, for example, shows 1; items show their count as given.
        SetCount(count);
    }

    void SetCount(int count)
    {
        if (m_UILabCount != null)
            m_UILabCount.text = count.ToString();
    }

    #endregion

    #region 輔助方法
    //-------
    private ENUM_CraftGroup GetGroup(ENUM_DrawingBoxDataAwardType awardType, int GUID)
    {
        // GUID 0 maps to MAX, which GetGroupHandler turns into null and SetReward into a hidden
        // box.
        if (GUID == 0)
            return ENUM_CraftGroup.MAX;

        switch (awardType)
        {
            case ENUM_DrawingBoxDataAwardType.ENUM_DrawingBoxDataAwardType_Item:

                S_Item_Tmp itemData;

                itemData = GameDataDB.ItemDB.GetData(GUID);

                if (itemData != null)
                {
                    // Items are split into furniture or plain items by their template type; a
                    // missing template logs a warning and falls through to MAX.
                    if (itemData.Type == ENUM_ItemType.ENUM_AbilityType_Furniture)
                    {
                        return ENUM_CraftGroup.ENUM_CraftGroup_Furniture;
                    }

                    return ENUM_CraftGroup.ENUM_CraftGroup_Item;
                }
                else
                {
                    SWDApplication.UniWarningDebug("ERROR:取群組失敗，找不到道具樣版! 編號:" + GUID);
                }
                break;

            // Clothes are grouped without a template lookup; any other award type logs a warning
            // and returns MAX.
            case ENUM_DrawingBoxDataAwardType.ENUM_DrawingBoxDataAwardType_Clothes:

                return ENUM_CraftGroup.ENUM_CraftGroup_Clothes;
        }

        SWDApplication.UniWarningDebug("ERROR:找不到歸屬群組!");

        return ENUM_CraftGroup.MAX;
    }

    //------
    private IGroupHandler GetGroupHandler(ENUM_DrawingBoxDataAwardType awardType, int GUID)
    {
        ENUM_CraftGroup aGroup;

        aGroup = GetGroup(awardType, GUID);

        IGroupHandler handler;

        switch (aGroup)
        {
            case ENUM_CraftGroup.ENUM_CraftGroup_Item:
                // A new handler object is created on every call.
                handler = new GroupHandler_Item();
                break;

            case ENUM_CraftGroup.ENUM_CraftGroup_Clothes:
                handler = new GroupHandler_Clothes();
                break;

            case ENUM_CraftGroup.ENUM_CraftGroup_Furniture:
                handler = new GroupHandler_Furniture();
                break;

            default:
                handler = null;
                break;
        }

        return handler;
    }
    //----------

    /// <summary>
    /// 設定此 Box 開關
    /// </summary>
    /// <param name="sw"></param>
    private void BoxSwitch(bool sw)
    {
        this.gameObject.SetActive(sw);
    }


    #endregion
}
