/*
 * Four concrete material slots for the dye-make page, each fixing its ENUM_DyeMakeMaterialType in
 * the constructor. The base, collection and neutralizer slots open the material selection page
 * with their type, cost GUID and cost count. Those slots count as filled once a material has been
 * chosen. The colorant slot opens no selection page; it shows its fixed cost item on Initial and
 * counts as filled while the player holds at least the cost count.
 */
using UnityEngine;

public class Dye_DyeMakeMaterialBaseItem : IDye_DyeMakeMaterialItem
{
    public Dye_DyeMakeMaterialBaseItem()
        : base()
    {
        e_MaterialType = ENUM_DyeMakeMaterialType.Base;
    }

    public override void OnClickOpenItemSelsctPage()
    {
        // Passes the cost GUID and count that Initial stored for this slot.
        SWDApplication.instance.dyeSystem.OpenDyeMakeMaterialPage(e_MaterialType, m_CostGUID, m_CostCount);
    }

    public override bool IsHaveData()
    {
        if (m_Data != null)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
}

public class Dye_DyeMakeMaterialCollectionItem : IDye_DyeMakeMaterialItem
{
    public Dye_DyeMakeMaterialCollectionItem()
        : base()
    {
        e_MaterialType = ENUM_DyeMakeMaterialType.Collection;
    }

    public override void OnClickOpenItemSelsctPage()
    {
        SWDApplication.instance.dyeSystem.OpenDyeMakeMaterialPage(e_MaterialType, m_CostGUID, m_CostCount);
    }

    public override bool IsHaveData()
    {
        if (m_Data != null)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
}

public class Dye_DyeMakeMaterialColorantItem : IDye_DyeMakeMaterialItem
{
    public Dye_DyeMakeMaterialColorantItem()
        : base()
    {
        e_MaterialType = ENUM_DyeMakeMaterialType.Colorant;
    }

    public override void Initial(int iCount, int iCostGUID, string iCountString)
    {
        base.Initial(iCount, iCostGUID, iCountString);
        // The colorant shows its cost item directly, tinted white over the black that base Initial
        // applied. A missing template blanks the sprite.
        S_Item_Tmp tmp = GameDataDB.ItemDB.GetData(iCostGUID);
        if (tmp != null)
        {
            SetExplain(iCostGUID, ENUM_DrawingBoxDataAwardType.ENUM_DrawingBoxDataAwardType_Item);
            m_IconSprite.color = Color.white;
            SetSprite(tmp.IconAtlas, tmp.IconSprite);
        }
        else
        {
            SetSprite(string.Empty, string.Empty);
        }
    }

    public override bool IsHaveData()
    {
        // Example: holding 1 with 2 needed returns false, which closes the dye-make button.
        return SWDApplication.instance.roleSystem.GetItemCount(m_CostGUID) >= m_CostCount;
    }
}

public class Dye_DyeMakeMaterialNeutralizerItem : IDye_DyeMakeMaterialItem
{
    public Dye_DyeMakeMaterialNeutralizerItem()
        : base()
    {
        e_MaterialType = ENUM_DyeMakeMaterialType.Neutralizer;
    }

    public override void OnClickOpenItemSelsctPage()
    {
        SWDApplication.instance.dyeSystem.OpenDyeMakeMaterialPage(e_MaterialType, m_CostGUID, m_CostCount);
    }

    public override bool IsHaveData()
    {
        if (m_Data != null)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
}
