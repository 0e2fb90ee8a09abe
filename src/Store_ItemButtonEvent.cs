/// <summary>
/// Drives one shop item button in either of two modes: a regular item-mall entry set up by
/// InitialButton from an ItemMall table row, or a limited-store entry set up by
/// InitialLimitedStoreButton from a LimtedStore record and a slot index. Setup fills the price,
/// quantity and icon widgets. It also caches the unit cost, buy count, price and limit flags that
/// OnClick and the confirm callbacks read later. OnClick opens the TrueFalseItem dialog with
/// OnDecide or OnDecideForLimitedStore as its callback, and those send the purchase through
/// JsonSlot_Store. RefreshButton replays whichever setup ran last, and AddCount and SubCount
/// rebuild a mall entry after changing the quantity.
/// </summary>
public class Store_ItemButtonEvent : UnityEngine.MonoBehaviour {
	public UnityEngine.GameObject cashPrice;
	public UnityEngine.GameObject diamondPrice;
	public UnityEngine.GameObject moneyPrice;

	public UILabel priceValue;
	public UILabel quantityValue;
	public UISprite  itemIcon;
	public UnityEngine.GameObject AddSubButtons;
	public UnityEngine.GameObject onLimitedIcon;    // 新增按鈕圖示是否開啟
	public System.String iconPrefixName ;

	/// <summary>
	/// Set by each setup path: CostItemGUID -1 gives GameShop_Diamond, -2 gives GameShop_Money, and
	/// any other value gives RealShop_Cash; limited-store entries are set to GameShop_Diamond.
	/// </summary>
	enum BuyType{RealShop_Cash,GameShop_Diamond, GameShop_Money}

        public enum ItemType
        {
            Diamond,                // 鑽石
            Money,                  // 金錢
            StrengthItem,           // 強化素材
            ActionPoint,            // 行動力
            LimitedStore,           // 限時商店
        }

	private int itemID;
	/// <summary>
	/// Number of bundles to buy, starting at 1 and kept within 1..100 by AddCount and SubCount; it
	/// multiplies the shown price and quantity and is sent with ItemMallBuy.
	/// </summary>
	private int iBuyCount = 1;
	/// <summary>
	/// Unit cost taken from the reset rule at the player's current reset count; if the mall row
	/// matches none of InitialButton's three branches, the previous value stays.
	/// </summary>
	private int iCostItemCount;
	private S_ItemMall_Tmp itemMallTmp;
	private BuyType buyType;
	private bool isLimitedItem = false ;
        private int limitedStoreIndex = -1; // 紀錄限時商店第幾個物品按鈕
	private S_LimtedStore_Tmp.LimtedStore m_StoreData;
	/// <summary>
	/// Set during limited setup when the player can't take more: an item held at or above the
	/// DefineValueIntDB limit, clothes already owned, or any furniture held.
	/// </summary>
	private bool isMax = false ;
	/// <summary>
	/// True once this slot's buy count reaches the store's MaxCount; it is only recomputed when
	/// MaxCount is nonzero.
	/// </summary>
	private bool isSoldOut = false;

	void Start () {
    }

    void OnEnable()
    {

    }

	void OnClick() {
		if(isLimitedItem == true)
		{
			// A maxed entry shows a notice chosen by goods type and opens no purchase dialog; a
			// type outside the three cases shows nothing.
			if(isMax == true)
			{
				switch(m_StoreData.Type)
				{
				case ENUM_GoodsType.ENUM_GoodsType_Item:
					SWDApplication.instance.ShowConfirmWindow( SentenceManager.GetSystemSentence(1104) );
					break;
				case ENUM_GoodsType.ENUM_GoodsType_Clothes:
					SWDApplication.instance.ShowConfirmWindow( SentenceManager.GetSystemSentence(1101) );
					break;
				case ENUM_GoodsType.ENUM_GoodsType_Furniture:
					SWDApplication.instance.ShowConfirmWindow( SentenceManager.GetSystemSentence(1104) );
					break;
				}
			}
			else
			{
				System.String countStr = string.Empty;
				// Purchases so far for this slot, read by limitedStoreIndex, so the button must be
				// set up as a limited entry before it is clicked.
				System.Int32 buyCount = SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.sLimtedStoreData.sBuyCount[limitedStoreIndex];
				// MaxCount 0 means no cap, so countStr stays empty. Example: buyCount 3 with
				// MaxCount 3 shows the limit notice and returns; buyCount 2 formats countStr with
				// 2 and 3.
				if( m_StoreData.MaxCount > 0)
				{
					if(buyCount >= m_StoreData.MaxCount)
					{
						SWDApplication.instance.ShowConfirmWindow( SentenceManager.GetSystemSentence(19004) );
						return;
					}
					countStr = string.Format(SentenceManager.GetSystemSentence(19015), buyCount, m_StoreData.MaxCount);
				}
				System.String sentence = string.Format( SentenceManager.GetSystemSentence (19010) , buyCount) ;
				TrueFalseItem.OpenUI(sentence, countStr, m_StoreData, limitedStoreIndex, OnDecideForLimitedStore );
			}
		}
		else
		{
			// The default sentence applies when the row gives none of the three goods; otherwise
			// the reset count is chosen in the same money, item, action-point order that
			// InitialButton uses.
			System.String sentence = SentenceManager.GetSystemSentence(15);
			if(itemMallTmp.BuyMoney > 0){
				sentence = string.Format( SentenceManager.GetSystemSentence (19010) , SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iItemMallBuyMoneyResetCount) ;
			}else if(itemMallTmp.BuyItemGUID > 0 && itemMallTmp.BuyItemCount > 0){
				sentence = string.Format( SentenceManager.GetSystemSentence (19010) , SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iItemMallBuyItemResetCount) ;
			}else if(itemMallTmp.RecoveryAP > 0){
				sentence = string.Format( SentenceManager.GetSystemSentence (19010) , SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iItemMallBuyApResetCount) ;
			}
			TrueFalseItem.OpenUI( sentence, itemID, OnDecide );
		}
	}

	/// <summary>
	/// Confirm callback for mall entries; it sends the unit cost and count cached by the last
	/// InitialButton call.
	/// </summary>
	void OnDecide(System.Boolean select)
	{
		if(select == false) return;

        JsonSlot_Store.ItemMallBuy(itemID, iCostItemCount, iBuyCount);
	}

        void OnDecideForLimitedStore(System.Boolean select)
        {
		if(select == false) return;
                // price is written by GetResetRuleCount during setup; it is 0 when no reset rule
                // was found or the rule priced the slot at 0, and then nothing is sent.
                if(price == 0) return;

		JsonSlot_Store.LimtedStoreBuy(SWDApplication.instance.shoppingMallSystem.GetLimitedStoreGUID(), limitedStoreIndex, price);
        }
	

	public void RefreshButton()
	{
		if(isLimitedItem == true)
			InitialLimitedStoreButton( m_StoreData, limitedStoreIndex );
		else
			InitialButton(itemID);
	}

	/// <summary>
	/// Looks up the mall row and its reset rule; if either is missing, it returns before touching
	/// any widget. The unit cost, currency icon, price, quantity and icon are then set in turn.
	/// </summary>
	public void InitialButton(System.Int32 storeID)
	{
		itemID = storeID;
		itemMallTmp = GameDataDB.ItemMallDB.GetData(itemID);

		if(itemMallTmp == null) return;
		S_ResetRule_Tmp iTmp = GameDataDB.ResetRuleDB.GetData(itemMallTmp.ResetRuleGUID);
		if(iTmp == null) return;

		// Only rows that sell an item show AddSubButtons, so the quantity controls appear for item
		// purchases alone.
		if(itemMallTmp.BuyMoney > 0){
			iCostItemCount = iTmp.GetResetPrice(SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iItemMallBuyMoneyResetCount);
			
			if(AddSubButtons != null){
				AddSubButtons.SetActive(false);
			}
		}else if(itemMallTmp.BuyItemGUID > 0 && itemMallTmp.BuyItemCount > 0){
			iCostItemCount = iTmp.GetResetPrice(SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iItemMallBuyItemResetCount);
			
			if(AddSubButtons != null){
				AddSubButtons.SetActive(true);
			}
		}else if(itemMallTmp.RecoveryAP > 0){
			iCostItemCount = iTmp.GetResetPrice(SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iItemMallBuyApResetCount);
			
			if(AddSubButtons != null){
				AddSubButtons.SetActive(false);
			}
		}
		
		// Example: unit cost 30 and iBuyCount 3 give "90" for diamond or money costs; the cash
		// branch hides all three currency icons and shows the unit cost alone.
		if(itemMallTmp.CostItemGUID == -1){
			cashPrice.SetActive(false);
			diamondPrice.SetActive(true);
			moneyPrice.SetActive(false);
			
			priceValue.text = (iCostItemCount * iBuyCount).ToString();
			
			buyType = BuyType.GameShop_Diamond;
		}else if(itemMallTmp.CostItemGUID == -2){
			cashPrice.SetActive(false);
			diamondPrice.SetActive(false);
			moneyPrice.SetActive(true);
			
			priceValue.text = (iCostItemCount * iBuyCount).ToString();
			
			buyType = BuyType.GameShop_Money;
		}else{
			cashPrice.SetActive(false);
			diamondPrice.SetActive(false);
			moneyPrice.SetActive(false);
			
			priceValue.text = iCostItemCount.ToString();
			
			buyType = BuyType.RealShop_Cash;
		}
		
		// Bundle size times the buy count, e.g. 10 per bundle and 3 bundles give "+30".
		quantityValue.text = "+" + ( itemMallTmp.GetBuyNumber() * iBuyCount ) .ToString();
		// 20150821 用道具Icon的圖集
		S_Item_Tmp itemTmp = GameDataDB.ItemDB.GetData(itemMallTmp.BuyItemGUID);
		if(itemTmp != null)
		{
			UIAtlas atlas_tmp = ResourceManager.Instance.GetUI(itemTmp.IconAtlas);
			if(atlas_tmp != null)
				itemIcon.atlas = atlas_tmp;
		}
		itemIcon.spriteName = itemMallTmp.IconName;
		itemIcon.MakePixelPerfect();
	}

	

        /// <summary>
        /// Stores the slot index and record first, because the sold-out check and GetResetRuleCount
        /// both read them. The price label then shows the current per-purchase price rather than a
        /// total.
        /// </summary>
        public void InitialLimitedStoreButton(S_LimtedStore_Tmp.LimtedStore storeData, System.Int32 itemIndex)
	{
                isLimitedItem = true;
                limitedStoreIndex = itemIndex;
		m_StoreData = storeData;

		cashPrice.SetActive(false);
		diamondPrice.SetActive(true);
		moneyPrice.SetActive(false);
		priceValue.text = string.Empty;	// 不顯示數字
		buyType = BuyType.GameShop_Diamond;	// 鑽石購買

		// 購買數量超過兌換限制封鎖icon
		if(m_StoreData.MaxCount != 0)
		{
			// With MaxCount 0 this line is skipped and isSoldOut keeps its earlier value.
			isSoldOut = SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.sLimtedStoreData.sBuyCount[limitedStoreIndex] >= m_StoreData.MaxCount;
			if(onLimitedIcon != null) onLimitedIcon.SetActive(true);
		}

		System.String countStr;
		// Fills price for OnDecideForLimitedStore and the text each case puts in the price label.
		GetResetRuleCount(out countStr);

                switch (m_StoreData.Type)
                {
                        case ENUM_GoodsType.ENUM_GoodsType_Item:
                                S_Item_Tmp itemTmp = GameDataDB.ItemDB.GetData(m_StoreData.StoreID);
				itemIcon.atlas = ResourceManager.Instance.GetUI(itemTmp.IconAtlas);
				itemIcon.spriteName = itemTmp.IconSprite;
				itemIcon.MakePixelPerfect();
                                // When the item isn't held, isMax is cleared.
                                isMax = false;
                                if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sItemData.ContainsKey(m_StoreData.StoreID)) // 判斷道具是否超過最大持有數量
                                        isMax = SWDApplication.instance.roleSystem.m_PlayerRoleData.sItemData[m_StoreData.StoreID].iCount >= GameDataDB.DefineValueIntDB.GetData(5).ValueInt;
		// A maxed or sold-out icon is drawn black, otherwise white.
		if(isMax == true || isSoldOut == true) itemIcon.color = UnityEngine.Color.black;
		else itemIcon.color = UnityEngine.Color.white;
                                priceValue.text = countStr;	// 已購買量
                                quantityValue.text = "+" + m_StoreData.Heap.ToString();
                                break;
                        case ENUM_GoodsType.ENUM_GoodsType_Clothes:
                                S_Clothes_Tmp clothesTmp = GameDataDB.ClothesDB.GetData(m_StoreData.StoreID);
				S_GirlClothesType_Tmp girlClothesTmp0 = GameDataDB.GirlClothesTypeDB.GetData( clothesTmp.GetGirlClothesTypeGUID() );
				itemIcon.atlas = ResourceManager.Instance.GetUI(clothesTmp.IconAtlas);
				itemIcon.spriteName = clothesTmp.IconPath + girlClothesTmp0.PositionIconName;
				itemIcon.MakePixelPerfect();
				// Clothes count as maxed as soon as the player owns the piece.
				isMax = SWDApplication.instance.roleSystem.m_PlayerRoleData.sClothesData.ContainsKey( m_StoreData.StoreID );
		if(isMax == true || isSoldOut == true) itemIcon.color = UnityEngine.Color.black;
                                priceValue.text = countStr;	// 已購買量
                                quantityValue.text = string.Empty;
                                break;
                        case ENUM_GoodsType.ENUM_GoodsType_Furniture:
                                S_Item_Tmp furnitureTmp = GameDataDB.ItemDB.GetData(m_StoreData.StoreID);
				itemIcon.atlas = ResourceManager.Instance.GetUI(furnitureTmp.IconAtlas);
				itemIcon.spriteName = furnitureTmp.IconSprite;
				itemIcon.MakePixelPerfect();
                                // Furniture counts as maxed once at least one is held.
                                isMax = false;
                                if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sItemData.ContainsKey(m_StoreData.StoreID)) // 判斷道具是否超過最大持有數量
                                        isMax = SWDApplication.instance.roleSystem.m_PlayerRoleData.sItemData[m_StoreData.StoreID].iCount> 0;
		if(isMax == true || isSoldOut == true) itemIcon.color = UnityEngine.Color.black;
		else itemIcon.color = UnityEngine.Color.white;
                                priceValue.text = countStr;	// 已購買量
                                quantityValue.text = string.Empty;
                                break;
                }
	}

	/// <summary>
	/// Limited entries take the name from the item or clothes table by StoreID. Mall entries use
	/// the bought item's row, or the fixed rows -2 and -3 for money and action-point rows.
	/// </summary>
	public System.String GetItemName()
	{
		System.String name = string.Empty;

		if(isLimitedItem)
		{
			switch(m_StoreData.Type)
			{
			case ENUM_GoodsType.ENUM_GoodsType_Item:
				S_Item_Tmp itemTmp = GameDataDB.ItemDB.GetData( m_StoreData.StoreID );
				name = itemTmp.Name;
				break;
			case ENUM_GoodsType.ENUM_GoodsType_Clothes:
				S_Clothes_Tmp clothesTmp = GameDataDB.ClothesDB.GetData( m_StoreData.StoreID );
				name = clothesTmp.Name;
				break;
			case ENUM_GoodsType.ENUM_GoodsType_Furniture:
				S_Item_Tmp furnitureTmp = GameDataDB.ItemDB.GetData( m_StoreData.StoreID );
				name = furnitureTmp.Name;
				break;
			}
		}
		else
		{
			if(itemMallTmp.BuyMoney > 0){
				name = GameDataDB.ItemDB.GetData(-2).Name;
			}else if(itemMallTmp.BuyItemGUID > 0 && itemMallTmp.BuyItemCount > 0){
				name = GameDataDB.ItemDB.GetData(itemMallTmp.BuyItemGUID).Name;
			}else if(itemMallTmp.RecoveryAP > 0){
				name = GameDataDB.ItemDB.GetData(-3).Name;
			}
		}
		
		return name;
	}

	/// <summary>
	/// Chosen by the same branches as GetItemName, but it returns Note text, or for clothes the
	/// joined ability words.
	/// </summary>
	public System.String GetItemDescription()
	{
		System.String description = string.Empty;

		if(isLimitedItem)
		{
			switch(m_StoreData.Type)
			{
			case ENUM_GoodsType.ENUM_GoodsType_Item:
				S_Item_Tmp itemTmp = GameDataDB.ItemDB.GetData( m_StoreData.StoreID );
				description = itemTmp.Note;
				break;
			case ENUM_GoodsType.ENUM_GoodsType_Clothes:
				S_Clothes_Tmp clothesTmp = GameDataDB.ClothesDB.GetData( m_StoreData.StoreID );
				System.Collections.Generic.List<System.String> addList = clothesTmp.GetAddAbilityWord();
				System.String addAbilityString = string.Empty;
				// Words are joined by spaces, with a line break after the second one; e.g.
				// ["A","B","C"] gives "A B\nC ".
				for(int i = 0; i < addList.Count; i++)
				{
					addAbilityString += addList[i];
					if(i == 1 && addList.Count >= 2)
						addAbilityString += "\n";
					else
						addAbilityString += " ";
				}
				description = addAbilityString;
				break;
			case ENUM_GoodsType.ENUM_GoodsType_Furniture:
				S_Item_Tmp furnitureTmp = GameDataDB.ItemDB.GetData( m_StoreData.StoreID );
				description = furnitureTmp.Note;
				break;
			}
		}
		else
		{
			if(itemMallTmp.BuyMoney > 0){
				description = GameDataDB.ItemDB.GetData(-2).Note;
			}else if(itemMallTmp.BuyItemGUID > 0 && itemMallTmp.BuyItemCount > 0){
				description = GameDataDB.ItemDB.GetData(itemMallTmp.BuyItemGUID).Note;
			}else if(itemMallTmp.RecoveryAP > 0){
				description = GameDataDB.ItemDB.GetData(-3).Note;
			}
		}

		return description;
	}

	/// <summary>
	/// Raises the count to at most 100 and rebuilds the mall entry so the price and quantity
	/// follow. It then re-registers OnDecide on the TrueFalseItem instance, so a later confirm
	/// sends the new count.
	/// </summary>
	public void AddCount() {
		iBuyCount++;
		if(iBuyCount > 100){
			iBuyCount = 100;
		}
		InitialButton(itemID);
		TrueFalseItem.instance.ChangeFinishHandler(OnDecide);
	}

	/// <summary>
	/// Lowers the count but never below 1, then rebuilds and re-registers just as AddCount does.
	/// </summary>
	public void SubCount() {
		iBuyCount--;
		if(iBuyCount <= 0){
			iBuyCount = 1;
		}
		InitialButton(itemID);
		TrueFalseItem.instance.ChangeFinishHandler(OnDecide);
	}
        /// <summary>
        /// Treats m_StoreData.CostDiamond as a ResetRule GUID and prices the slot at its current
        /// buy count. Without a matching rule, price is 0 and the string is empty.
        /// </summary>
        void GetResetRuleCount(out System.String iCountString)
        {
                iCountString = string.Empty;
                S_ResetRule_Tmp iTmp = GameDataDB.ResetRuleDB.GetData(m_StoreData.CostDiamond);
		price = 0;
                if (iTmp != null)
                {
			price = iTmp.GetResetPrice( SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.sLimtedStoreData.sBuyCount[limitedStoreIndex]);
                        iCountString = price.ToString();
                }
        }
	/// <summary>
	/// Per-purchase diamond price for the limited slot, written by GetResetRuleCount and read by
	/// OnDecideForLimitedStore.
	/// </summary>
	int price; 
} /* Store_ItemButtonEvent */
