/*
 * A button that, on click, opens the confirm window for lifting or extending the notice given to
 * SetLiftNoticeID, choosing the window by liftType. Diamond and Money first check the cost with
 * the shopping mall system. The diamond extension compares the cost with the role's diamonds and
 * otherwise opens the diamond shortage window. The item extension opens its window without a
 * check.
 */
using UnityEngine;

public class Notice_AcceptLiftNotice : MonoBehaviour 
{
    public enum LiftType
    {
        Daimond,
        Money,
        ContinueContract_Item,
        ContinueContract_Daimond
    }

    public LiftType liftType;    

    /// <summary>
    /// Both stay 0 until SetLiftNoticeID is called, so that call must come before a click.
    /// </summary>
    private int noticeID;
    private int currencyCost;

	// Use this for initialization
	void Start () 
    {
	
	}

    void OnClick()
    {
        if (liftType == LiftType.Daimond)
        {
            if (SWDApplication.instance.shoppingMallSystem.CheckCostItem(-1, currencyCost))
            {
                SWDApplication.instance.ShowCheckWindow(CheckWindowType.LIftBreach, noticeID);
            }
        }
        else if (liftType == LiftType.Money)
        {
            if (SWDApplication.instance.shoppingMallSystem.CheckCostItem(-2, currencyCost))
            {
                SWDApplication.instance.ShowCheckWindow(CheckWindowType.TerminateBreach, noticeID);
            }
        }
        else if (liftType == LiftType.ContinueContract_Item)
        {
            SWDApplication.instance.ShowCheckWindow(CheckWindowType.ExtendNotice_UseItem, noticeID);
        }
        else if (liftType == LiftType.ContinueContract_Daimond)
        {
            if (SWDApplication.instance.roleSystem.GetRole_Diamond() >= currencyCost)
            {
                SWDApplication.instance.ShowCheckWindow(CheckWindowType.ExtendNotice_UseDiamond, noticeID);
            }
            else
            {
                SWDApplication.instance.ShowShortageWindow(ShortageWindowType.DiamondStore);
            }
        }
    }

    public void SetLiftNoticeID(int noticeGUID, int iCurrency)
    {
        noticeID = noticeGUID;
        currencyCost = iCurrency;
    }

    public void SetLiftType(LiftType iType)
    {
        liftType = iType;
    }
}
