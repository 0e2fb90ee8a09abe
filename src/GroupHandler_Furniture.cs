/*
 * Handles craft-page queries for furniture recipes and treats furniture as one of a kind: any held
 * count above 0 counts as owned.
 */
using UnityEngine;

public class GroupHandler_Furniture : IGroupHandler
{
    public GroupHandler_Furniture()
    {
        group = ENUM_CraftGroup.ENUM_CraftGroup_Furniture;
    }
    /// <summary>
    /// Owned furniture returns Already without consulting CraftSystem. Otherwise CraftSystem's
    /// general make check decides.
    /// </summary>
    public override CraftSystem.ENUM_MakeStatus CheckMakeStatus(S_Craft_Tmp craftTmp, int amount = 1)
    {
        if (SWDApplication.instance.roleSystem.GetItemCount(craftTmp.ProductItemGUID) > 0)
        {
            return CraftSystem.ENUM_MakeStatus.Already;
        }
        else
        {
            return CraftSystem.CheckMakeStatus(craftTmp, amount);
        }
    }

    /// <summary>
    /// Returns true when no sprite or item template is available, and false once the atlas and
    /// sprite name come from the item template.
    /// </summary>
    public override bool SetItemUI(ENUM_DrawingBoxDataAwardType eType, int GUID, UISprite uiSpr)
    {
        if (uiSpr == null)
            return true;
        S_Item_Tmp item = GameDataDB.ItemDB.GetData(GUID);
        if (item == null)
        {
            SWDApplication.UniWarningDebug("ERROR:設置介面顯示失敗，找不到道具樣版! 編號:" + GUID);
            return true;
        }
        uiSpr.atlas = ResourceManager.Instance.GetUI(item.IconAtlas);
        uiSpr.spriteName = item.IconSprite;
        return false;
    }

    /// <summary>
    /// Caps the craft amount at 1, or 0 once any is held.
    /// </summary>
    public override int CheckMaxAmountRange(S_Craft_Tmp craftTmp, int amount)
    {
        return SWDApplication.instance.roleSystem.GetItemCount(craftTmp.ProductItemGUID) > 0 ? 0 : 1;
    }

    public override string GetItemName(ENUM_DrawingBoxDataAwardType eType, int GUID)
    {
        S_Item_Tmp item = GameDataDB.ItemDB.GetData(GUID);
        if (item == null)
        {
            SWDApplication.UniWarningDebug("ERROR:取道具名稱，找不到道具樣版! 樣版編號:" + GUID);
            return string.Empty;
        }
        return item.Name;
    }

    public override bool IsConsumable(ENUM_DrawingBoxDataAwardType eType, int iGUID, Craft_DetailPage_BoxBase.ENUM_Type type)
    {
        return false;
    }

    public override int GetHoldCount(ENUM_DrawingBoxDataAwardType eType, int GUID)
    {
        // Reports 1 or 0 rather than the real held count.
        return SWDApplication.instance.roleSystem.GetItemCount(GUID) > 0 ? 1 : 0;
    }
}
