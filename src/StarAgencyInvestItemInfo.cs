/*
 * One investment option. Start loads its record by investID and shows the cost as count followed
 * by item name. CheckInvestedStatus, called by the parent list, marks the chosen option with a
 * sprite, tints every other option black, or hides the mark and restores white when nothing is
 * invested; it disables the button once any investment exists. OnClick opens a confirmation window
 * only when nothing is invested and the player holds enough of the cost item.
 */
using UnityEngine;

public class StarAgencyInvestItemInfo : MonoBehaviour
{
    public UISprite investCurrencyIcon;
    public UILabel investCurrencyValue;
    public UISprite investedSprite;
    public int investID;
    S_StarAgencyInvest_Tmp investTmp;
    bool isInvested;

    void Start()
    {
        investTmp = GameDataDB.StarAgencyInvestDB.GetData(investID);
        if (investTmp == null)
        {
            return;
        }
        S_Item_Tmp itemTmp = GameDataDB.ItemDB.GetData(investTmp.CostItemGUID);
        if (itemTmp == null)
        {
            return;
        }

        // Example: a count of 100 and item name "Gold" show "100Gold", with no space between.
        investCurrencyValue.text = investTmp.CostItemCount.ToString() + itemTmp.Name;
    }

    public void CheckInvestedStatus(bool invested, int investGUID = 0)
    {
        isInvested = invested;
        if (isInvested)
        {
            if (investGUID == investID)
            {
                investedSprite.gameObject.SetActive(true);
            }
            else
            {
                // GetComponentsInChildren also returns this object's own sprite and, by default,
                // only active children.
                UISprite[] iSprites = gameObject.GetComponentsInChildren<UISprite>();
                for (int i = 0; i < iSprites.Length; i ++)
                {
                    iSprites[i].color = Color.black;
                }
            }
        }
        else
        {
            investedSprite.gameObject.SetActive(false);
            UISprite[] iSprites = gameObject.GetComponentsInChildren<UISprite>();
            for (int i = 0; i < iSprites.Length; i ++)
            {
                iSprites[i].color = Color.white;
            }
        }
        UIButton iBtn = gameObject.GetComponent<UIButton>();
        if (iBtn != null)
        {
            // Locks every option, chosen or not, once any investment exists.
            iBtn.enabled = !isInvested;
        }
    }

    void OnClick()
    {
        if (investTmp == null)
        {
            return;
        }
        if (isInvested)
        {
            return;
        }
        S_Item_Tmp itemTmp = GameDataDB.ItemDB.GetData(investTmp.CostItemGUID);
        if (itemTmp == null)
        {
            return;
        }

        bool hasEnoughMaterial = SWDApplication.instance.shoppingMallSystem.CheckCostItem(investTmp.CostItemGUID, investTmp.CostItemCount);
        
        if (!hasEnoughMaterial)
        {
            return;
        }
        // The investment is not made here; the check window receives investID.
        SWDApplication.instance.ShowCheckWindow(CheckWindowType.InvestStarAgency, investID);
    }
}
