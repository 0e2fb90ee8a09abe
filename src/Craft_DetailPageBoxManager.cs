/*
 * Fills a craft detail page from a recipe template: a row of material boxes, a single product box
 * and an optional explain icon. SetBaseUI lays out what each box shows, and SetCountUI later
 * refreshes only the numbers for a chosen craft amount. Both walk the material boxes by index
 * against the template's material array. Each material box gets its own group handler, picked from
 * its item or clothes type, while the product box receives the handler the caller passes in. The
 * template and that handler are kept so OnClickExplain can open the explain page later.
 */
using System.Collections.Generic;
using UnityEngine;

public class Craft_DetailPageBoxManager : MonoBehaviour
{
    [SerializeField]
    private GameObject m_Explain_Icon = null;
    [SerializeField]
    private Craft_DetailPageExplainPage m_ExplainPage = null;
    /// <summary>
    /// Template and handler from the last SetBaseUI call. OnClickExplain reads both, and Clear
    /// leaves them in place.
    /// </summary>
    private S_Craft_Tmp m_Craft_Tmp = null;
    private IGroupHandler groupHandler;
    [SerializeField]
    private Craft_DetailPage_BoxBase[] m_AllMaterialBoxs = null;
    [SerializeField]
    private Craft_DetailPage_BoxBase m_ProductBox = null;

    public void SetExplainIcon(bool iIsEnable)
    {
        if (m_Explain_Icon != null)
        {
            m_Explain_Icon.SetActive(iIsEnable);
        }
    }

    /// <summary>
    /// Gives the same click listener to every material box and to the product box. Array elements
    /// are called without a null check, so every slot assigned in the inspector is assumed to be
    /// filled.
    /// </summary>
    public void SetCallBack(Callback<Craft_DetailPage_BoxBase> onClick)
    {
        if (m_AllMaterialBoxs != null)
        {
            for (int i = 0; i < m_AllMaterialBoxs.Length; i++)
            {
                m_AllMaterialBoxs[i].SetCallBack(onClick);
            }
        }

        if (m_ProductBox != null)
        {
            m_ProductBox.SetCallBack(onClick);
        }
    }

    public void SetBaseUI(S_Craft_Tmp craftTmp,IGroupHandler iGroupHandler)
    {
        //設置所有材料介面
        SetAllMaterialUI(craftTmp);
        //設置成品介面
        SetProductUI(craftTmp,iGroupHandler);
        // Stored only after both layouts finish. The product handler is the one the caller chose,
        // not one derived per box as the materials get.
        groupHandler = iGroupHandler;
        m_Craft_Tmp = craftTmp;
        // The explain icon shows only when function switch 53 reads exactly 1 and the craft system
        // reports the template as showing an explanation. Any other switch value hides it.
        if (GameDataDB.GetFunctionSwitchValue(ENUM_FunctionSwitchType.ENUM_FunctionSwitchType_53) == 1)
        {
            SetExplainIcon(SWDApplication.instance.craftSystem.IsShowExplain(craftTmp));
        }
        else
        {
            SetExplainIcon(false);
        }         
    }

    public void SetCountUI(S_Craft_Tmp craftTmp,int amount)
    {
        //設置所有材料數量顯示
        SetAllMaterialCount(craftTmp,amount);
        //設置成品數量顯示
        SetProductCount(craftTmp, amount);
    }

    #region 私有方法
    /// <summary>設置所有材料區的選擇介面</summary>
    /// <param name="craftTmp">合成樣板參照</param>
    private void SetAllMaterialUI(S_Craft_Tmp craftTmp)
    {
        if (craftTmp == null)
            return;
        if (m_AllMaterialBoxs == null || m_AllMaterialBoxs.Length <= 0)
        {
            SWDApplication.UniWarningDebug("ERROR:設置所有材料區介面失敗，未正確設置材料區介面參照!");
            return;
        }
        // GUIDs that already have a visible box; a later material with the same GUID gets a blank
        // box instead. Example with four boxes and material GUIDs 101, 101, 205: box 0 shows 101,
        // box 1 is blanked as a duplicate, box 2 shows 205, and box 3 is blanked because index 3
        // is past the array.
        List<int> iAwardType = new List<int>();
        for (int a = 0; a < m_AllMaterialBoxs.Length; a++)
        {
            if (a >= craftTmp.allMaterial.Length)
            {  //for設定的範圍大於材料陣列，表示後面要顯示的項目都不用用，直接設為none
                // Blank boxes get GUID 0, which makes GetGroup return MAX and GetGroupHandler
                // return null, so they carry no handler.
                SetMaterialUI(m_AllMaterialBoxs[a], false, ENUM_DrawingBoxDataAwardType.ENUM_DrawingBoxDataAwardType_Item, 0);
            }
            else if (iAwardType.Contains(craftTmp.allMaterial[a].CostItemGUID))
            {//有重複的需要扣除的材料ID將不顯示
                SetMaterialUI(m_AllMaterialBoxs[a], false, ENUM_DrawingBoxDataAwardType.ENUM_DrawingBoxDataAwardType_Item, 0);
            }
            else
            {
                iAwardType.Add(craftTmp.allMaterial[a].CostItemGUID);
                // Only a CostItemConsume of exactly 1 marks the box Consumable; any other value
                // shows it as Necessity.
                SetMaterialUI(m_AllMaterialBoxs[a], craftTmp.allMaterial[a].CostItemConsume == 1,
                    craftTmp.allMaterial[a].CostItemType, craftTmp.allMaterial[a].CostItemGUID);
            }
        }
    }
    /// <summary>設置材料選擇區的介面</summary>
    /// <param name="box">目標物件實例</param>
    /// <param name="isConsumable">物件類型</param>
    /// <param name="awardType">物件類別</param>
    /// <param name="GUID">物件編號</param>
    private void SetMaterialUI(Craft_DetailPage_BoxBase box, bool isConsumable, ENUM_DrawingBoxDataAwardType awardType, int GUID)
    {
        if (box == null)
        {
            SWDApplication.UniWarningDebug("ERROR:設置材料介面失敗，介面實例空值!");
            return;
        }
        //設置圖片
        //設圖標字串
        box.SetData(GUID, awardType, isConsumable ? 
            Craft_DetailPage_BoxBase.ENUM_Type.Consumable : Craft_DetailPage_BoxBase.ENUM_Type.Necessity,GetGroupHandler(awardType,GUID));
    }

    /// <summary>
    /// Builds a fresh handler on each call. MAX, and any group without a case, yields null.
    /// </summary>
    private IGroupHandler GetGroupHandler(ENUM_DrawingBoxDataAwardType awardType,int GUID)
    {
        ENUM_CraftGroup group = GetGroup(awardType, GUID);
        switch (group)
        {
            case (ENUM_CraftGroup.ENUM_CraftGroup_Item):
                return new GroupHandler_Item();
            case (ENUM_CraftGroup.ENUM_CraftGroup_Clothes):
                return new GroupHandler_Clothes();
            case (ENUM_CraftGroup.ENUM_CraftGroup_Furniture):
                return new GroupHandler_Furniture();
            case (ENUM_CraftGroup.ENUM_CraftGroup_Activity):
                return new GroupHandler_Activity();
            default:
                return null;
        }
    }

    /// <summary>
    /// Works out a box's group from its award type. Items split into Furniture or Item by the item
    /// template's type, and clothes map straight to Clothes.
    /// </summary>
    private ENUM_CraftGroup GetGroup(ENUM_DrawingBoxDataAwardType awardType, int GUID)
    {
        // GUID 0 marks a blank slot and returns MAX without logging.
        if (GUID == 0)
            return ENUM_CraftGroup.MAX;

        switch (awardType)
        {
            case ENUM_DrawingBoxDataAwardType.ENUM_DrawingBoxDataAwardType_Item:
                S_Item_Tmp item = GameDataDB.ItemDB.GetData(GUID);
                if (item != null)
                {
                    if (item.Type == ENUM_ItemType.ENUM_AbilityType_Furniture)
                    {
                        return ENUM_CraftGroup.ENUM_CraftGroup_Furniture;
                    }
                    return ENUM_CraftGroup.ENUM_CraftGroup_Item;
                }
                else
                {
                    SWDApplication.UniWarningDebug("ERROR:取群組失敗，找不到道具樣版! 編號:" + GUID);
                    // Falls through to the shared warning below and returns MAX.
                    break;
                }
            case ENUM_DrawingBoxDataAwardType.ENUM_DrawingBoxDataAwardType_Clothes:
                return ENUM_CraftGroup.ENUM_CraftGroup_Clothes;
        }
        // Reached for a missing item template and for any award type besides Item and Clothes.
        SWDApplication.UniWarningDebug("ERROR:找不到歸屬群組!");
        return ENUM_CraftGroup.MAX;
    }

    /// <summary>設置所有材料區的數量顯示</summary>
    private void SetAllMaterialCount(S_Craft_Tmp craftTmp,int amount)
    {
        if (craftTmp == null)
            return;
        if (m_AllMaterialBoxs == null || m_AllMaterialBoxs.Length <= 0)
        {
            SWDApplication.UniWarningDebug("ERROR:設置所有材料區介面失敗，未正確設置材料區介面參照!");
            return;
        }
        // This loop has no duplicate check, unlike SetAllMaterialUI, so a box blanked as a
        // duplicate still receives that material's CostItemCount.
        for (int a = 0; a < m_AllMaterialBoxs.Length; a++)
        {
            if (a >= craftTmp.allMaterial.Length)
            {  //for設定的範圍大於材料陣列，表示後面要顯示的項目都不用用，直接設為0
                SetMaterialCount(m_AllMaterialBoxs[a], 0,amount);
            }
            else
            {
                SetMaterialCount(m_AllMaterialBoxs[a], craftTmp.allMaterial[a].CostItemCount,amount);
            }
        }
    }
    /// <summary>設置材料選擇區的數量顯示</summary>
    /// <param name="box">目標物件實例</param>
    /// <param name="count">數量</param>
    private void SetMaterialCount(Craft_DetailPage_BoxBase box, int count,int amount)
    {
        if (box == null)
        {
            SWDApplication.UniWarningDebug("ERROR:設置材料介面失敗，介面實例空值!");
            return;
        }
        //設置數量
        box.SetCountData(count, amount);
    }

    /// <summary>設置成品選擇區的介面</summary>
    /// <param name="craftTmp">合成樣版參照</param>
    private void SetProductUI(S_Craft_Tmp craftTmp, IGroupHandler groupHandler)
    {
        if (craftTmp == null)
            return;
        if (m_ProductBox == null)
        {
            SWDApplication.UniWarningDebug("ERROR:設置成品介面失敗，介面實例空值!");
            return;
        }
        //設置圖片
        m_ProductBox.SetData(craftTmp.ProductItemGUID, craftTmp.ProductItemType, Craft_DetailPage_BoxBase.ENUM_Type.Product, groupHandler);
        //直接執行點選事件
        m_ProductBox.OnClick();
    }

    /// <summary>設置成品區的數量顯示</summary>
    /// <param name="craftTmp">合成樣版參照</param>
    private void SetProductCount(S_Craft_Tmp craftTmp,int amount)
    {
        if (craftTmp == null)
            return;
        if (m_ProductBox == null)
        {
            SWDApplication.UniWarningDebug("ERROR:設置成品介面失敗，介面實例空值!");
            return;
        }
        //設置數量
        m_ProductBox.SetCountData(craftTmp.ProductValue, amount);
    }

    /// <summary>
    /// Resets every material box and the product box through their own Clear. The stored template
    /// and handler are kept.
    /// </summary>
    public void Clear()
    {
        if (m_AllMaterialBoxs != null)
        {
            for (int a = 0; a < m_AllMaterialBoxs.Length; a++)
            {
                m_AllMaterialBoxs[a].Clear();
            }
        }
        if (m_ProductBox != null)
        {
            m_ProductBox.Clear();
        }
    }

    public void OnClickExplain()
    {
        // 失敗返回
        if (m_Craft_Tmp == null)
        {
            return;
        }
        // The explain page gets the handler passed to SetBaseUI, the same one the product box
        // uses, so its hold count follows the product's group.
        m_ExplainPage.Initial(m_Craft_Tmp, groupHandler);
    }
    #endregion
}
