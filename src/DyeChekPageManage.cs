/*
 * Hosts the two dye confirmation pages and routes their answer. OpenCheckPage stores a confirm
 * action, shows this object and opens the house or make page according to the formula group,
 * registering OnClickButton as that page's result delegate. OK runs the stored action once, cancel
 * drops it, and both hide this object.
 */
using System;
using UnityEngine;

public class DyeChekPageManage : MonoBehaviour
{
    // Fields
    [SerializeField]
    private DyeHouseCheck m_DyeHouseCheckPage;
    [SerializeField]
    private DyeMakeCheck m_DyeMakeCheckPage;
    private Action m_ConfirmCallback;

    // Methods
    public void OnCancel()
    {
        // Each page fades out only when its object is active, so the call has no effect on the
        // closed page.
        this.m_DyeHouseCheckPage.OnClickCancel();
        this.m_DyeMakeCheckPage.OnClickCancel();
    }

    public void OnClickButton(bool iIsClickOK)
    {
        if (iIsClickOK)
        {
            if (this.m_ConfirmCallback != null)
            {
                this.m_ConfirmCallback();
                // Cleared after running, so a repeated OK cannot run the action twice.
                this.m_ConfirmCallback = null;
            }
        }
        else
        {
            this.m_ConfirmCallback = null;
        }
        base.gameObject.SetActive(false);
    }

    public void OpenCheckPage(DyeSystem.FormulaItemData iData, Action iCallback, Action iConfirmCallback)
    {
        if (iData == null)
        {
            if (iCallback != null)
            {
                // With no formula data, the callback runs at once and nothing is shown.
                iCallback();
            }
        }
        else
        {
            if (iConfirmCallback != null)
            {
                // A null confirm callback leaves any earlier stored one in place.
                this.m_ConfirmCallback = iConfirmCallback;
            }
            base.gameObject.SetActive(true);
            // Any group other than DyeHouse or DyeMake shows an empty manager with no page.
            if (iData.e_FormulaGroupType == DyeSystem.DyeGroup.DyeHouse)
            {
                this.OpenDyeHousePage(iData.GUID, iCallback);
            }
            else if (iData.e_FormulaGroupType == DyeSystem.DyeGroup.DyeMake)
            {
                this.OpenDyeMakePage(iCallback);
            }
        }
    }

    private void OpenDyeHousePage(int iGUID, Action iCallback)
    {
        if (this.m_DyeHouseCheckPage != null)
        {
            this.m_DyeHouseCheckPage.OpenUI(iGUID, iCallback);
            this.m_DyeHouseCheckPage.SetDeleget(new Action<bool>(this.OnClickButton));
        }
    }

    private void OpenDyeMakePage(Action iCallback)
    {
        if (this.m_DyeMakeCheckPage != null)
        {
            this.m_DyeMakeCheckPage.OpenUI(SentenceManager.GetSystemSentence(37054), iCallback);
            this.m_DyeMakeCheckPage.SetDeleget(new Action<bool>(this.OnClickButton));
        }
    }
}
