/*
 * Shows the detail page for a dye-make formula, where the player fills material slots of four
 * types (base, neutralizer, collection, colorant) and then makes the product. Initial loads each
 * slot's cost and a per-slot shortage flag. CheckButtonStatusAndRefreshUI then recomputes the
 * button state, whether making would push the product or sub-item over its stack limit, and the
 * result-range label. Each choice from the material selection popup arrives through
 * SelectMaterial, which updates one slot's count and shortage flag and reruns that check. A click
 * opens a check page whose confirmation calls OnExecute with the chosen GUIDs.
 */
using UnityEngine;

public class Dye_DetailDyeMakePage : Dye_DetailpageBase
{
    [SerializeField]
    private IDye_DyeMakeMaterialItem[] m_MaterialList;

    [SerializeField]
    private UILabel m_ButtonLabel;

    [SerializeField]
    private UILabel m_HoldCountLabel;

    [SerializeField]
    private Color m_ShortageColor;

    [SerializeField]
    private Color m_NormalColor;

    private System.Action m_FadeInCallbak;

    [SerializeField]
    private UILabel m_ProbabilityLabel;

    /// <summary>
    /// Set when the held amount plus the gain would exceed MixHeap for the product or the sub-item.
    /// It blocks the click with a message even while the button is enabled.
    /// </summary>
    private bool m_IsAlreadyProduct;

    /// <summary>
    /// One flag per m_MaterialList entry, indexed by ENUM_DyeMakeMaterialType cast to int. The
    /// serialized list order must therefore follow that enum.
    /// </summary>
    private bool[] m_IsMaterialShortage;

    public Dye_DetailDyeMakePage()
        :base()
    {
        e_GroupType = DyeSystem.DyeGroup.DyeMake;
    }

    public override void Initial(DyeSystem.FormulaItemData iFormulaData, System.Action iCallback)
    {
        if (iFormulaData == null)
        {
            //如果初始化失敗直接做callback
            if (iCallback != null)
            {
                iCallback();
            }

            return;
        }

        // Stores m_FormulaData, which every later step reads.
        base.Initial(iFormulaData, iCallback);

        SetProductIcon(iFormulaData.AtlasName, iFormulaData.SprName);
        InitialMaterial(iFormulaData);
        SetHoldCount(iFormulaData.ProductGUID);
        // Recomputes the button state from scratch, keeping the shortages recorded during
        // InitialMaterial.
        CheckButtonStatusAndRefreshUI();

        // Product text comes from the item table, and a missing template leaves the text
        // unchanged.
        S_Item_Tmp tmp = GameDataDB.ItemDB.GetData(iFormulaData.ProductGUID);
        if (tmp != null)
        {
            SetProductContent(tmp.Note, iFormulaData.ItemName);
        }

        IsOpenExPlain();
        FadeIn(gameObject, iCallback);
    }

    public override void OnClickButton()
    {
        if (!m_IsOpenButton)
        {
            return;
        }

        // An enabled button can still be blocked here by the stack-limit check, which shows
        // sentence 37053 instead of the check page.
        if (m_IsAlreadyProduct)
        {
            SWDApplication.instance.ShowConfirmWindow(SentenceManager.GetSystemSentence(37053));
            return;
        }

        SWDApplication.instance.dyeSystem.OpenCheckPage(new System.Action(OnExecute));
    }

    private void InitialMaterial(DyeSystem.FormulaItemData iFormulaData)
    {
        S_DyeMaker_Tmp makerTable = GameDataDB.DyeMakerDB.GetData(iFormulaData.GUID);
        // Recreated on each Initial. If the maker table is missing, all flags stay false and the
        // slots keep their previous contents.
        m_IsMaterialShortage = new bool[m_MaterialList.Length];
        if (makerTable != null)
        {
            // Collection compares the player's real count of CostItemGUID_2. Base and neutralizer
            // use a held count of 0 because nothing is chosen yet, so any nonzero cost starts as a
            // shortage until SelectMaterial replaces the flag. The colorant gets no flag here, and
            // its readiness comes from IsHaveData instead.
            m_IsMaterialShortage[(int)ENUM_DyeMakeMaterialType.Collection] = IsShortage(SWDApplication.instance.roleSystem.GetItemCount(makerTable.CostItemGUID_2), makerTable.CostItemCount_2);
            m_IsMaterialShortage[(int)ENUM_DyeMakeMaterialType.Base] = IsShortage(0, makerTable.CostItemCount_0);
            m_IsMaterialShortage[(int)ENUM_DyeMakeMaterialType.Neutralizer] = IsShortage(0, makerTable.CostItemCount_1);
            m_MaterialList[(int)ENUM_DyeMakeMaterialType.Collection].Initial(makerTable.CostItemCount_2, makerTable.CostItemGUID_2, GetCountString(SWDApplication.instance.roleSystem.GetItemCount(makerTable.CostItemGUID_2), makerTable.CostItemCount_2));
            m_MaterialList[(int)ENUM_DyeMakeMaterialType.Base].Initial(makerTable.CostItemCount_0, makerTable.CostItemGUID_0, GetCountString(0, makerTable.CostItemCount_0));
            m_MaterialList[(int)ENUM_DyeMakeMaterialType.Neutralizer].Initial(makerTable.CostItemCount_1, makerTable.CostItemGUID_1, GetCountString(0, makerTable.CostItemCount_1));
            m_MaterialList[(int)ENUM_DyeMakeMaterialType.Colorant].Initial(makerTable.CostItemCount_3, makerTable.CostItemGUID_3, GetCountString(0, makerTable.CostItemCount_3));
        }
    }

    private string GetCountString(int iHoldCount, int iCount)
    {
        Color costItemColor;
        // This side effect is overwritten by CheckButtonStatusAndRefreshUI, which resets the flag
        // to true. The state that lasts comes from m_IsMaterialShortage.
        if (iCount != 0 && iHoldCount < iCount)
        {
            m_IsOpenButton = false;
            costItemColor = m_ShortageColor;
        }
        else
        {
            costItemColor = m_NormalColor;
        }

        return SWDApplication.ConvertColorToHexCode(costItemColor) + iHoldCount + "[-]" + SWDApplication.ConvertColorToHexCode(m_NormalColor) + "/" + iCount + "[-]";
    }

    private bool IsShortage(int iHoldCount, int iCount)
    {
        // Example: holding 3 with 5 needed gives true. A cost of 0 gives false for any held count.
        return iCount != 0 && iHoldCount < iCount;
    }



    private void SetProbability(int iMaxValue, int iProbability, int iMinValue)
    {
        S_DyeMaker_Tmp makerTable = GameDataDB.DyeMakerDB.GetData(m_FormulaData.GUID);
        if (makerTable != null)
        {
            S_Item_Tmp items = GameDataDB.ItemDB.GetData(makerTable.SubItemGUID);
            if (items != null)
            {
                // Material values shift the table range. For example, a min of 2 plus a MinValue
                // of 10 gives 12, and a max of 4 plus a MaxValue of 20 gives 24, shown as "12 ~
                // 24" in sentence 37060 together with the probability, the sub-item name and its
                // count.
                int minNumer = iMinValue + makerTable.MinValue;
                int maxNumer = iMaxValue + makerTable.MaxValue;

                SetSubItemLabel(string.Format(SentenceManager.GetSystemSentence(37060), minNumer.ToString() + " ~ " + maxNumer.ToString(),iProbability, items.Name,makerTable.SubItemCount.ToString()));
            }

        }
    }

    private void SetHoldCount(int iGUID)
    {
        if (m_HoldCountLabel != null)
        {
            m_HoldCountLabel.text = SWDApplication.instance.roleSystem.GetItemCount(iGUID).ToString();
        }
    }

    private void SetSubItemLabel(string iString)
    {
        if (m_ProbabilityLabel != null)
        {
            m_ProbabilityLabel.text = iString;
        }
    }

    //由製作細節推送所選擇的材料
    public void SelectMaterial(DyeSystem.DyeMackMaterialData iData)
    {
        if (iData != null)
        {
            m_MaterialList[(int)iData.Type].ChosenMaterial(iData);
            // The held count of the chosen material is compared against the slot's cost count that
            // Initial stored.
            m_MaterialList[(int)iData.Type].SetCount(GetCountString(SWDApplication.instance.roleSystem.GetItemCount(iData.GUID), m_MaterialList[(int)iData.Type].GetCostCount()));
            m_IsMaterialShortage[(int)iData.Type] = IsShortage(SWDApplication.instance.roleSystem.GetItemCount(iData.GUID), m_MaterialList[(int)iData.Type].GetCostCount());
            CheckButtonStatusAndRefreshUI();
        }
    }

    //因為選擇材料後會有一些變數要刷新所以把原本的檢查按鈕狀態和刷新UI綁在一起方便修改
    private void CheckButtonStatusAndRefreshUI()
    {
        int purpleValue = 0;
        int alkaValue = 0;
        int acidValue = 0;
        // Starts open. Any shortage flag, or any empty slot other than collection, closes it, so
        // the collection slot may be left empty.
        m_IsOpenButton = true;

        //每種類型的最大值
        for (int i = 0; i < m_MaterialList.Length; i++)
        {
            if (m_IsMaterialShortage != null && m_IsMaterialShortage[i])
            {
                m_IsOpenButton = false;
            }

            // For the colorant this means the player holds enough of it. For the other slots it
            // means a material has been chosen.
            if (!m_MaterialList[i].IsHaveData())
            {
                if (m_MaterialList[i].MaterailType != ENUM_DyeMakeMaterialType.Collection)
                {
                    m_IsOpenButton = false;
                }
                continue;
            }

            if (m_MaterialList[i].Data == null)
            {
                continue;
            }

            // Only base, neutralizer and collection contribute values, and the colorant adds none.
            switch (m_MaterialList[i].MaterailType)
            {
                case ENUM_DyeMakeMaterialType.Base:
                    alkaValue = m_MaterialList[i].Data.MaterialValue;
                    break;

                case ENUM_DyeMakeMaterialType.Neutralizer:
                    acidValue = m_MaterialList[i].Data.MaterialValue;
                    break;

                case ENUM_DyeMakeMaterialType.Collection:
                    purpleValue = m_MaterialList[i].Data.MaterialValue;
                    break;

                default:
                    break;
            }

        }

        m_IsAlreadyProduct = false;
        int haveCount = SWDApplication.instance.roleSystem.GetItemCount(m_FormulaData.ProductGUID);
        S_Item_Tmp formulaProduct = GameDataDB.ItemDB.GetData(m_FormulaData.ProductGUID);
        if (formulaProduct != null)
        {
            // Example: holding 95 with MixHeap 99 and a purple value of 5 gives 100, which is over
            // 99, so making is blocked.
            if (haveCount + purpleValue > formulaProduct.MixHeap
                || haveCount + alkaValue > formulaProduct.MixHeap)
            {
                m_IsAlreadyProduct = true;
            }
        }

        if (!m_IsAlreadyProduct)
        {
            // Runs only if the product check passed. It adds the formula's SubItemCount to the
            // held count, so holding 98 plus 2 gives 100, which is over a MixHeap of 99.
            S_DyeMaker_Tmp makerTable = GameDataDB.DyeMakerDB.GetData(m_FormulaData.GUID);
            S_Item_Tmp subItemTable = GameDataDB.ItemDB.GetData(makerTable.SubItemGUID);
            int holdSubItemAmount = SWDApplication.instance.roleSystem.GetItemCount(makerTable.SubItemGUID) + makerTable.SubItemCount;

            if (subItemTable != null && holdSubItemAmount > subItemTable.MixHeap)
            {
                m_IsAlreadyProduct = true;
            }
        }

        // Arguments map alka to the max offset, acid to the probability and purple to the min
        // offset.
        SetProbability(alkaValue, acidValue, purpleValue);

        ConfirmButtonEnable();
        SetButtonLabel();
    }

    private void SetButtonLabel()
    {
        if (m_IsOpenButton)
        {
            m_ButtonLabel.text = SentenceManager.GetSystemSentence(37055);
        }
        else
        {
            m_ButtonLabel.text = SentenceManager.GetSystemSentence(29009);
        }
    }

    protected override void OnExecute()
    {
        if (!m_IsOpenButton)
        {
            return;
        }

        // Sends the GUIDs chosen for base, neutralizer and colorant, and GetGUID gives 0 for a
        // slot with nothing chosen. The collection slot is not passed.
        SWDApplication.instance.dyeSystem.ExecuteDyeMake(m_FormulaData.GUID, m_MaterialList[(int)ENUM_DyeMakeMaterialType.Base].GetGUID(), m_MaterialList[(int)ENUM_DyeMakeMaterialType.Neutralizer].GetGUID(), m_MaterialList[(int)ENUM_DyeMakeMaterialType.Colorant].GetGUID());
    }

    public override void CloseUI(System.Action iCallback)
    {
        FadeOut(gameObject, iCallback);
    }
}
