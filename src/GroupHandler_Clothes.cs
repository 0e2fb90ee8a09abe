/*
 * Handles craft-page queries for clothes recipes and treats the product or box as clothes whatever
 * award type is passed. Ownership drives most answers: owned clothes report Already, a max amount
 * of 0 and a hold count of 1. Otherwise CraftSystem's general make check decides.
 */
using UnityEngine;

public class GroupHandler_Clothes : IGroupHandler
{
    public GroupHandler_Clothes()
    {
        group = ENUM_CraftGroup.ENUM_CraftGroup_Clothes;
    }
    public override CraftSystem.ENUM_MakeStatus CheckMakeStatus(S_Craft_Tmp craftTmp, int amount = 1)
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

    /// <summary>
    /// Returns true when nothing was set, and false after assigning the atlas and a sprite name
    /// built from the clothes IconPath and the part's PositionIconName.
    /// </summary>
    public override bool SetItemUI(ENUM_DrawingBoxDataAwardType eType, int GUID, UISprite uiSpr)
    {
        if (uiSpr == null)
            return true;
        //設圖檔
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
        uiSpr.spriteName = clothesTmp.IconPath + girlClothesTmp.PositionIconName;
        return false;
    }

    /// <summary>
    /// At most one piece can be crafted: 1 if not owned, 0 once owned.
    /// </summary>
    public override int CheckMaxAmountRange(S_Craft_Tmp craftTmp, int amount)
    {
       return  SWDApplication.instance.roleSystem.CheckHaveClothes(craftTmp.ProductItemGUID) ? 0 : 1;
    }

    public override string GetItemName(ENUM_DrawingBoxDataAwardType eType, int GUID)
    {
        S_Clothes_Tmp clothes = GameDataDB.ClothesDB.GetData(GUID);
        if (clothes == null)
        {
            SWDApplication.UniWarningDebug("ERROR:取道具名稱，找不到服飾樣版! 樣版編號:" + GUID);
            return string.Empty;
        }
        return clothes.Name;
    }

    /// <summary>
    /// Clothes boxes never count as consumable, whatever box type is passed.
    /// </summary>
    public override bool IsConsumable(ENUM_DrawingBoxDataAwardType eType, int iGUID, Craft_DetailPage_BoxBase.ENUM_Type type)
    {
        return false;
    }

    public override int GetHoldCount(ENUM_DrawingBoxDataAwardType eType, int GUID)
    {
        return SWDApplication.instance.roleSystem.CheckHaveClothes(GUID)? 1 : 0;
    }

    /// <summary>
    /// The level requirement is the clothes template's ClothesLv, or 0 when the template is
    /// missing.
    /// </summary>
    public override int GetNeedLevel(ENUM_DrawingBoxDataAwardType eType, int GUID)
    {
        S_Clothes_Tmp clothes = GameDataDB.ClothesDB.GetData(GUID);
        if (clothes == null)
        {
            SWDApplication.UniWarningDebug("ERROR:取道具名稱，找不到服飾樣版! 樣版編號:" + GUID);
            return 0;
        }
        return clothes.ClothesLv;
    }
}
