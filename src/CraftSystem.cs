/*
 * Opens the craft screen and decides whether a recipe can be made or shown. OpenSystem keeps the
 * entry button and the spawned CraftUIManager, which BackToLobby and OnMakeSuccess use later. The
 * static CheckMakeStatus checks the player's craft level against the recipe, then checks each
 * material type through CheckEnough. IsShowActivityRecipe and IsShowExplain read a recipe's date
 * window and event flags.
 */
using UnityEngine;
using System.Collections.Generic;

public class CraftSystem
{
    public enum ENUM_MakeStatus : int
    {
        Allow = 0,
        Shortage = 1,
        Immature = 2,
        Already = 3,
    }

    private Craft_EntryButton m_EntryButton;
    private CraftUIManager m_CraftUIManager;

    /// <summary>
    /// Stores the entry button first so it can be reset whether or not the prefab loads; a missing
    /// prefab logs a warning and returns the player to the main buttons.
    /// </summary>
    public void OpenSystem(Craft_EntryButton iEntryButton)
    {
        this.m_EntryButton = iEntryButton;
        GameObject resInstance = ResourceManager.Instance.GetGameObjectPrefab("CraftSelectUI");
        if (resInstance == null)
        {
            SWDApplication.UniWarningDebug("Error:找不到手工系統場景預製物!");
            this.m_EntryButton.ResetMainButton();
            return;
        }

        GameObject beGeneratedObj = GameObject.Instantiate(resInstance) as GameObject;
        CraftUIManager tmpCraftUIManager = beGeneratedObj.GetComponent<CraftUIManager>();
        // The manager reference is stored even when the component is missing, which is why
        // OnMakeSuccess checks for null.
        this.m_CraftUIManager = tmpCraftUIManager;
        if (tmpCraftUIManager != null)
        {
            tmpCraftUIManager.SetCorrespondAtlas();
            tmpCraftUIManager.OpenUI(true);
        }
    }

    /// <summary>
    /// Uses the entry button stored by OpenSystem, so it must only be called after OpenSystem.
    /// </summary>
    public void BackToLobby()
    {
        SWDApplication.ReleaseUnusedMemory();
        this.m_EntryButton.ResetMainButton();
    }

    public void OnMakeSuccess( int exp )
    {
        if (this.m_CraftUIManager != null)
        {
            this.m_CraftUIManager.OnMakeSuccess(exp);
        }
    }

    public static CraftSystem.ENUM_MakeStatus CheckMakeStatus(int GUID, int amount = 1)
    {
        return CheckMakeStatus(GameDataDB.CraftDB.GetData(GUID), amount);
    }

    /// <summary>
    /// A missing template and a recipe above the player's craft level both report Immature.
    /// Otherwise the first material that falls short returns Shortage, and Allow means every
    /// material passed.
    /// </summary>
    public static CraftSystem.ENUM_MakeStatus CheckMakeStatus(S_Craft_Tmp craftTmp, int amount = 1)
    {
        if (craftTmp == null)
            return CraftSystem.ENUM_MakeStatus.Immature;
        if (craftTmp.RecipeLevel > SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iCraftLevel)
            return CraftSystem.ENUM_MakeStatus.Immature;
        List<int> guidMaterCount = new List<int>();
        for (int i = 0; i < craftTmp.allMaterial.Length; ++i)
        {
            if (craftTmp.allMaterial[i].CostItemGUID == 0)
                continue;
            // Material slots with GUID 0 are empty, and a repeated GUID is skipped, so only the
            // first slot for each item is checked and its count alone is used.
            if (guidMaterCount.Contains(craftTmp.allMaterial[i].CostItemGUID))
                continue;
            guidMaterCount.Add(craftTmp.allMaterial[i].CostItemGUID);

            if (!CheckEnough(craftTmp.allMaterial[i].CostItemConsume == 1, craftTmp.allMaterial[i].CostItemType, craftTmp.allMaterial[i].CostItemGUID, craftTmp.allMaterial[i].CostItemCount, amount))
                return CraftSystem.ENUM_MakeStatus.Shortage;
        }
        return CraftSystem.ENUM_MakeStatus.Allow;
    }

    /// <summary>
    /// Returns whether the player holds enough of one material. A missing item or clothes template
    /// and any other award type count as enough, so they never block crafting.
    /// </summary>
    private static bool CheckEnough(bool isConsumable, ENUM_DrawingBoxDataAwardType awardType, int GUID, int count, int amount)
    {
        switch (awardType)
        {
            case ENUM_DrawingBoxDataAwardType.ENUM_DrawingBoxDataAwardType_Item:
                S_Item_Tmp iItemTmp = GameDataDB.ItemDB.GetData(GUID);
                if (iItemTmp == null)
                {
                    SWDApplication.UniWarningDebug("Warning:設置圖標失敗，找不到道具樣版! 樣版編號:" + GUID);
                    return true;
                }
                // Furniture needs only one owned copy whatever the count. Consumables need count
                // times amount, so a count of 3 for 4 crafts needs 12. Other items need count
                // regardless of amount.
                if (iItemTmp.Type == ENUM_ItemType.ENUM_AbilityType_Furniture)
                    return SWDApplication.instance.roleSystem.GetItemCount(GUID) > 0;
                else if (isConsumable)
                    return SWDApplication.instance.roleSystem.GetItemCount(GUID) >= count * amount;
                else
                    return SWDApplication.instance.roleSystem.GetItemCount(GUID) >= count;
            case ENUM_DrawingBoxDataAwardType.ENUM_DrawingBoxDataAwardType_Clothes:
                S_Clothes_Tmp iClothesTmp = GameDataDB.ClothesDB.GetData(GUID);
                if (iClothesTmp == null)
                {
                    SWDApplication.UniWarningDebug("Warning:設置圖標失敗，找不到服飾樣版! 樣版編號:" + GUID);
                    return true;
                }
                return SWDApplication.instance.roleSystem.CheckHaveClothes(GUID);
        }
        return true;
    }

    /// <summary>
    /// A recipe is shown only if today's server day falls inside its start and end, its show event
    /// is set, and its hide event is not. A start or end of 0 or less means no limit, and an event
    /// of -1 means no event.
    /// </summary>
    public static bool IsShowActivityRecipe(S_Craft_Tmp iTmp)
    {
        bool iIsShow = true;

        int iDateFormatForDay = S_Tools.GetServerDateFormatForDay();
        if (iTmp.RecipeStart > 0 && iDateFormatForDay < iTmp.RecipeStart)
        {
            iIsShow = false;
        }
        if (iTmp.RecipeEnd > 0 && iDateFormatForDay > iTmp.RecipeEnd)
        {
            iIsShow = false;
        }
        if (iTmp.RecipeShowEvent > -1 && !SWDApplication.instance.roleSystem.GetRole_EventFlag(iTmp.RecipeShowEvent))
        {
            iIsShow = false;
        }
        if (iTmp.RecipeHideEvent > -1 && SWDApplication.instance.roleSystem.GetRole_EventFlag(iTmp.RecipeHideEvent))
        {
            iIsShow = false;
        }

        return iIsShow;
    }

    private static void TestString(S_Craft_Tmp iTmp, bool iIsShow)
    {
        string Msg = iTmp.GUID.ToString() + ": " + iIsShow.ToString() + "\n";
        Msg += "iTmp.RecipeStart: " + iTmp.RecipeStart.ToString() + "\n";
        Msg += "iTmp.RecipeEnd: " + iTmp.RecipeEnd.ToString() + "\n";
        Msg += "iTmp.RecipeShowEvent: " + iTmp.RecipeShowEvent.ToString() + "\n";
        Msg += "iTmp.RecipeHideEvent: " + iTmp.RecipeHideEvent.ToString() + "\n";
        SWDApplication.UniDebug(Msg);
    }

    /// <summary>
    /// True when the recipe has any date or event limit set, i.e. when it is one that
    /// IsShowActivityRecipe can hide; a null recipe returns false.
    /// </summary>
    public bool IsShowExplain(S_Craft_Tmp iCarft)
    {
        if(iCarft == null)
        {
            return false;
        }

        int iDateFormatForDay = S_Tools.GetServerDateFormatForDay();
        if (iCarft.RecipeStart > 0)
            return true;
        if (iCarft.RecipeEnd > 0)
            return true;
        if (iCarft.RecipeShowEvent > -1)
            return true;
        if (iCarft.RecipeHideEvent > -1)
            return true;
        return false;
    }
}
