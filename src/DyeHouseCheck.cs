/*
 * Confirmation page for a dye-house recipe. OpenUI looks up the recipe, writes the cost text,
 * fills item 0 with the requested clothing piece and item 1 with the resulting one, and fades the
 * page in. OK and cancel fade the page out with an action that passes true or false to the
 * delegate set by SetDeleget, then clears it, so one answer is sent per registration.
 */
using System;
using UnityEngine;

public class DyeHouseCheck : IDye_Page
{
    // Fields
    [SerializeField]
    private DyeHouseCheckItem[] m_Items;
    [SerializeField]
    private UILabel m_ContentLabel;
    private Action<bool> m_Callback;
    private Action<bool> m_ClickCallback;

    // Methods
    private void ClickCancelExecute()
    {
        if (this.m_ClickCallback != null)
        {
            this.m_ClickCallback(false);
            // Cleared after calling, so a second completion cannot report again.
            this.m_ClickCallback = null;
        }
    }

    private void ClickOKExecute()
    {
        if (this.m_ClickCallback != null)
        {
            this.m_ClickCallback(true);
            this.m_ClickCallback = null;
        }
    }

    public void OnClickCancel()
    {
        // An inactive page ignores cancel, which lets the manager cancel both pages at once.
        if (base.gameObject.activeSelf)
        {
            base.FadeOut(base.gameObject, new Action(this.ClickCancelExecute));
        }
    }

    public void OnClickOK()
    {
        base.FadeOut(base.gameObject, new Action(this.ClickOKExecute));
    }

    public void OpenUI(int iDyeHouseGUID, Action iCallback)
    {
        // While m_IsLock is set the call does nothing, and iCallback is not run either.
        if (!base.m_IsLock)
        {
            S_DyeHouse_Tmp dyeHouseTmp = GameDataDB.DyeHouseDB.GetData(iDyeHouseGUID);
            if (dyeHouseTmp == null)
            {
                if (iCallback != null)
                {
                    iCallback();
                }
                base.m_IsLock = false;
            }
            else
            {
                if (this.m_ContentLabel != null)
                {
                    string currencyName = string.Empty;
                    int costCurrencyType = dyeHouseTmp.CostCurrencyType;
                    // The currency name depends on CostCurrencyType: -2 uses system sentence 4, -1
                    // uses sentence 5, and any other value leaves it empty.
                    if (costCurrencyType != -2)
                    {
                        if (costCurrencyType == -1)
                        {
                            currencyName = SentenceManager.GetSystemSentence(5);
                        }
                    }
                    else
                    {
                        currencyName = SentenceManager.GetSystemSentence(4);
                    }
                    // The cost text fills sentence 37058 with the name and amount, and that text
                    // in turn fills sentence 37057.
                    string costText = string.Format(SentenceManager.GetSystemSentence(37058), currencyName, dyeHouseTmp.CostCurrencyValue.ToString());
                    this.m_ContentLabel.text = string.Format(SentenceManager.GetSystemSentence(37057), costText);
                }
                // Both items take their bonus values from the player's clothes data indexed by
                // RequestGUID, so the new piece is shown with the bonuses of the piece being dyed.
                this.SetOriginalClothes(dyeHouseTmp.RequestGUID, dyeHouseTmp.RequestGUID);
                this.SetNewClothes(dyeHouseTmp.ClothesGUID, dyeHouseTmp.RequestGUID);
                base.FadeIn(base.gameObject, iCallback);
            }
        }
    }

    private void SetNewClothes(int iClothesGUID, int iRequestGUID)
    {
        S_Clothes_Tmp data = GameDataDB.ClothesDB.GetData(iClothesGUID);
        if (data == null)
        {
            SWDApplication.UniWarningDebug("ERROR:找不到服飾樣版! 編號:" + iClothesGUID);
        }
        else
        {
            // m_Items[1] holds the resulting piece; SetOriginalClothes fills m_Items[0].
            this.m_Items[1].Initial(data, SWDApplication.instance.roleSystem.m_PlayerRoleData.sClothesData[iRequestGUID]);
        }
    }

    private void SetOriginalClothes(int iClothesGUID, int iRequestGUID)
    {
        S_Clothes_Tmp data = GameDataDB.ClothesDB.GetData(iClothesGUID);
        if (data == null)
        {
            SWDApplication.UniWarningDebug("ERROR:找不到服飾樣版! 編號:" + iClothesGUID);
        }
        else
        {
            this.m_Items[0].Initial(data, SWDApplication.instance.roleSystem.m_PlayerRoleData.sClothesData[iRequestGUID]);
        }
    }

    public void SetDeleget(Action<bool> iOnClickCallback)
    {
        if (iOnClickCallback != null)
        {
            this.m_ClickCallback = iOnClickCallback;
        }
    }
}
