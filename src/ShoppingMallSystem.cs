/*
 * Tracks the open shop UI, the current store, the selected goods and a cache of store data keyed
 * by iDBFID. Each Add...UI method instantiates a prefab into the single m_UI slot. For shops it
 * also gets the ShoppingMallManager, sets the shop type and fills the item list from the cache,
 * and each Remove...UI method destroys whatever m_UI holds. The refresh methods read the cache
 * through GetGoodsStoreData, so a store shows goods only after UpdateGoodsStoreData has stored its
 * data. CheckCostItem checks a purchase against the role's currencies or items, and
 * GetLimitedStoreGUID picks the limited store whose date range covers today.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

//----------------------------------------------------//
// 商店系統
//----------------------------------------------------//
public class ShoppingMallSystem 
{
	public ShoppingMallManager m_Manager = null ;
	
	public GameObject m_UI = null ;
	
	public int CurrentGoodsStore { get ; set ; }

	public int CurrentSelectGoods { get ; set ; }


    public ENUM_ItemShopType itemShopType;

	public Store_Manager m_StoreManager = null ;

	/// <summary>
	/// Store data keyed by iDBFID; the star-agency shop reads the negative keys -1 and -2.
	/// </summary>
	public Dictionary<int,S_GoodsStoreData> m_GoodsStoreDataList = new Dictionary<int, S_GoodsStoreData>();

    public bool openByActBulletin;

	
	public ShoppingMallSystem()
	{
		
	}

	public void InitialManager(ShoppingMallManager manager, ENUM_ItemShopType shopType)
	{
		m_Manager = manager ;
        itemShopType = shopType;
	}
		
	public void AddShoppingMallUI(int goodsStoreID , bool isEnable)
	{
		CurrentGoodsStore = goodsStoreID ;
		// CurrentGoodsStore is set before building so later refreshes reread the same store. The
		// item list is built only when isEnable is true, but EnableShoppingMall receives the flag
		// either way.
		m_UI = GameObject.Instantiate(ResourceManager.Instance.GetGameObjectPrefab("ShoppingMallUI")) as GameObject ;
		if(m_UI != null)
		{
			SWDApplication.UniDebug("Add ShoppintMall UI Success");
		}
		
		m_Manager = m_UI.GetComponent<ShoppingMallManager>() ;
		if(m_Manager != null)
		{
			itemShopType = ENUM_ItemShopType.ENUM_ItemShopType_ShoppingMall ; //禮品屋
			if(isEnable == true)
			{
				m_Manager.CreateShoppingMallItemList(GetGoodsStoreData(goodsStoreID)) ;
			}
			m_Manager.EnableShoppingMall(isEnable);
		}
	}
	
	public void RemoveShoppingMallUI()
	{
		// All three Add methods share m_UI, so this destroys whichever UI was created last.
		if(m_UI != null)
		{
			GameObject.DestroyObject(m_UI) ;
			m_UI = null ;
		}
	}

	public void AddDepartmentUI()
	{
		m_UI = GameObject.Instantiate(ResourceManager.Instance.GetGameObjectPrefab("SogoodDepartUI")) as GameObject ;
		if(m_UI != null)
		{
			SWDApplication.UniDebug("Add SogoodDepartUI UI Success");
		}
	}
	
	public void RemoveDepartmentUI()
	{
		if(m_UI != null)
		{
			GameObject.DestroyObject(m_UI) ;
			m_UI = null ;
		}
	}	

	public void AddSpecialTraderUI(int goodsStoreID , bool isEnable)
	{
		CurrentGoodsStore = goodsStoreID ;
		m_UI = GameObject.Instantiate(ResourceManager.Instance.GetGameObjectPrefab("SpecialTraderUI")) as GameObject ;
		if(m_UI != null)
		{
			SWDApplication.UniDebug("Add SpecialTrader UI Success");
		}
		
		m_Manager = m_UI.GetComponent<ShoppingMallManager>() ;
		if(m_Manager != null)
		{
			itemShopType = ENUM_ItemShopType.ENUM_ItemShopType_SpecialTrader ;
			if(isEnable == true)
			{
				m_Manager.CreateShoppingMallItemList(GetGoodsStoreData(goodsStoreID)) ;
			}
			m_Manager.EnableShoppingMall(isEnable);
		}
	}
	
	public void RemoveSpecialTraderUI()
	{
		if(m_UI != null)
		{
			GameObject.DestroyObject(m_UI) ;
			m_UI = null ;
		}
	}	
	
	public void RefreshSelectStatus(int itemID)
	{ 
		CurrentSelectGoods = itemID ;
		m_Manager.RefreshItemSelectStatus(itemID) ;
	}
	
	public void RefreshGoodsSoldOutStatus()
	{
		if(m_Manager != null)
		{
			// Each shop type rereads a different source. The mall and the special trader use
			// CurrentGoodsStore, the department passes no store data, and the star agency uses
			// cache entry -1 for goods and -2 for max-buy limits. Any other type only resets the
			// panels below.
			if(itemShopType == ENUM_ItemShopType.ENUM_ItemShopType_ShoppingMall) 
			{
				m_Manager.RefreshGoodsSoldOutStatus(GetGoodsStoreData(CurrentGoodsStore)) ;
			}
			else if(itemShopType == ENUM_ItemShopType.ENUM_ItemShopType_Department)
			{
				m_Manager.RefreshGoodsSoldOutStatus() ;
				m_Manager.RefreshFloorCostCurrency() ;
			}
			else if(itemShopType == ENUM_ItemShopType.ENUM_ItemShopType_StarAgnecy)
			{
				m_Manager.RefreshGoodsSoldOutStatus(GetGoodsStoreData(-1)) ;
				m_Manager.RefreshFloorCostCurrency() ;
				m_Manager.SetShoppingMallItemMaxBuy(GetGoodsStoreData(-2)) ;
			}
			else if(itemShopType == ENUM_ItemShopType.ENUM_ItemShopType_SpecialTrader) //特約商店
			{
				m_Manager.RefreshGoodsSoldOutStatus(GetGoodsStoreData(CurrentGoodsStore)) ;
			}
			
			// Whatever the shop type, the description is hidden and the shop panel replaces the
			// confirm panel.
			m_Manager.itemDescription.HideItemDescription();
			m_Manager.shopPanel.SetActive(true);
			m_Manager.confirmPanel.SetActive(false);
		}
	}
	
	public void RefreshGoodsList()
	{
		if(m_Manager != null)
		{
			m_Manager.confirmPanel.SetActive(false);
			m_Manager.shopPanel.SetActive(true);
			m_Manager.CreateShoppingMallItemList(GetGoodsStoreData(CurrentGoodsStore)) ;
			SWDApplication.UniWarningDebug(" 刷新商品清單");
		}		
	}

	public void UpdateGoodsStoreData(S_GoodsStoreData goodsStoreData)
	{
		// Inserts or replaces by iDBFID, so newer data for the same store overwrites the older
		// copy.
		if(m_GoodsStoreDataList.ContainsKey(goodsStoreData.iDBFID) == true)
		{
			m_GoodsStoreDataList[goodsStoreData.iDBFID] = goodsStoreData ;
		}
		else
		{
			m_GoodsStoreDataList.Add(goodsStoreData.iDBFID, goodsStoreData) ;
		}
	}
	
	public S_GoodsStoreData GetGoodsStoreData(int iDBFID )
	{
		// An uncached ID yields null, and callers pass that straight on to the manager.
		if(m_GoodsStoreDataList.ContainsKey(iDBFID) == true)
		{
			return m_GoodsStoreDataList[iDBFID] ;
		}
		return null ;
	}
	
	public void SDKPaymentResult(string result)
	{
		JsonSlot_Store.PaymentDelivery();
		SWDApplication.UniWarningDebug("SDKPayment Result : " + result);
	}

	public bool CheckCostItem(int iCostItemGUID, int iCostItemCount)
	{
		// A zero count always passes, and GUID 0 with a non-zero count always fails.
		if(iCostItemCount == 0)
		{
			return true ;
		}
		if(iCostItemGUID== 0)
		{
			return false ;
		}

		if(iCostItemGUID < 0)
		{
			// Negative GUIDs stand for currencies: -1 diamonds, -2 money, -3 action points. For
			// example, GUID -2 with count 500 and only 300 money opens the money shortage window
			// and returns false; any other negative GUID fails without a window.
			switch(iCostItemGUID)
			{
                case -1:
                    {
				        if(SWDApplication.instance.roleSystem.GetRole_Diamond() >= iCostItemCount)
				        {
					        return true ;
				        }

				        SWDApplication.instance.ShowShortageWindow(ShortageWindowType.DiamondStore, 0) ;
				        break ;
                    }
                case -2:
                    {
                        if (SWDApplication.instance.roleSystem.GetRole_Money() >= iCostItemCount)
                        {
                            return true;
                        }

                        SWDApplication.instance.ShowShortageWindow(ShortageWindowType.MoneyStore, 0);
                        break;
                    }
                case -3:
                    {
                        if (SWDApplication.instance.roleSystem.GetRole_AP() >= iCostItemCount)
                        {
                            return true;
                        }

                        SWDApplication.instance.ShowShortageWindow(ShortageWindowType.ActionPointStore, 0);
                        break;
                    }
			}
		}
		else
		{
			// Positive GUIDs are checked against the inventory. On a shortage, an item missing
			// from ItemDB shows system sentence 19007, GUIDs 1 to 5 open the strength-item
			// shortage window, and every other item opens the less-item window.
			if(SWDApplication.instance.roleSystem.GetItemCount(iCostItemGUID) >= iCostItemCount)
			{
				return true ;
			}

			S_Item_Tmp costItemTmp = GameDataDB.ItemDB.GetData(iCostItemGUID) ;
			if(costItemTmp == null)
			{
				string shortedMsg = SentenceManager.GetSystemSentence(19007) ;
				SWDApplication.instance.ShowConfirmWindow(shortedMsg) ;
				return false ;
			}

			if(iCostItemGUID >= 1 && iCostItemGUID <= 5)
			{
				SWDApplication.instance.ShowShortageWindow(ShortageWindowType.StrengthItemStore, iCostItemGUID) ;
			}
			else
			{
				SWDApplication.instance.ShowLessItemWindow(costItemTmp.GetGUID()) ;
			}
		}
		return false ;
	}
	
	public int GetLimitedStoreGUID()
	{
		int _limitGUID = 0 ;
		
		// Returns 0 when function switch 37 is off, and also when no store's date range covers
		// today.
		if(GameDataDB.GetFunctionSwitchValue(ENUM_FunctionSwitchType.ENUM_FunctionSwitchType_37) == 0)
		{
			return 0 ;
		}
        DateTime _currentServerTime = S_Tools.GetServerDateTime();
        int _formatServerDate = 0;
        // Builds the date as zero-padded text and parses it: year 7, month 3, day 9 gives
        // "00070309", which parses to 70309 and compares directly with Begin_Date and End_Date.
        int.TryParse(_currentServerTime.Year.ToString("0000") + _currentServerTime.Month.ToString("00") + _currentServerTime.Day.ToString("00"), out _formatServerDate);

		int limitedStoreCount = GameDataDB.LimtedStoreDB.GetDataSize() ;
		// The ordered cursor is reset before the walk. The loop doesn't stop at a match, so when
		// several ranges contain today the last one in table order wins.
		GameDataDB.LimtedStoreDB.ResetByOrder() ;
		for(int i = 0 ; i < limitedStoreCount ; i++)
		{
			S_LimtedStore_Tmp limitedStoreTmp = GameDataDB.LimtedStoreDB.GetDataByOrder() ;
			if(limitedStoreTmp == null)
			{
				continue ;
			}

			if(limitedStoreTmp.End_Date >= _formatServerDate && limitedStoreTmp.Begin_Date <= _formatServerDate)
			{
				_limitGUID = limitedStoreTmp.GUID ;
			}
		}
		return _limitGUID ;
	}

	public void OpenLimitedStoreUI()
	{
        //採用由ShopSystem產生介面SystemMenus->StoreMenus->(Store_Manager)->OpenLimitedStorePage
		if(m_StoreManager != null)
		{
			m_StoreManager.OpenLimitedStorePage() ;
		}
        else
        {
            GameObject tempObj = ResourceManager.Instance.GetGameObjectPrefab("StoreMenuRoot");

            if (tempObj == null)
                return;

            GameObject storeMenuUI = GameObject.Instantiate(tempObj) as GameObject;
            storeMenuUI.name = "StoreMenu";

            Store_Manager storeManager = storeMenuUI.GetComponent<Store_Manager>();

            if (storeManager != null)
            {
                m_StoreManager = storeManager;
                m_StoreManager.OpenLimitedStorePage();

                openByActBulletin = true;
            }
             
        }
	}
	

}
