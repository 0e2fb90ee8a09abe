/*
 * Base for dye-make material slots: it stores the slot's type, required count and cost GUID, plus
 * the material the player has chosen. Initial resets the slot to the placeholder sprite tinted
 * black with no chosen material. ChosenMaterial then stores the data, tints the icon white and
 * shows its sprite and explain. The detail page reads Data, GetCostCount and GetGUID to compute
 * the button state and to send the chosen GUIDs.
 */
using UnityEngine;

public abstract class IDye_DyeMakeMaterialItem : Dye_DyeItem
{
    [SerializeField]
    private string m_OrigSpriteName;

    [SerializeField]
    private string m_OrigAtlasName;

    protected ENUM_DyeMakeMaterialType e_MaterialType;

    protected DyeSystem.DyeMackMaterialData m_Data;

    protected int m_CostCount;

    protected int m_CostGUID;

    public ENUM_DyeMakeMaterialType MaterailType
    {
        get { return e_MaterialType; }
    }

    public DyeSystem.DyeMackMaterialData Data
    {
        get { return m_Data; }
    }

    public int GetCostCount()
    {
        return m_CostCount;
    }

    public virtual void Initial(int iCount, int iCostGUID,string iCountString)
    {
        // Clearing the choice makes the selectable slots report no data until a material is chosen
        // again.
        m_Data = null;
        m_CostCount = iCount;
        m_CostGUID = iCostGUID;
        SetCount(iCountString);
        SetExplain(0, ENUM_DrawingBoxDataAwardType.ENUM_DrawingBoxDataAwardType_Item);
        ResetIcon();
        m_IconSprite.color = Color.black;
    }

    protected void ResetIcon()
    {
        SetSprite(m_OrigAtlasName, m_OrigSpriteName);
    }

    public void ChosenMaterial(DyeSystem.DyeMackMaterialData iData)
    {
        // A null choice is ignored and the previous one is kept.
        if (iData == null)
        {
            return;
        }


        m_Data = iData;
        m_IconSprite.color = Color.white;
        SetSprite(iData.AtlasName, iData.SprName);
        SetExplain(iData.GUID, ENUM_DrawingBoxDataAwardType.ENUM_DrawingBoxDataAwardType_Item);
    }

    public virtual void OnClickOpenItemSelsctPage()
    {
    }

    public abstract bool IsHaveData();

    public int GetGUID()
    {
        // Returns 0 when nothing is chosen, and the page forwards that value to ExecuteDyeMake.
        return (m_Data != null) ? m_Data.GUID : 0;
    }
}
