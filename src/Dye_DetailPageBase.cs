/*
 * Holds the state and UI helpers shared by the dye detail pages: the stored formula data and the
 * m_IsOpenButton flag that subclasses compute. Its helpers push the product icon and text, the
 * confirm-button state and the explain icon onto the UI. Subclasses call base Initial first to
 * store the formula data, then use these helpers and implement the click and execute steps.
 */
using UnityEngine;

public abstract class Dye_DetailpageBase : IDye_Page
{
    [SerializeField]
    protected Dye_DyeItem m_ProductItem;

    [SerializeField]
    protected UILabel m_ProductContent;

    [SerializeField]
    private GameObject m_ProductExPlainIcon;

    [SerializeField]
    protected GameObject m_ConfirmBtn;

    /// <summary>
    /// ConfirmButtonEnable reads this, so subclasses set it before calling that method.
    /// </summary>
    protected bool m_IsOpenButton;

    protected DyeSystem.FormulaItemData m_FormulaData;

    public abstract void OnClickButton();

    protected abstract void OnExecute();

    protected Dye_DetailpageBase()
    {

    }

    public virtual void Initial(DyeSystem.FormulaItemData iFormulaData, System.Action iCallback)
    {
        m_FormulaData = iFormulaData;
    }

    public void BackToFormula()
    {
        SWDApplication.instance.dyeSystem.DetailToFormula();
    }

    protected virtual void SetProductIcon(string iAtlasName, string iSpriteName)
    {
        if (m_ProductItem != null)
        {
            m_ProductItem.SetSprite(iAtlasName, iSpriteName);
            // The product icon always shows a count of "1".
            m_ProductItem.SetCount("1");
        }
    }

    protected virtual void SetProductContent(string iContent, string iName)
    {
        if (m_ProductContent != null)
        {
            m_ProductContent.text = iContent;
        }

        if (m_ProductItem != null)
        {
            m_ProductItem.SetNameLabel(iName);
        }
    }

    protected void ConfirmButtonEnable()
    {
        if (m_ConfirmBtn != null)
        {
            // The collider decides whether the button takes input, and the UIButton state only
            // changes how it looks.
            m_ConfirmBtn.GetComponent<BoxCollider>().enabled = m_IsOpenButton;
            UIButton btn = m_ConfirmBtn.GetComponent<UIButton>();
            if (btn != null)
            {
                if (m_IsOpenButton)
                {
                    btn.SetState(UIButtonColor.State.Normal, true);
                }
                else
                {
                    btn.SetState(UIButtonColor.State.Disabled, true);
                }
                
            }
        }
    }

    //開啟進階配方說明
    public void OpenExplain()
    {
        SWDApplication.instance.dyeSystem.OpenExplainPaga(m_FormulaData);
    }

    protected void IsOpenExPlain()
    {
        if (m_FormulaData != null)
        {
            // The explain icon is shown only for formulas found in the dye-house table for which
            // IsShowDyeHouseExplain is true. Otherwise it is hidden, including for formulas that
            // are not in that table.
            S_DyeHouse_Tmp dyeTmp = GameDataDB.DyeHouseDB.GetData(m_FormulaData.GUID);
            if (dyeTmp != null)
            {
                if (DyeSystem.IsShowDyeHouseExplain(dyeTmp))
                {
                    m_ProductExPlainIcon.SetActive(true);
                    return;
                }
            }
        }
        m_ProductExPlainIcon.SetActive(false);
    }
}
