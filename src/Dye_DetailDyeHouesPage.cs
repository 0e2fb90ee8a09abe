/*
 * Shows the detail page for a dye-house formula: the product, its currency cost and the required
 * materials. It enables the confirm button only when the player holds enough of each material.
 * Initial fills in the product and the cost, then sets m_IsOpenButton from the formula's make
 * status. SetAllMaterial then clears that flag on any shortage, after which the button collider,
 * label and explain icon are refreshed and the page fades in. Material slot 0 holds the required
 * garment, and item materials fill slots from 1 through a shared index. A click re-checks the
 * currency and whether the garment is worn or in the outfit, then opens a check page that calls
 * back into OnExecute.
 */
using UnityEngine;

public class Dye_DetailDyeHouesPage : Dye_DetailpageBase
{
    [SerializeField]
    private UILabel m_ProductHoldCount;

    [SerializeField]
    private Dye_DyeHouseMaterialItem[] m_Materials;

    [SerializeField]
    private UILabel m_ButtonLabel;

    [SerializeField]
    private Color m_ShortageColor;

    [SerializeField]
    private Color m_NormalColor;

    [SerializeField]
    private UISprite m_CostIcon;

    [SerializeField]
    private UILabel m_CostCountLebal;

    [SerializeField]
    private string[] m_CostIconName;

    /// <summary>
    /// Assigned only in SetClothMaterial, and only after both garment lookups succeed.
    /// OnClickButton reads its wear position and GUID, so Initial must have run first.
    /// </summary>
    private S_Clothes_Tmp m_ClothesTmp;

    public Dye_DetailDyeHouesPage()
        :base()
    {
        // Fixing the group here lets Initial reject formula data that belongs to another group.
        e_GroupType = DyeSystem.DyeGroup.DyeHouse;
    }

    public override void Initial(DyeSystem.FormulaItemData iFormulaData, System.Action iCallback)
    {
        // Rejected data returns without invoking iCallback and without fading the page in.
        if (iFormulaData == null || iFormulaData.e_FormulaGroupType != e_GroupType)
        {
            return;
        }

        // The base call stores m_FormulaData, which SetProductInfo and SetCostInfo read, so it has
        // to come first.
        base.Initial(iFormulaData, iCallback);
        SetProductInfo();
        SetCostInfo();

        // The button starts open only for Allow; SetAllMaterial below may then close it on
        // any shortage, so it must run after this.
        if (iFormulaData.e_MakeStatus == DyeSystem.ENUM_MakeStatus.Allow)
        {
            m_IsOpenButton = true;
        }
        else
        {
            m_IsOpenButton = false;
        }

        SetAllMaterial(iFormulaData.GUID);
        // Pushes the final m_IsOpenButton to the collider and button state, and SetButtonLabel
        // then picks the matching text.
        ConfirmButtonEnable();
        SetButtonLabel();
        IsOpenExPlain();
        FadeIn(gameObject, iCallback);
    }

    private void SetProductInfo()
    {
        // The product is looked up in the clothes table. If it is missing, a warning is logged and
        // neither the product text, the icon nor the hold count is updated.
        S_Clothes_Tmp tmp = GameDataDB.ClothesDB.GetData(m_FormulaData.ProductGUID);
        if (tmp == null)
        {
            SWDApplication.UniWarningDebug("ERROR:找不到服飾樣版! 編號:" + m_FormulaData.ProductGUID);
            return;
        }

        SetProductContent(tmp.Note, m_FormulaData.ItemName);
        SetProductIcon(m_FormulaData.AtlasName, m_FormulaData.SprName);

        if (m_ProductHoldCount != null)
        {
            // Shows how many of the product the player already holds.
            m_ProductHoldCount.text = SWDApplication.instance.roleSystem.GetItemCount(m_FormulaData.ProductGUID).ToString();
        }
    }

    private void SetCostInfo()
    {
        S_DyeHouse_Tmp tmp = GameDataDB.DyeHouseDB.GetData(m_FormulaData.GUID);
        if (tmp == null)
        {
            return;
        }

        // Type -1 uses m_CostIconName[0] and type -2 uses m_CostIconName[1], so that array needs
        // at least two entries. Any other type leaves the icon and label unchanged. For example, a
        // CostCurrencyValue of 300 shows "X300".
        switch(tmp.CostCurrencyType)
        {
            //-1-鑽石,-2-金幣
            case -1:
                m_CostIcon.spriteName = m_CostIconName[0];
                m_CostCountLebal.text = "X" + tmp.CostCurrencyValue.ToString();
                break;
            case -2:
                m_CostIcon.spriteName = m_CostIconName[1];
                m_CostCountLebal.text = "X" + tmp.CostCurrencyValue.ToString();
                break;
        }

        
    }

    private void SetButtonLabel()
    {
        // The label sentence is chosen by the same flag that ConfirmButtonEnable applied.
        if (m_IsOpenButton)
        {
            m_ButtonLabel.text = SentenceManager.GetSystemSentence(29010);
        }
        else
        {
            m_ButtonLabel.text = SentenceManager.GetSystemSentence(29009);
        }
    }

    private void SetAllMaterial(int iFormulaGUID)
    {
        S_DyeHouse_Tmp dyeHouseTmp = GameDataDB.DyeHouseDB.GetData(iFormulaGUID);
        if (dyeHouseTmp == null)
        {
            return;
        }

        // The garment always needs count 1 and goes to slot 0, so the item index starts at 1.
        SetClothMaterial(dyeHouseTmp.RequestGUID, 1, 0);
        int index = 1;

        // Only items found in the item table advance index. A missing template writes blanks into
        // the current slot, and the next item that is found overwrites that slot.
        for (int i = 0; i < dyeHouseTmp.allMaterial.Length; i++)
        {
            SetItemMaterial(dyeHouseTmp.allMaterial[i].CostItemGUID, dyeHouseTmp.allMaterial[i].CostItemCount, ref index);
        }

    }

    private void SetClothMaterial(int iGUID, int iCount, int iIndex)
    {
        S_Clothes_Tmp clothTmp = GameDataDB.ClothesDB.GetData(iGUID);
        if (clothTmp == null)
        {
            SWDApplication.UniWarningDebug("ERROR:設置介面顯示失敗，找不到道具樣版! 編號:" + iGUID);
            return;
        }

        S_GirlClothesType_Tmp girlClothType = GameDataDB.GirlClothesTypeDB.GetData(clothTmp.GetGirlClothesTypeGUID());
        if (girlClothType == null)
        {
            SWDApplication.UniWarningDebug("ERROR:設置介面顯示失敗，找不到S_GirlClothesType_Tmp樣版! 編號:" + clothTmp.GetGirlClothesTypeGUID());
            return;
        }

        m_ClothesTmp = clothTmp;
        int has = 0;
        // Garment ownership is a yes/no check, so the held count is 0 or 1. With the required
        // count of 1, a garment the player doesn't own shows "0/1" in the shortage color and
        // closes the button.
        bool haveIt = SWDApplication.instance.roleSystem.CheckHaveClothes(iGUID);
        if(haveIt)
        {
            has = 1;
        }

         Color color;
        // A required count of 0 is never a shortage, whatever is held.
        if (iCount != 0 && has < iCount)
        {
            m_IsOpenButton = false;
            color = m_ShortageColor;
        }
        else
        {
            color = m_NormalColor;
        }

        // Builds an NGUI color-tagged string: the held count in the status color, then "/required"
        // in the normal color, each closed by "[-]".
        string countStr = SWDApplication.ConvertColorToHexCode(color) + has +
                         "[-]" + SWDApplication.ConvertColorToHexCode(m_NormalColor) + "/" + iCount + "[-]";

        // The garment icon sprite is the clothes IconPath joined with the position icon name from
        // the clothes-type table.
        SetMaterial(iGUID, ENUM_DrawingBoxDataAwardType.ENUM_DrawingBoxDataAwardType_Clothes, clothTmp.Name, clothTmp.IconAtlas, clothTmp.IconPath + girlClothType.PositionIconName, countStr, iIndex);
    }

    private void SetItemMaterial(int iGUID, int iCount, ref int iIndex)
    {
        S_Item_Tmp itemTmp = GameDataDB.ItemDB.GetData(iGUID);
        if (itemTmp != null)
        {
            // Example: holding 2 with 5 required is a shortage, which closes the button and shows
            // "2/5" with the 2 in the shortage color.
            int haveCount = SWDApplication.instance.roleSystem.GetItemCount(iGUID);

            Color color;
            if (iCount != 0 && haveCount < iCount)
            {
                m_IsOpenButton = false;
                color = m_ShortageColor;
            }
            else
            {
                color = m_NormalColor;
            }

            string countStr = SWDApplication.ConvertColorToHexCode(color) + haveCount + "[-]" + SWDApplication.ConvertColorToHexCode(m_NormalColor) + "/" + iCount + "[-]";
            SetMaterial(iGUID, ENUM_DrawingBoxDataAwardType.ENUM_DrawingBoxDataAwardType_Item, itemTmp.Name, itemTmp.IconAtlas, itemTmp.IconSprite, countStr, iIndex);
            iIndex += 1;
        }
        else
        {
            // The index is not advanced here, so this blank slot is reused by the next valid item.
            SetMaterial(iGUID, ENUM_DrawingBoxDataAwardType.ENUM_DrawingBoxDataAwardType_Item, string.Empty, string.Empty, string.Empty, string.Empty, iIndex);
        }
    }

    private void SetMaterial(int iGUID, ENUM_DrawingBoxDataAwardType iType, string iName, string iAtlasName, string iSpriteName, string iCount, int iIndex)
    {
        // Materials past the end of m_Materials are silently not shown.
        if (iIndex > m_Materials.Length - 1)
        {
            return;
        }

        m_Materials[iIndex].SetNameLabel(iName);
        m_Materials[iIndex].SetSprite(iAtlasName, iSpriteName);
        m_Materials[iIndex].SetCount(iCount);
        m_Materials[iIndex].SetExplain(iGUID, iType);
    }

    public override void OnClickButton()
    {
        // A closed button ignores the click, in addition to its collider being disabled by
        // ConfirmButtonEnable.
        if (!m_IsOpenButton)
        {
            return;
        }

        S_DyeHouse_Tmp dye_data = GameDataDB.DyeHouseDB.GetData(m_FormulaData.GUID);

        int costCount = dye_data.CostCurrencyValue;
        int costType = dye_data.CostCurrencyType;
        // Type -2 is checked against money and type -1 against diamonds. A shortfall opens the
        // matching store window and stops. Any other type skips the currency check.
        switch (costType)
        {
            case -2:
                if (SWDApplication.instance.roleSystem.GetRole_Money() < costCount)
                {
                    SWDApplication.instance.ShowShortageWindow(ShortageWindowType.MoneyStore, 0);
                    return;
                }
                break;

            case -1:
                if (SWDApplication.instance.roleSystem.GetRole_Diamond() < costCount)
                {
                    SWDApplication.instance.ShowShortageWindow(ShortageWindowType.DiamondStore, 0);
                    return;
                }
                break;
        }
        //如果是角色現在穿的服飾
        
        costType=SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[(int)m_ClothesTmp.WearPosition];
        // costType is reused to hold the GUID worn at the garment's wear position. A match with
        // the consumed garment shows sentence 37061 and stops.
        if(costType.Equals(m_ClothesTmp.GUID))
        {
            SWDApplication.instance.ShowConfirmWindow(SentenceManager.GetSystemSentence(37061));
            return;
        }


        // The same block applies when the garment sits in the outfit data at that position.
        if(SWDApplication.instance.roleSystem.m_PlayerRoleData.sOutfitData[(int)m_ClothesTmp.WearPosition].Equals(m_ClothesTmp.GUID))
        {
            SWDApplication.instance.ShowConfirmWindow(SentenceManager.GetSystemSentence(37061));
            return;
        }

        // The check page receives OnExecute as its confirm action, so dyeing runs only after that
        // page confirms.
        SWDApplication.instance.dyeSystem.OpenCheckPage(new System.Action(OnExecute));
    }

    protected override void OnExecute()
    {
        // Re-checked because OnExecute runs later from the check page rather than directly from
        // the click.
        if (!m_IsOpenButton)
        {
            return;
        }

        SWDApplication.instance.dyeSystem.ExecuteDyeHouse(m_FormulaData.GUID);
    }

    public override void CloseUI(System.Action iCallback)
    {
        // Closing only fades the object out and passes the callback on to FadeOut.
        FadeOut(gameObject, iCallback);
    }

}
