/*
 * Drives the sale window created by LimitedOnSale_Detect. SetupLimitedOnSale loads the sale
 * record, fills the price sprite and the reward slots, reads the stored end time and opens the
 * sale. From then on, Update calls CountDownLimitTime every fifth frame until time runs out, at
 * which point the purchase button is hidden. PurchaseOnSaleItems relies on setup having found a
 * record, and CloseOnSaleUI slides the window down before destroying it.
 */
using UnityEngine;
using System;

public class LimitedOnSale_Manager : MonoBehaviour {

    //UI
	public GameObject mainUI;
	/// <summary>
	/// Filled in index order from four reward GUIDs, so it must hold no more than four entries.
	/// </summary>
	public LimitedOnSale_ItemInfo[] saleItems;
	public UILabel limitTimeLabel;
	public UISprite onSalePrice;
	public GameObject purchaseButton;
	
	private int onSaleItemID;
	private DateTime limitTime = new DateTime();
	/// <summary>
	/// Stays false until SetupLimitedOnSale finds a record, so the countdown does nothing before
	/// then.
	/// </summary>
	private bool saleOpen = false;
	private S_LimitedOnSell_Tmp limitedOnSellTmp;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
		if(Time.frameCount % 5 == 0)
		{
			CountDownLimitTime();
		}
	}
	
	public void SetupLimitedOnSale(int saleID)
	{
		onSaleItemID = saleID;
		limitedOnSellTmp = GameDataDB.LimitedOnSellDB.GetData(onSaleItemID);
		
		if(limitedOnSellTmp != null)
		{
			// The same OnSell_Atlas value names both the atlas and the sprite inside it.
			onSalePrice.atlas = ResourceManager.Instance.GetUI(limitedOnSellTmp.OnSell_Atlas);
			onSalePrice.spriteName = limitedOnSellTmp.OnSell_Atlas;
			int[] saleItem = {
				limitedOnSellTmp.RewardGUID_0, limitedOnSellTmp.RewardGUID_1,
				limitedOnSellTmp.RewardGUID_2, limitedOnSellTmp.RewardGUID_3
			};
			
			for(int i = 0; i < saleItems.Length; i++)
			{
				saleItems[i].SetItemInfo(saleItem[i]);
			}
			
			int[] endTimeDiff = SWDApplication.instance.gsScript.RoleGetIntArray(ENUM_RolePrefsInt.LimitedOnSaleDate);
			
			// This read has no length check, so the stored array must have at least six entries.
			limitTime = new DateTime(endTimeDiff[0], endTimeDiff[1], endTimeDiff[2], endTimeDiff[3], endTimeDiff[4], endTimeDiff[5]);
			
			saleOpen = true;
		}	
	}
	
	void CountDownLimitTime()
	{
		if(!saleOpen)
			return;
		
		DateTime ServerDateTimeNow = S_Tools.GetServerDateTime();
		
		// Same formatting as LimitedOnSale_Detect, except that days are counted into the hours.
		// Negative minutes or seconds render with "0-".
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
		
		string resultTimeLeft = hourDiff + ":" + minuteDiff + ":" + secDiff;
		limitTimeLabel.text = resultTimeLeft;
		
		// On expiry the purchase button is hidden and saleOpen is cleared, so later frames return
		// early.
		if(resulthourDiff <= 0 && resultminuteDiff <= 0 && resultSecDiff <= 0)
		{
			limitTimeLabel.text = "[990000]00:00:00";
			purchaseButton.SetActive(false);
			saleOpen = false;
		}
	}
	
	public void PurchaseOnSaleItems()
	{
		// limitedOnSellTmp must already have been set by SetupLimitedOnSale. The purchase request
		// is sent only when the cost check passes.
		if(!SWDApplication.instance.shoppingMallSystem.CheckCostItem(-1, limitedOnSellTmp.CostDiamond))
		   return;

        JsonSlot_Store.LimitedOnSell(onSaleItemID);
	}

    public void CloseOnSaleUI()
    {
        // Each call adds a new tween to mainUI that moves it from the origin down 800 units over
        // half a second, then destroys the window.
        TweenPosition tempPo = mainUI.AddComponent<TweenPosition>();
        tempPo.from = new Vector3(0.0f, 0.0f, 0.0f);
        tempPo.to = new Vector3(0.0f, -800.0f, 0.0f);
        tempPo.duration = 0.5f;
        tempPo.AddOnFinished(this.DestroySelf);
        tempPo.ResetToBeginning();
        tempPo.PlayForward();
    }

    void DestroySelf()
    {
        SWDApplication.instance.userGuideSystem.m_mainButtons.OpenAllUIButtons();
        // Destroys the whole window object, not only mainUI, after the main UI buttons are
        // reopened.
        DestroyObject(gameObject);
    }
}
