/*
 * Supplies the item-group rules that crafting screens reach through the IGroupHandler base. Make
 * status and the add check go through CraftSystem, icons and names come from the item table, and
 * held counts come from roleSystem. IGroupHandler declares the hooks, and subclasses set group in
 * their constructor. Its virtual members default to returning amount, false and level 0.
 */
using System;
using UnityEngine;

public class GroupHandler_Item : IGroupHandler
{
    public GroupHandler_Item()
        : base()
    {
        this.group = ENUM_CraftGroup.ENUM_CraftGroup_Item;
    }

    public override CraftSystem.ENUM_MakeStatus CheckMakeStatus(S_Craft_Tmp craftTmp, int amount = 1)
    {
        return CraftSystem.CheckMakeStatus(craftTmp, amount);
    }

    /// <summary>
    /// Returns true when nothing was set, either because the sprite is null or because the template
    /// is missing (which is also logged), and false after atlas and sprite are applied.
    /// </summary>
    public override bool SetItemUI(ENUM_DrawingBoxDataAwardType eType, int GUID, UISprite uiSpr)
    {
        if (uiSpr == null)
            return true;

        S_Item_Tmp tmp = GameDataDB.ItemDB.GetData(GUID);
        if (tmp == null)
        {
            SWDApplication.UniWarningDebug("ERROR:設置介面顯示失敗，找不到道具樣版! 編號:" + GUID);
            return true;
        }

        uiSpr.atlas = ResourceManager.Instance.GetUI(tmp.IconAtlas);
        uiSpr.spriteName = tmp.IconSprite;

        return false;
    }

    /// <summary>
    /// Consumables scale with the craft amount, e.g. 2 per craft for 3 crafts needs 6; other
    /// materials are needed once as count. The base version returns amount instead.
    /// </summary>
    public override int GetNeedCount(bool isConsumable, int count, int amount)
    {
        if (isConsumable)
            return count * amount;

        return count;
    }

    public override bool CheckLessStatus(S_Craft_Tmp craftTmp, int amount)
    {
        // Decreasing is allowed only while amount is above 1, so the amount cannot go below 1.
        return amount > 1;
    }

    public override bool CheckAddStatus(S_Craft_Tmp craftTmp, int amount)
    {
        // Adding is allowed only if one more craft would still give Allow.
        return CraftSystem.CheckMakeStatus(craftTmp, amount + 1) == CraftSystem.ENUM_MakeStatus.Allow;
    }

    /// <summary>
    /// Furniture is capped at 1, or at 0 when the player already holds one. Other items are capped
    /// at the define value with key 5 divided by ProductValue, rounded down, e.g. 99 / 10 gives 9.
    /// </summary>
    public override int CheckMaxAmountRange(S_Craft_Tmp craftTmp, int amount)
    {
        S_Item_Tmp tmp = GameDataDB.ItemDB.GetData(craftTmp.ProductItemGUID);
        if (tmp.Type == ENUM_ItemType.ENUM_AbilityType_Furniture)
            return SWDApplication.instance.roleSystem.GetItemCount(craftTmp.ProductItemGUID) > 0 ? 0 : 1;

        int val = Mathf.FloorToInt((float)SentenceManager.GetDefineValueInt(5) / (float)craftTmp.ProductValue);
        return val;
    }

    public override string GetItemName(ENUM_DrawingBoxDataAwardType eType, int GUID)
    {
        S_Item_Tmp tmp = GameDataDB.ItemDB.GetData(GUID);
        if (tmp == null)
        {
            SWDApplication.UniWarningDebug("ERROR:取道具名稱，找不到道具樣版! 樣版編號:" + GUID);
            return string.Empty;
        }

        return tmp.Name;
    }

    /// <summary>
    /// Only the box type decides; eType and iGUID are not consulted.
    /// </summary>
    public override bool IsConsumable(ENUM_DrawingBoxDataAwardType eType, int iGUID, Craft_DetailPage_BoxBase.ENUM_Type type)
    {
        return type == Craft_DetailPage_BoxBase.ENUM_Type.Consumable;
    }

    public override int GetHoldCount(ENUM_DrawingBoxDataAwardType eType, int GUID)
    {
        return SWDApplication.instance.roleSystem.GetItemCount(GUID);
    }
}

public abstract class IGroupHandler
{
    /// <summary>
    /// Set by each subclass constructor; GroupHandler_Item sets it to ENUM_CraftGroup_Item.
    /// </summary>
    public ENUM_CraftGroup group
    {
        get;
        protected set;
    }

    protected IGroupHandler() { }

    public abstract CraftSystem.ENUM_MakeStatus CheckMakeStatus(S_Craft_Tmp craftTmp, int amount = 1);

    public abstract bool SetItemUI(ENUM_DrawingBoxDataAwardType eType, int GUID,  UISprite uiSpr);

    public virtual int GetNeedCount(bool isConsumable, int count, int amount)
    {
        return amount;
    }

    public virtual bool CheckLessStatus(S_Craft_Tmp craftTmp, int amount)
    {
        return false;
    }

    public virtual bool CheckAddStatus(S_Craft_Tmp craftTmp, int amount)
    {
        return false;
    }

    public abstract int CheckMaxAmountRange(S_Craft_Tmp craftTmp, int amount);

    public virtual int GetNeedLevel(ENUM_DrawingBoxDataAwardType eType, int GUID) { return 0; }

    public abstract string GetItemName(ENUM_DrawingBoxDataAwardType eType, int GUID);

    public abstract bool IsConsumable(ENUM_DrawingBoxDataAwardType eType, int iGUID, Craft_DetailPage_BoxBase.ENUM_Type type);

    public abstract int GetHoldCount(ENUM_DrawingBoxDataAwardType eType, int GUID);
}
