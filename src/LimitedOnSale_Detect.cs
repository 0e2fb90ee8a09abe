/*
 * Shows a countdown for a limited-time sale and the button that opens the sale window. When the
 * object is enabled, DetectLimitedOnSaleGUID finds the sale record whose date range covers today's
 * server date and reads the end time stored in the role's int-array prefs. The sale opens only
 * when a record matched and the end time is still ahead. While the sale is open, Update redraws
 * the HH:MM:SS label every fifth frame and hides the button once time runs out.
 * OpenLimitedOnSaleUI builds the window from a prefab, hands it SaleItemGUID and keeps its manager
 * so CloseLimitedOnSaleUI can close it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class LimitedOnSale_Detect : MonoBehaviour {

	//UI
	#region UI
	public UILabel limitTimeLabel;
	public GameObject onSaleButton;
	#endregion
	
	/// <summary>
	/// Set by DetectLimitedOnSaleGUID and passed on to LimitedOnSale_Manager.SetupLimitedOnSale; it
	/// must be above zero for the sale to open.
	/// </summary>
	public int SaleItemGUID;
	
	//Sale Date detect
	private bool saleOpen;
	/// <summary>
	/// End of the sale, built from six stored ints read as year, month, day, hour, minute and
	/// second; Update counts down to it.
	/// </summary>
	private DateTime limitTime;

    //Bak Disable GameObject
    public GameObject[] disableItems;

	/// <summary>
	/// Held only while a window opened by OpenLimitedOnSaleUI is alive, so that
	/// CloseLimitedOnSaleUI can reach it.
	/// </summary>
	private LimitedOnSale_Manager m_LimitedOnSaleManager;
	
	void Start () {
	}

    //Initial Ok
    void OnEnable()
    {
        // Runs again on every enable, so the button follows the current server date and stored end
        // time each time this object is shown.
        DetectLimitedOnSaleGUID();
    }

    //Limit Sale Countdown
    void Update () {
        // Nothing is drawn before DetectLimitedOnSaleGUID opens the sale, and nothing is drawn
        // after the countdown has ended.
        if (!saleOpen)
            return;
		
		DateTime ServerDateTimeNow = S_Tools.GetServerDateTime();
		
		// Redrawing only every fifth frame means the shown time can lag the real one by up to four
		// frames.
		if(Time.frameCount % 5 == 0)
		{
			// Hours are the whole-hour total, so a gap of one day and two hours shows as 26.
			// Minutes and Seconds are TimeSpan components.
			int resulthourDiff = (int)limitTime.Subtract(ServerDateTimeNow).TotalHours;
			string hourDiff = resulthourDiff.ToString();
			if(resulthourDiff < 10 && resulthourDiff > 0)
			{
				hourDiff = "0" + resulthourDiff.ToString();
			}
			else if(resulthourDiff <= 0)
			{
				hourDiff = "00";
			}
			
			int resultminuteDiff = limitTime.Subtract(ServerDateTimeNow).Minutes;
			string minuteDiff = resultminuteDiff.ToString();
			if(resultminuteDiff < 10)
			{
				minuteDiff = "0" + resultminuteDiff.ToString();
			}
			else if(resultminuteDiff <= 0)
			{
				minuteDiff = "00";
			}
			
			int resultSecDiff = limitTime.Subtract(ServerDateTimeNow).Seconds;
			string secDiff = resultSecDiff.ToString();
			if(resultSecDiff < 10)
			{
				secDiff = "0" + resultSecDiff.ToString();
			}
			else if(resultSecDiff <= 0)
			{
				secDiff = "00";
			}
			
			// Example: with 3 h 5 min 7 s left, the parts become 03, 05 and 07, giving 03:05:07.
			// Hours of 10 or more print unpadded, and zero or negative hours print as 00.
			string resultTimeLeft = hourDiff + ":" + minuteDiff + ":" + secDiff;
			limitTimeLabel.text = resultTimeLeft;
			
			// The sale ends only when all three parts are zero or below; it then closes and the
			// button is hidden, so later frames return early.
			if(resulthourDiff <= 0 && resultminuteDiff <= 0 && resultSecDiff <= 0)
			{
				limitTimeLabel.text = "[990000]00:00:00";
				saleOpen = false;
				onSaleButton.SetActive(saleOpen);
			}
		}
	}

    //Detect Sale GUID and Sale Date
    void DetectLimitedOnSaleGUID()
    {
        // Starts closed, so any early return below leaves the sale shut.
        saleOpen = false;

        // A switch value of 0 turns the feature off: the button is hidden and no record or end
        // time is read.
        if (GameDataDB.GetFunctionSwitchValue(ENUM_FunctionSwitchType.ENUM_FunctionSwitchType_6) == 0)
        {
            onSaleButton.SetActive(false);
            return;
        }

        DateTime ServerDateTimeNow = S_Tools.GetServerDateTime();

        //Get GUID
        SortedDictionary<string, S_LimitedOnSell_Tmp> dictionary = GameDataDB.LimitedOnSellDB.GetDataDictionary();

        // Each record whose range contains today overwrites SaleItemGUID. When several match, the
        // one latest in the dictionary's sorted key order wins; when none match, the field keeps
        // its earlier value.
        foreach (KeyValuePair<string, S_LimitedOnSell_Tmp> item in dictionary)
        {
            // Begin
            int syear,smonth,sday;
            syear = ScheduleSystem.GetDateYear(item.Value.Begin_Date);
            smonth = ScheduleSystem.GetDateMonth(item.Value.Begin_Date);
            sday = ScheduleSystem.GetDateDay(item.Value.Begin_Date);

            DateTime BeginTime = new DateTime(syear, smonth, sday);

            // END
            int eyear, emonth, eday;
            eyear = ScheduleSystem.GetDateYear(item.Value.End_Date);
            emonth = ScheduleSystem.GetDateMonth(item.Value.End_Date);
            eday = ScheduleSystem.GetDateDay(item.Value.End_Date);
            DateTime EndTime = new DateTime(eyear, emonth, eday);

            // Only the date part of the server time is used, so both ends count in whole days. A
            // record whose Begin_Date or End_Date is today gives zero days and still matches.
            DateTime checkDate = ServerDateTimeNow.Date;

            TimeSpan timeSub_1 = checkDate - BeginTime;
            TimeSpan timeSub_2 = EndTime - checkDate;

            if(timeSub_1.Days >= 0 && timeSub_2.Days >= 0)
            {
                SaleItemGUID = item.Value.GetGUID();
                SWDApplication.UniWarningDebug("LimitedOnSale GUID : " + SaleItemGUID);
            }
        }

        int[] endTimeDiff = SWDApplication.instance.gsScript.RoleGetIntArray(ENUM_RolePrefsInt.LimitedOnSaleDate);
        // The DateTime below needs at least six entries. With fewer, the button is left as it is
        // and the sale stays closed.
        if(endTimeDiff.Length > 5)
        {
            limitTime = new DateTime(endTimeDiff[0], endTimeDiff[1], endTimeDiff[2], endTimeDiff[3], endTimeDiff[4], endTimeDiff[5], 0);

            // Both conditions must hold: the stored end time is still ahead of server time, and a
            // record matched today.
            if (limitTime.Subtract(S_Tools.GetServerDateTime()).TotalSeconds > 0 && SaleItemGUID > 0)
            {
                saleOpen = true;
            }
            else
            {
                saleOpen = false;
            }

            onSaleButton.SetActive(saleOpen);
        }
    }
	
	public void OpenLimitedOnSaleUI()
	{
		GameObject limitedOnSale_Template = ResourceManager.Instance.GetGameObjectPrefab("LimitedOnSaleUI");

		// Without the prefab nothing else happens, so disableItems stay active.
		if(limitedOnSale_Template == null)
			return;

        // These are hidden before the window is built, and nothing in this class turns them back
        // on.
        DisableItems();
		
		GameObject limitedOnSale = Instantiate(limitedOnSale_Template) as GameObject;
		limitedOnSale.name = "LimitedOnSale";

        LimitedOnSale_Manager manager = limitedOnSale.GetComponent<LimitedOnSale_Manager>();
        // SaleItemGUID is handed over only when the prefab carries a LimitedOnSale_Manager.
        // Otherwise the window exists but is neither set up nor reachable by CloseLimitedOnSaleUI.
        if(manager != null)
        {
            m_LimitedOnSaleManager = manager;
            manager.SetupLimitedOnSale(SaleItemGUID);
        }

        SWDApplication.UniWarningDebug("Add LimitedOnSale success");
	}

    public void CloseLimitedOnSaleUI()
    {
        if(m_LimitedOnSaleManager != null)
        {
            m_LimitedOnSaleManager.CloseOnSaleUI();
            // Cleared after closing, so a second call does nothing.
            m_LimitedOnSaleManager = null;
        }
    }

    void DisableItems()
    {
        for (int p = 0; p < disableItems.Length; p++)
        {
            disableItems[p].SetActive(false);
        }
    }
}
