/*
 * Routes dye detail requests to one of several detail pages, indexed by the DyeSystem.DyeGroup
 * value cast to int, so m_DetailPages must be ordered like that enum. OpenDetailPage activates
 * this object and hands the formula data and callback to the matching page. When there are no
 * pages or the index is out of range, it invokes the callback at once instead. Material choices
 * and close requests are forwarded to pages the same way.
 */
using UnityEngine;

public class Dye_DetailManager : MonoBehaviour
{
    [SerializeField]
    private Dye_DetailpageBase[] m_DetailPages;

    public void SelectDyeMakeAddMaterail(DyeSystem.DyeMackMaterialData iData)
    {
        if (iData != null)
        {
            // The as-cast yields null if that slot holds another page type, and the choice is then
            // dropped.
            Dye_DetailDyeMakePage tmpPage = m_DetailPages[(int)DyeSystem.DyeGroup.DyeMake] as Dye_DetailDyeMakePage;
            if (tmpPage != null)
            {
                tmpPage.SelectMaterial(iData);
            }
        }
    }

    public void OpenDetailPage(DyeSystem.FormulaItemData iData, System.Action iCallback)
    {
        if (m_DetailPages == null)
        {
            if (iCallback != null)
            {
                iCallback();
            }
            return;
        }

        int index = (int)iData.e_FormulaGroupType;
        // Out-of-range groups invoke the callback so the caller is not left waiting.
        if (index < 0 || index >= m_DetailPages.Length)
        {
            if (iCallback != null)
            {
                iCallback();
            }
            return;
        }

        gameObject.SetActive(true);
        m_DetailPages[index].Initial(iData, iCallback);
    }

    public void CloseUI(DyeSystem.DyeGroup iGroup, System.Action iCallback)
    {
        // Out-of-range groups return without invoking the callback.
        if ((int)iGroup >= m_DetailPages.Length)
        {
            return;
        }

        m_DetailPages[(int)iGroup].CloseUI(iCallback);
    }
}
