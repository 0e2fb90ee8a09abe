/*
 * Answers craft-page questions for activity-group recipes, whose product may be either clothes or
 * an item. Each method branches on the award type, and within items on whether the template's type
 * is furniture. Clothes and furniture are treated as one of a kind: owned or not, with at most one
 * made. Other items stack and defer to CraftSystem's general checks.
 */
using UnityEngine;

public class GroupHandler_Activity : IGroupHandler
{
    public GroupHandler_Activity()
    {
        group = ENUM_CraftGroup.ENUM_CraftGroup_Activity;
    }
    /// <summary>
    /// Owned clothes, or furniture with a count above 0, return Already before CraftSystem's own
    /// check runs. An item GUID with no template returns Shortage.
    /// </summary>
    public override CraftSystem.ENUM_MakeStatus CheckMakeStatus(S_Craft_Tmp craftTmp, int amount = 1)
    {
        if (craftTmp.ProductItemType == ENUM_DrawingBoxDataAwardType.ENUM_DrawingBoxDataAwardType_Clothes)
        {
            if (SWDApplication.instance.roleSystem.CheckHaveClothes(craftTmp.ProductItemGUID))
            {
                return CraftSystem.ENUM_MakeStatus.Already;
            }
            else
            {
                return CraftSystem.CheckMakeStatus(craftTmp, amount);
            }
        }
        else
        {
            S_Item_Tmp itemTmp = GameDataDB.ItemDB.GetData(craftTmp.ProductItemGUID);
            if (itemTmp == null)
            {
                return CraftSystem.ENUM_MakeStatus.Shortage;
            }
            if (itemTmp.Type == ENUM_ItemType.ENUM_AbilityType_Furniture &&
                SWDApplication.instance.roleSystem.GetItemCount(craftTmp.ProductItemGUID) > 0)
            {
                return CraftSystem.ENUM_MakeStatus.Already;
            }
            else
            {
                return CraftSystem.CheckMakeStatus(craftTmp, amount);
            }
        }
    }

    /// <summary>
    /// Returns true when nothing was set (no sprite, a missing template, or an award type other
    /// than Clothes or Item) and false once the atlas and sprite name are assigned.
    /// </summary>
    public override bool SetItemUI(ENUM_DrawingBoxDataAwardType eType, int GUID, UISprite uiSpr)
    {
        if (uiSpr == null)
            return true;
        //設圖檔
        if (eType == ENUM_DrawingBoxDataAwardType.ENUM_DrawingBoxDataAwardType_Clothes)
        {
            S_Clothes_Tmp clothesTmp = GameDataDB.ClothesDB.GetData(GUID);
            if (clothesTmp == null)
            {
                SWDApplication.UniWarningDebug("ERROR:設置介面顯示失敗，找不到道具樣版! 編號:" + GUID);
                return true;
            }
            S_GirlClothesType_Tmp girlClothesTmp = GameDataDB.GirlClothesTypeDB.GetData(clothesTmp.GetGirlClothesTypeGUID());
            if (girlClothesTmp == null)
            {
                SWDApplication.UniWarningDebug("ERROR:設置介面顯示失敗，找不到S_GirlClothesType_Tmp樣版! 編號:" + clothesTmp.GetGirlClothesTypeGUID());
                return true;
            }
            uiSpr.atlas = ResourceManager.Instance.GetUI(clothesTmp.IconAtlas);
            // Clothes sprite names join the clothes IconPath with the part template's
            // PositionIconName, so both templates must resolve.
            uiSpr.spriteName = clothesTmp.IconPath + girlClothesTmp.PositionIconName;
            return false;
        }
        else if (eType == ENUM_DrawingBoxDataAwardType.ENUM_DrawingBoxDataAwardType_Item)
        {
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
        return true;
    }

    /// <summary>
    /// Upper bound for the craft amount. It is 0 or 1 for clothes and furniture, depending on
    /// ownership. For other items it is the define value from GetDefineValueInt(5) divided by the
    /// product's ProductValue, floored. Example: a define of 99 with ProductValue 10 gives 9. Award
    /// types other than Clothes and Item give 0.
    /// </summary>
    public override int CheckMaxAmountRange(S_Craft_Tmp craftTmp, int amount)
    {
        if (craftTmp.ProductItemType == ENUM_DrawingBoxDataAwardType.ENUM_DrawingBoxDataAwardType_Clothes)
        {
            return SWDApplication.instance.roleSystem.CheckHaveClothes(craftTmp.ProductItemGUID) ? 0 : 1;
        }
        else if (craftTmp.ProductItemType == ENUM_DrawingBoxDataAwardType.ENUM_DrawingBoxDataAwardType_Item)
        {
            S_Item_Tmp itemTmp = GameDataDB.ItemDB.GetData(craftTmp.ProductItemGUID);
            if (itemTmp.Type == ENUM_ItemType.ENUM_AbilityType_Furniture)
            {
                return SWDApplication.instance.roleSystem.GetItemCount(craftTmp.ProductItemGUID) > 0 ? 0 : 1;
            }
            int total = Mathf.FloorToInt((float)SentenceManager.GetDefineValueInt(5) / (float)craftTmp.ProductValue);
            return total;
        }
        return 0;
    }

    public override string GetItemName(ENUM_DrawingBoxDataAwardType eType, int GUID)
    {
        if (eType == ENUM_DrawingBoxDataAwardType.ENUM_DrawingBoxDataAwardType_Clothes)
        {
            S_Clothes_Tmp clothes = GameDataDB.ClothesDB.GetData(GUID);
            if (clothes == null)
            {
                SWDApplication.UniWarningDebug("ERROR:取道具名稱，找不到服飾樣版! 樣版編號:" + GUID);
                return string.Empty;
            }
            return clothes.Name;
        }
        else if (eType == ENUM_DrawingBoxDataAwardType.ENUM_DrawingBoxDataAwardType_Item)
        {
            S_Item_Tmp item = GameDataDB.ItemDB.GetData(GUID);
            if (item == null)
            {
                SWDApplication.UniWarningDebug("ERROR:取道具名稱，找不到道具樣版! 樣版編號:" + GUID);
                return string.Empty;
            }
            return item.Name;
        }
        return string.Empty;
    }

    /// <summary>
    /// Clothes and furniture are never consumable. Other items are consumable only when the box was
    /// set up as Consumable.
    /// </summary>
    public override bool IsConsumable(ENUM_DrawingBoxDataAwardType eType, int iGUID, Craft_DetailPage_BoxBase.ENUM_Type type)
    {
        if (eType == ENUM_DrawingBoxDataAwardType.ENUM_DrawingBoxDataAwardType_Clothes)
            return false;
        else if (eType == ENUM_DrawingBoxDataAwardType.ENUM_DrawingBoxDataAwardType_Item)
        {
            S_Item_Tmp item = GameDataDB.ItemDB.GetData(iGUID);
            if (item.Type == ENUM_ItemType.ENUM_AbilityType_Furniture)
                return false;
            return type == Craft_DetailPage_BoxBase.ENUM_Type.Consumable;
        }
        return false;
    }

    /// <summary>
    /// Clothes and furniture report 1 or 0, while other items return the real count. A missing item
    /// template reads as 0 held.
    /// </summary>
    public override int GetHoldCount(ENUM_DrawingBoxDataAwardType eType, int GUID)
    {
        if (eType == ENUM_DrawingBoxDataAwardType.ENUM_DrawingBoxDataAwardType_Clothes)
        {
            return SWDApplication.instance.roleSystem.CheckHaveClothes(GUID) ? 1 : 0;
        }
        else if (eType == ENUM_DrawingBoxDataAwardType.ENUM_DrawingBoxDataAwardType_Item)
        {
            S_Item_Tmp item = GameDataDB.ItemDB.GetData(GUID);
            if (item == null)
            {
                return 0;
            }
            if (item.Type == ENUM_ItemType.ENUM_AbilityType_Furniture)
            {
                return SWDApplication.instance.roleSystem.GetItemCount(GUID) > 0 ? 1 : 0;
            }
            return SWDApplication.instance.roleSystem.GetItemCount(GUID);
        }
        return 0;
    }

    /// <summary>
    /// Only clothes carry a level requirement. Items and other types need level 0, and a missing
    /// clothes template also gives 0.
    /// </summary>
    public override int GetNeedLevel(ENUM_DrawingBoxDataAwardType eType, int GUID)
    {
        if (eType == ENUM_DrawingBoxDataAwardType.ENUM_DrawingBoxDataAwardType_Clothes)
        {
            S_Clothes_Tmp clothes = GameDataDB.ClothesDB.GetData(GUID);
            if (clothes == null)
            {
                SWDApplication.UniWarningDebug("ERROR:取道具名稱，找不到服飾樣版! 樣版編號:" + GUID);
                return 0;
            }
            return clothes.ClothesLv;
        }
        else if (eType == ENUM_DrawingBoxDataAwardType.ENUM_DrawingBoxDataAwardType_Item)
        {
            return 0;
        }
        return 0;
    }

    /// <summary>
    /// Says whether the amount can be raised. Only activity-group recipes with a stackable item
    /// product qualify, and then only if CraftSystem allows making amount + 1; for example, amount
    /// 3 checks 4.
    /// </summary>
    public override bool CheckAddStatus(S_Craft_Tmp craftTmp, int amount)
    {
        if (craftTmp.RecipeType == ENUM_CraftGroup.ENUM_CraftGroup_Activity)
        {
            if (craftTmp.ProductItemType == ENUM_DrawingBoxDataAwardType.ENUM_DrawingBoxDataAwardType_Clothes)
                return false;
            S_Item_Tmp itemTmp = GameDataDB.ItemDB.GetData(craftTmp.ProductItemGUID);
            if (itemTmp == null)
                return false;
            if (itemTmp.Type == ENUM_ItemType.ENUM_AbilityType_Furniture) 
                return false;
            return  CraftSystem.CheckMakeStatus(craftTmp, amount + 1) == CraftSystem.ENUM_MakeStatus.Allow;
        }
        return false;
    }

    /// <summary>
    /// Lowering follows the same recipe and product rules as CheckAddStatus and is allowed only
    /// while amount is above 1, so this check never lets the amount drop below 1.
    /// </summary>
    public override bool CheckLessStatus(S_Craft_Tmp craftTmp, int amount)
    {
        if (craftTmp.RecipeType == ENUM_CraftGroup.ENUM_CraftGroup_Activity)
        {
            if (craftTmp.ProductItemType == ENUM_DrawingBoxDataAwardType.ENUM_DrawingBoxDataAwardType_Clothes)
                return false;
            S_Item_Tmp itemTmp = GameDataDB.ItemDB.GetData(craftTmp.ProductItemGUID);
            if (itemTmp == null)
                return false;
            if (itemTmp.Type == ENUM_ItemType.ENUM_AbilityType_Furniture)
                return false;
            return amount > 1;
        }
        return false;
    }
}
