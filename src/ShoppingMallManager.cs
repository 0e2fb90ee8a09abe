/*
 * Builds and refreshes the grid of shop tiles by cloning the itemInfo template under its parent.
 * CreateShoppingMallItemList builds from server store data, one tile per nonzero sGoods slot.
 * CreateGoodsItemList builds from the static goods table for one store ID and registers this
 * manager with the shop system as the department store. m_GoodsStoreData holds the latest store
 * data and is read by RefreshGoods and Update. Selection, limit and sold-out refreshes fan out to
 * every tile in itemInfoList.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class ShoppingMallManager : MonoBehaviour {
	public GameObject shopPanel;
	public GameObject itemInfo;
	public GameObject confirmPanel;

	public ShoppingMallItemDescription itemDescription;
	public UILabel nextRefreshTime;
	public UIGrid ItemGrid;
	public UISprite currencyIcon;
	public UILabel remainCurrency;
	public UIScrollBar scrollbar;

	private int GoodsStoreID;
	/// <summary>
	/// Clones in creation order. On the store-data path this order matches the nonzero slots of
	/// sGoods, which RefreshGoodsSoldOutStatus(data) relies on to pair tiles with slots.
	/// </summary>
	private List<GameObject> itemInfoList = new List<GameObject>();

	private List<int> shopItemOnSaleList = new List<int>();

	/// <summary>
	/// While true, RandGoodsList returns without touching the on-sale list.
	/// </summary>
	private bool coolDown = false;

	/// <summary>
	/// Set after a build so OnEnable re-lays out the grid only once tiles exist.
	/// </summary>
	private bool listCreateDone = false;

	private S_GoodsStoreData m_GoodsStoreData = null;
	void Start () {

	}

	void OnEnable () {
		if (listCreateDone && ItemGrid != null) {
			ItemGrid.Reposition();
		}
	}

	/// <summary>
	/// Collects the GUIDs of goods in the current store, swaps each position i with a random
	/// position anywhere in the list, then keeps the first max. max must not exceed the number of
	/// matches, or the final loop indexes past the end.
	/// </summary>
	private void RandGoodsList (int max) {
		if (coolDown)
			return;
		List<int> itemGoodsList = new List<int>();
		SortedDictionary<string, S_Goods_Tmp> goodsList = GameDataDB.GoodsDB.GetDataDictionary();
		foreach(KeyValuePair<string, S_Goods_Tmp> data in goodsList) {
			if (data.Value.GoodsStoreGUID == this.GoodsStoreID) {
				itemGoodsList.Add (data.Value.GUID);
			}
		}

		for (int i = 0; i < itemGoodsList.Count; i++) {
			int newIndex = UnityEngine.Random.Range (0, itemGoodsList.Count);
			int temp = itemGoodsList[newIndex];
			itemGoodsList[newIndex] = itemGoodsList[i];
			itemGoodsList[i] = temp;
		}

		shopItemOnSaleList.Clear ();
		shopItemOnSaleList = new List<int>();

		for (int j = 0; j < max; j++) {
			shopItemOnSaleList.Add (itemGoodsList[j]);
		}
	}

	/// <summary>
	/// Destroys the old tiles, then clones one per nonzero slot, passing the slot index as
	/// goodsIndex. For example, sGoods [12,0,7] yields two tiles with indexes 0 and 2. If the
	/// template is null, the list stays empty and listCreateDone is not set.
	/// </summary>
	public void CreateShoppingMallItemList(S_GoodsStoreData goodsStoreData) {
		m_GoodsStoreData = goodsStoreData;

		for (int i = 0; i < itemInfoList.Count; i++) {
			NGUITools.Destroy(itemInfoList[i]);
		}

		itemInfoList.Clear();
		if (itemInfo == null)
			return;

		SWDApplication.UniWarningDebug ("goodsListCount : " + goodsStoreData.sGoods.Length);
		for (int i = 0; i < goodsStoreData.sGoods.Length; i++) {
			if (goodsStoreData.sGoods[i] == 0) {
				continue;
			}

			GameObject tmpObj = Instantiate(itemInfo) as GameObject;
			// Parenting under the template's parent puts the clone in the same grid. Setting the
			// parent keeps world scale, so local scale is reset to 1 afterwards.
			tmpObj.transform.parent = itemInfo.transform.parent;
			tmpObj.transform.localScale = new Vector3(1, 1, 1);

			ShoppingMallItemInfo info = tmpObj.GetComponent<ShoppingMallItemInfo>();
			if (info != null) {
				info.SetItemInfo(i, goodsStoreData.sGoods[i], goodsStoreData.CheckSoldOut(i));
			}
			
			itemInfoList.Add(tmpObj);
			tmpObj.SetActive(true);
		}

		ItemGrid.Reposition ();

		listCreateDone = true;
	} 

	public void SetShoppingMallItemMaxBuy (S_GoodsStoreData goodsStoreData) {
		for (int i = 0; i < itemInfoList.Count; i++) {
			ShoppingMallItemInfo info = itemInfoList[i].GetComponent<ShoppingMallItemInfo>();
			if (info != null) {
				info.RefreshGoodsLimitSaleInfo(goodsStoreData);
			}
		}
	}

	public void CreateGoodsItemList (int goodsStoreID) {
		// Registering first makes each tile's SetItemInfo see the department shop type. goodsIndex
		// here is the running count of matches in dictionary key order, and soldOut starts false,
		// so only the ownership checks can mark tiles sold out.
		SWDApplication.instance.shoppingMallSystem.InitialManager(this, ENUM_ItemShopType.ENUM_ItemShopType_Department);

		this.GoodsStoreID = goodsStoreID;

		for (int i = 0; i < itemInfoList.Count; i++) {
			NGUITools.Destroy(itemInfoList[i]);
		}

		itemInfoList.Clear();
		itemDescription.HideItemDescription ();

		if (itemInfo == null)
			return;

		SortedDictionary<string, S_Goods_Tmp> goodsList = GameDataDB.GoodsDB.GetDataDictionary();
		int createCount = 0;
		foreach(KeyValuePair<string, S_Goods_Tmp> data in goodsList) {
			if (data.Value.GoodsStoreGUID != goodsStoreID) {
				continue;
			}

			GameObject tmpObj = Instantiate(itemInfo) as GameObject;
			tmpObj.transform.parent = itemInfo.transform.parent;
			tmpObj.transform.localScale = new Vector3(1, 1, 1);

			ShoppingMallItemInfo info = tmpObj.GetComponent<ShoppingMallItemInfo> ();
			if (info != null) {
				info.SetItemInfo (createCount, data.Value.GetGUID(), false);
			}
			
			itemInfoList.Add(tmpObj);

			tmpObj.SetActive(true);
			createCount++;
		}

		ItemGrid.Reposition ();
		RefreshFloorCostCurrency();

		listCreateDone = true;
	} 

	/// <summary>
	/// Shows the store's cost currency icon and balance. Negative GUIDs map to role currencies: −1
	/// diamonds, −2 money, −3 AP, and any other negative shows 0. A positive GUID shows the
	/// inventory count, or 0 if the item is not held. A missing cost item record returns before
	/// either is updated.
	/// </summary>
	public void RefreshFloorCostCurrency () {
		if (currencyIcon != null && remainCurrency != null) {
			S_GoodsStore_Tmp data = GameDataDB.GoodsStoreDB.GetData (this.GoodsStoreID);
			if (data != null) {
				S_Item_Tmp costItemTmp = GameDataDB.ItemDB.GetData(data.CostItemGUID);
				if (costItemTmp == null) {
					return;
				}
				
				UIAtlas atlasTmp = ResourceManager.Instance.GetUI(costItemTmp.IconAtlas);
				if (atlasTmp != null) {
					currencyIcon.atlas = atlasTmp;
					currencyIcon.spriteName = costItemTmp.IconSprite;
				}

				if (data.CostItemGUID < 0) {
					if (data.CostItemGUID == -1)
						remainCurrency.text = SWDApplication.instance.roleSystem.GetRole_Diamond().ToString();
					else if (data.CostItemGUID == -2)
						remainCurrency.text = SWDApplication.instance.roleSystem.GetRole_Money().ToString();
					else if (data.CostItemGUID == -3)
						remainCurrency.text = SWDApplication.instance.roleSystem.GetRole_AP().ToString();
					else
						remainCurrency.text = "0";
				} else {
					if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sItemData.ContainsKey(data.CostItemGUID)) {
						remainCurrency.text = SWDApplication.instance.roleSystem.m_PlayerRoleData.sItemData[data.CostItemGUID].iCount.ToString();
					} else {
						remainCurrency.text = "0";
					}
				}
			}
		}
	}

	/// <summary>
	/// Scales up every tile whose goodsGuid equals itemID and resets the rest, so 0 resets all
	/// unless a tile has guid 0.
	/// </summary>
	public void RefreshItemSelectStatus (int itemID) {
		for (int i = 0; i < itemInfoList.Count; i++) {
			ShoppingMallItemInfo info = itemInfoList[i].GetComponent<ShoppingMallItemInfo>();
			if (info != null) {
				if (info.goodsGuid == itemID) {
					info.ChangeSelectedStatus();
				} else {
					info.ResetSelectedStatus();
				}
			}
		}
	}

	//重設商品購買狀況
	public void RefreshGoodsSoldOutStatus (S_GoodsStoreData goodsStoreData) {
		// Clears the selection and hides the description, then pairs tiles with slots by skipping
		// empty ones. With sGoods [12,0,7], tile 0 reads slot 0 and tile 1 reads slot 2. The tiles
		// must come from CreateShoppingMallItemList on the same slot layout.
		m_GoodsStoreData = goodsStoreData;
		SWDApplication.instance.shoppingMallSystem.CurrentSelectGoods = 0;
		itemDescription.buyButton.SetActive (false);
		itemDescription.HideItemDescription ();
		int slot = 0;
		for (int i = 0; i < itemInfoList.Count; i++) {
			// Walks sGoods past the empty slots that got no tile, so each tile reads its own store index.
			while (slot < goodsStoreData.sGoods.Length && goodsStoreData.sGoods[slot] == 0) {
				slot++;
			}
			bool isSoldOut = goodsStoreData.CheckSoldOut(slot);
			slot++;
			ShoppingMallItemInfo info = itemInfoList[i].GetComponent<ShoppingMallItemInfo>();
			
			if (info != null) {
				info.RefreshGoodsSoldOutStatus(isSoldOut);
				info.ResetSelectedStatus();
			}
		}
	}

	/// <summary>
	/// Each tile recomputes its state from the player inventory instead of from store data.
	/// </summary>
	public void RefreshGoodsSoldOutStatus () {
		SWDApplication.instance.shoppingMallSystem.CurrentSelectGoods = 0;
		itemDescription.buyButton.SetActive (false);
		itemDescription.HideItemDescription ();
		for (int i = 0; i < itemInfoList.Count; i++) {
			ShoppingMallItemInfo info = itemInfoList[i].GetComponent<ShoppingMallItemInfo>();
			if (info != null) {
				info.RefreshGoodsSoldOutStatus();
				info.ResetSelectedStatus();
			}
		}
	}
	

	public void EnableShoppingMall (bool isEnable) {
		shopPanel.SetActive(isEnable);
	}

	//重新整理商店
	public void RefreshGoods() {
		// Requires m_GoodsStoreData, set by CreateShoppingMallItemList or
		// RefreshGoodsSoldOutStatus(data). Store type 1 or 2 chooses the reset cap and reset rule
		// 3 or 10. Any other type leaves the rule null and shows sentence 1011. The checks run in
		// order: cap reached, missing rule, then cost against diamonds.
		bool isExceedResetLimit = false;
		S_ResetRule_Tmp data = null;

		switch (m_GoodsStoreData.iDBFID)
		{
		case 1:
			if (m_GoodsStoreData.iResetCount >=
			    SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iMaxResetGoods)
			{
				isExceedResetLimit = true;
			}

			data = GameDataDB.ResetRuleDB.GetData(3);
			
			break;
		case 2:
			if (m_GoodsStoreData.iResetCount >=
			    SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iMaxResetGoods2)
			{
				isExceedResetLimit = true;
			}

			data = GameDataDB.ResetRuleDB.GetData(10);
			break;
		default:
			break;
		}
		
		if (isExceedResetLimit)
		{
			SWDApplication.instance.ShowConfirmWindow(SentenceManager.GetSystemSentence(4520));
			return;
		}
		
		if (data == null) {
			SWDApplication.instance.ShowConfirmWindow(SentenceManager.GetSystemSentence(1011));
			return;
		}
		
		// The price for the current reset count is kept in tempDataSystem before the diamond
		// check.
		SWDApplication.instance.tempDataSystem.goodsStoreRefreshCostDiamond = data.GetResetPrice(m_GoodsStoreData.iResetCount);


		if (SWDApplication.instance.tempDataSystem.goodsStoreRefreshCostDiamond > SWDApplication.instance.roleSystem.GetRole_Diamond()) {
			SWDApplication.instance.ShowConfirmWindow(SentenceManager.GetSystemSentence(19005));
			return;
		}
		
		
		// The shop panel is hidden before the component lookup. If the component is missing, the
		// method returns with the shop hidden and the description still open.
		shopPanel.SetActive(false);
		confirmPanel.SetActive(true);
		
		ShoppingMallConfirmWindows confirmWindows = confirmPanel.GetComponent<ShoppingMallConfirmWindows>();
		if (confirmWindows == null)
			return;
		
		// The confirm text carries the price and the current reset count.
		string RefreshCostTextTmp = 
			string.Format(SentenceManager.GetSystemSentence(19003), data.GetResetPrice(m_GoodsStoreData.iResetCount), 
		              		m_GoodsStoreData.iResetCount);
		
		confirmWindows.SetRefreshConfirmInfo (RefreshCostTextTmp, m_GoodsStoreData);
		itemDescription.HideItemDescription ();
	}
	
	/// <summary>
	/// For store type 2 only, counts down to the special trader's close time using server time.
	/// Under an hour it shows M:S, otherwise H:M:S, with no zero padding: 3725 s gives "1:2:5".
	/// TimeSpan.Hours drops whole days. At or past the close time the label is hidden.
	/// </summary>
	public void Update() {
		if (m_GoodsStoreData == null)
			return;
		
		if (m_GoodsStoreData.iDBFID == 2) {
			TimeSpan t1 = new TimeSpan(SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iCloseSpecialTraderTime.Ticks 
			                           - S_Tools.GetServerDateTime().Ticks);
			
			int totalseconds11 = (int)t1.TotalSeconds;
			
			if (totalseconds11 > 0) {
				string btnDescription = SentenceManager.GetSystemSentence(27001);
				
				if (totalseconds11 < 3600 && nextRefreshTime != null) {
					nextRefreshTime.text = btnDescription + Convert.ToString(t1.Minutes) + ":" + Convert.ToString(t1.Seconds);
				} else {
				
					nextRefreshTime.text = btnDescription + Convert.ToString(t1.Hours) + ":" + Convert.ToString(t1.Minutes) + ":" + Convert.ToString(t1.Seconds);
				}
				
				nextRefreshTime.gameObject.SetActive(true);
				
			}
			else {
				nextRefreshTime.gameObject.SetActive(false);
			}
		}
	}
}
