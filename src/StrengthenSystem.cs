/*
 * Keeps the strengthening panel's selection (current group, focused box index and that box's
 * clothes data) and pushes it into uiManager. Opening calls ChangeGroup, which rebuilds the boxes
 * and clears the selection through ChangeItem(-1) and ClearInfor. Picking a box goes through
 * ChangeItem(box), which caches the data and fills name, values, progress, cost and material.
 * Update refreshes only the costs while something is selected, and ExecuteStrengthen checks the
 * selection, the max state and both costs before sending JsonSlot_Clothes.Upgrade.
 * OnStrengthenSuccess rebuilds the boxes and reselects the same index with the effect flag set.
 */
using UnityEngine;

public class StrengthenSystem
{
    /// <summary>
    /// Sentinel for "no box selected", used for currItem and as the default for choosed.
    /// </summary>
    private const int UNSELECTED = -1;
    /// <summary>
    /// Max stands for "no group", so the first ChangeGroup after construction or close never hits
    /// its same-group early return.
    /// </summary>
    private ENUM_ClothesGroup currGroup = ENUM_ClothesGroup.ENUM_ClothesGroup_Max;
    private int currItem = UNSELECTED;
    /// <summary>
    /// Null means nothing is selected; Update and ExecuteStrengthen test this before reading any
    /// cost.
    /// </summary>
    private S_ClothesData currData;

    public bool isOpen { get; private set; }
    
    public StrengthenUIManager uiManager { get; set; }
    
    /// <summary>
    /// 初始強化系統
    /// </summary>
    public StrengthenSystem()
    {
        isOpen = false;
        currItem = UNSELECTED;
        currGroup = ENUM_ClothesGroup.ENUM_ClothesGroup_Max;
    }

    /// <summary>
    /// sw true marks the panel open and switches to group (ENUM_ClothesGroup_6 by default); sw
    /// false resets the selection and the group and frees assets.
    /// </summary>
    public void OnStrengthenUISwitch(bool sw, ENUM_ClothesGroup group = ENUM_ClothesGroup.ENUM_ClothesGroup_6, int choosed = UNSELECTED)
    {   
        if (true == sw)
        {
            isOpen = true;
            ChangeGroup(group, choosed);
        }
        else
        {
            isOpen = false;
            currItem = UNSELECTED;
            // Putting the group back to Max lets a later open with the same group rebuild its
            // boxes instead of returning early in ChangeGroup.
            currGroup = ENUM_ClothesGroup.ENUM_ClothesGroup_Max;
            if (null != uiManager)
            {
                uiManager.FocusTypeButton(ENUM_ClothesGroup.ENUM_ClothesGroup_6);
            }
            // Called after the state is cleared, so the panel's assets are freed once it is no
            // longer in use.
            Resources.UnloadUnusedAssets();
        }
    }

    /// <summary>
    /// 當更換群組時
    /// </summary>
    public void ChangeGroup(ENUM_ClothesGroup group, int choosed = UNSELECTED)
    {
        // Re-selecting the current group does nothing, so the boxes and the selection stay as they
        // are.
        if (currGroup == group) { return; }

        currGroup = group;

        // Passes true here; OnStrengthenSuccess passes false when it rebuilds the same group after
        // an upgrade.
        if (null != uiManager) { uiManager.CreateBoxs(currGroup, true); }

        currItem = UNSELECTED;
        currData = null;
        // With index -1 this only runs ClearInfor, emptying every field on the panel.
        ChangeItem(currItem);
    }

    /// <summary>
    /// 當更換裝備資料時
    /// </summary>
    public void ChangeItem(int index, bool isEffect = false)
    {
        // The -1 path clears the display but leaves currItem and currData alone; ChangeGroup
        // resets both itself before calling this.
        if (UNSELECTED == index)
        {
            ClearInfor();
            return;
        }

        if (null != uiManager)
        {
            // The index is turned into a box by uiManager; a null box, or one with no data, ends
            // in the other overload's clearing branch.
            ChangeItem(uiManager.GetClothesData(index), isEffect);
        }
    }

    public void ChangeItem(StrengthenUI_ClotgesBox clothesBox, bool isEffect = false)
    {
        if (null == clothesBox || null == clothesBox.sClothesData)
        {
            // A missing box, or one with no clothes data, clears the panel and drops the selection.
            SWDApplication.UniWarningDebug("Warning:空值清空！");
            currItem = UNSELECTED;
            currData = null;
            ClearInfor();
            return;
        }

        currData = clothesBox.sClothesData;

        if (null != uiManager)
        {
            // currItem is set from SetFocus's return value rather than straight from
            // clothesBox.index.
            currItem = uiManager.SetFocus(clothesBox.index);
        }

        // The name is looked up by iDBFID; if ClothesDB has no entry, the name label keeps its
        // previous text.
        S_Clothes_Tmp clothes = GameDataDB.ClothesDB.GetData(currData.iDBFID);
        if (null != clothes)
        {
            if (null != uiManager)
            {
                uiManager.SetItemName(clothes.Name);
            }
        }

        // Max only when quality is ENUM_QualityType_4 and GetUpdateAbilityCount is 0; for example,
        // quality 4 with a count of 2 still shows costs. Update and ExecuteStrengthen repeat this
        // test and must stay in step with it.
        bool max = currData.GetQuality() == ENUM_QualityType.ENUM_QualityType_4 && currData.GetUpdateAbilityCount() == 0 ? true : false;

        if (null != uiManager)
        {
            uiManager.SetValues(currData, max, isEffect);
        }
        if (null != uiManager)
        {
            uiManager.SetCurrParcent(currData.GetQuality(), currData.GetBarPercentage());
        }
        if (null != uiManager)
        {
            uiManager.SetCurrBox(clothesBox.uiAtlas, clothesBox.uiSprName, currData.GetQuality(), currData.GetPower(), true);
        }

        // At max the money and required item show 0, but the owned count of the cost item is still
        // shown.
        switch (max)
        {
            case false:
                if (null != uiManager)
                {
                    uiManager.SetSpendMoney(currData.GetUpdateCostMoney());
                }
                if (null != uiManager)
                {
                    uiManager.SetSpendStuff(
                        currData.GetUpdateCostItem(),
                        SWDApplication.instance.roleSystem.GetItemCount(currData.GetUpdateCostItemGUID())
                        );
                }
                break;
            case true:
                if (null != uiManager)
                {
                    uiManager.SetSpendMoney(0);
                }
                if (null != uiManager)
                {
                    uiManager.SetSpendStuff(
                        0, 
                        SWDApplication.instance.roleSystem.GetItemCount(currData.GetUpdateCostItemGUID())
                        );
                }
                break;
        }

        // The material icon comes from the cost item's ItemDB entry; if there is none, the
        // previous icon is left in place.
        S_Item_Tmp item = GameDataDB.ItemDB.GetData(currData.GetUpdateCostItemGUID());
        if (null != item)
        {
            UIAtlas atlas = ResourceManager.Instance.GetUI(item.IconAtlas);

            if (null != uiManager)
            {
                uiManager.SetMaterial(item.IconSprite, atlas);
            }   
        }
    }

    /// <summary>
    /// 更新UI數值
    /// </summary>
    public void Update()
    {
        // Runs on each call while a box is selected and re-reads the owned item count, so the cost
        // display follows inventory changes.
        if (null == currData) { return; }

        bool max = currData.GetQuality() == ENUM_QualityType.ENUM_QualityType_4 && currData.GetUpdateAbilityCount() == 0 ? true : false;

        switch (max)
        {
            case false:
                if (null != uiManager)
                {
                    uiManager.SetSpendMoney(currData.GetUpdateCostMoney());
                }
                if (null != uiManager)
                {
                    uiManager.SetSpendStuff(
                        currData.GetUpdateCostItem(),
                        SWDApplication.instance.roleSystem.GetItemCount(currData.GetUpdateCostItemGUID())
                        );
                }
                break;
            case true:
                if (null != uiManager)
                {
                    uiManager.SetSpendMoney(0);
                }
                if (null != uiManager)
                {
                    uiManager.SetSpendStuff(0, SWDApplication.instance.roleSystem.GetItemCount(currData.GetUpdateCostItemGUID()));
                }
                break;
        }
    }

    /// <summary>
    /// Resets every panel field to an empty default without touching currItem or currData.
    /// </summary>
    private void ClearInfor()
    {
        if (null != uiManager)
        {
            uiManager.SetItemName(string.Empty);
        }
        if (null != uiManager)
        {
            uiManager.SetValues(null, false, false);
        }
        if (null != uiManager)
        {
            uiManager.SetCurrParcent();
        }
        if (null != uiManager)
        {
            uiManager.SetCurrBox(null, string.Empty, ENUM_QualityType.ENUM_QualityType_Max, 0, false);
        }
        if (null != uiManager)
        {
            uiManager.SetSpendMoney(0);
        }
        if (null != uiManager)
        {
            uiManager.SetSpendStuff(0, 0);
        }

    }

    /// <summary>
    /// 執行強化
    /// </summary>
    public void ExecuteStrengthen()
    {
        // Checks run in order: selection, max state, money cost, item cost. Only when all four
        // pass is the upgrade request sent.
        if (null == currData)
        {
            SWDApplication.instance.ShowConfirmWindow(ConfirmWindowType.Strengthen_PleaseSelect);
            return;
        }

        if (currData.GetQuality() == ENUM_QualityType.ENUM_QualityType_4 && currData.GetUpdateAbilityCount() == 0)
        {
            SWDApplication.instance.ShowConfirmWindow(ConfirmWindowType.Strengthen_UnableStrengthen);
            return;
        }

        if (false == SWDApplication.instance.shoppingMallSystem.CheckCostItem(-2, currData.GetUpdateCostMoney()))
        {
            return;
        }

        if (false == SWDApplication.instance.shoppingMallSystem.CheckCostItem(currData.GetUpdateCostItemGUID(), currData.GetUpdateCostItem()))
        {
            return;
        }

        // Sends the clothes ID, both costs and the current lock flags as an int.
        JsonSlot_Clothes.Upgrade(
            currData.iDBFID,
            currData.GetUpdateCostMoney(),
            currData.GetUpdateCostItem(),
            (int)currData.sUpgradeLockFlag.flagData
            );
    }

    /// <summary>
    /// 是否前往商城
    /// </summary>
    /// <param name="results"></param>
    private void AskResults(bool results)
    {
        if (false == results)
        {
            SWDApplication.UniWarningDebug(" 取消");
        }
        else
        {
            SWDApplication.UniWarningDebug(" 開啟商城介面");
        }
    }

    /// <summary>
    /// 成功強化
    /// </summary>
    public void OnStrengthenSuccess()
    {
        // The boxes are rebuilt with the same group before reselecting, so the box at currItem
        // holds the upgraded data when ChangeItem reads it.
        if (null != uiManager) { uiManager.CreateBoxs(currGroup, false); }
        
        ChangeItem(currItem, true);
    }

    /// <summary>
    /// Only forwards to uiManager; the default group here is ENUM_ClothesGroup_0, unlike the _6
    /// default of OnStrengthenUISwitch.
    /// </summary>
    public void UISwitch(bool sw, ENUM_ClothesGroup group = ENUM_ClothesGroup.ENUM_ClothesGroup_0, int choosed = UNSELECTED)
    {
        if (null != uiManager)
        {
            uiManager.UISwitch(sw, group, choosed);
        }
    }

    /// <summary>
    /// index is cast to ENUM_UpgradeLockFlag, and ChangeItem(currItem) then reloads the panel from
    /// the box so the new lock state is shown.
    /// </summary>
    public void OnCkickValueLock(int index, bool isLock)
    {
        currData.SetUpgradeLockFlag((ENUM_UpgradeLockFlag)index, isLock);
        ChangeItem(currItem);
    }
}
