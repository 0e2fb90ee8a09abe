/*
 * Drives one shop tile. SetItemInfo looks up the goods record, fills the icon, stack count and
 * price from the item or clothes table, and decides whether the tile shows as sold out or already
 * owned. OnClick later reads those decisions back from the active state of the two icons.
 * cautionID is set together with those icons and picks the message shown when a blocked tile is
 * clicked. Which ownership checks apply depends on the shop system's itemShopType, so that value
 * must be set before SetItemInfo runs.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class ShoppingMallItemInfo : MonoBehaviour {
	public GameObject item;
	public UISprite itemField;
	public UISprite itemIcon;
	public UILabel itemCount;
	public UISprite itemCurrencyIcon;
	public UILabel itemCurrencyCount;
	public GameObject itemSoldOutIcon;
	public GameObject itemHaveIcon;
	public UILabel itemLimitSale;
	public ShoppingMallItemDescription itemDescription;

	public S_Item_Tmp giveItemTmp = null;
	public S_Clothes_Tmp clothesTmp = null;

	public int goodsGuid;
	/// <summary>
	/// Position handed in by the manager. RefreshGoodsLimitSaleInfo uses it to index sGoods, so it
	/// must be this tile's store slot for the remaining count to be right.
	/// </summary>
	private int goodsIndex;
	/// <summary>
	/// String-table ID of the caution shown when a blocked tile is clicked; 0 means none. Code here
	/// only ever assigns nonzero values to it.
	/// </summary>
	private int cautionID = 0;

	void Start () {
	
	}
	
	/// <summary>
	/// Sold-out is checked before owned, and both clear the selection by passing 0 before
	/// returning.
	/// </summary>
	void OnClick () {
		if (itemSoldOutIcon != null && itemSoldOutIcon.activeSelf) {
			itemDescription.HideItemDescription();
			SWDApplication.instance.shoppingMallSystem.RefreshSelectStatus(0);

			// With no caution set, a click on a sold-out tile only deselects and shows nothing.
			if (cautionID != 0) 
				SWDApplication.instance.ShowConfirmWindow(GameDataDB.StringTablePacketDB.GetData(cautionID).Name);
			
			return;
		}

		if (itemHaveIcon != null && itemHaveIcon.activeSelf) {
			itemDescription.HideItemDescription();
			SWDApplication.instance.shoppingMallSystem.RefreshSelectStatus(0);
			S_Goods_Tmp data = GameDataDB.GoodsDB.GetData(this.goodsGuid);
			// The owned check blocks only when the goods record resolves. If the lookup fails,
			// execution falls through and the tile is selected normally.
			if (data != null) {
				string caution = GameDataDB.StringTablePacketDB.GetData(cautionID).Name;
				SWDApplication.instance.ShowConfirmWindow(caution);
				return;
			}
		}

		// Normal path: mark this guid as selected, then open the description with both guid and
		// store index.
		SWDApplication.instance.shoppingMallSystem.RefreshSelectStatus(this.goodsGuid);
		Debug.Log ("Selected Goods " + goodsGuid);
		itemDescription.ShowItemDescription(this.goodsGuid, this.goodsIndex);
	}

	/// <summary>
	/// The incoming soldOut comes from store data. The ownership checks below can raise it to true
	/// but never lower it. Any early return leaves the currency label and sold-out icon unchanged.
	/// </summary>
	public void SetItemInfo (int iGoodIndex, int iGuid, bool soldOut) {
		this.goodsIndex = iGoodIndex;
		this.goodsGuid = iGuid;
		S_Goods_Tmp data = GameDataDB.GoodsDB.GetData(this.goodsGuid);
		if (data == null) {
			return;
		}

		if (data.GoodsType == ENUM_GoodsType.ENUM_GoodsType_Item) {
			//道具
			giveItemTmp = GameDataDB.ItemDB.GetData (data.GiveItemGUID);
			if (giveItemTmp == null) {
				SWDApplication.UniErrorDebug ("道具編號異常:" + data.GiveItemGUID);
				return;
			}

			itemIcon.atlas = ResourceManager.Instance.GetUI (giveItemTmp.IconAtlas);
			itemIcon.spriteName = giveItemTmp.IconSprite;
			itemCount.text = data.GoodsHeap.ToString ();

			// Department store only: an item counts as sold out once the player holds at least the
			// define value 5. For example, with that value at 99 and 99 held, soldOut becomes true
			// and caution 100909 is set.
			if (SWDApplication.instance.shoppingMallSystem.itemShopType == ENUM_ItemShopType.ENUM_ItemShopType_Department) {

				Dictionary<int, S_ItemData> itemData = SWDApplication.instance.roleSystem.m_PlayerRoleData.sItemData;

				if (itemData.ContainsKey(giveItemTmp.GetGUID()) && (itemData [giveItemTmp.GetGUID()].iCount >= GameDataDB.DefineValueIntDB.GetData (5).ValueInt)) {
					soldOut = true;
					itemSoldOutIcon.SetActive (true);
					cautionID = 100909;
				}
			}
		} else if (data.GoodsType == ENUM_GoodsType.ENUM_GoodsType_Clothes) {
			//服飾
			S_Clothes_Tmp clothesTmp = GameDataDB.ClothesDB.GetData(data.GiveClothesGUID);
			if (clothesTmp == null) {
				SWDApplication.UniErrorDebug ("服飾編號異常:" + data.GiveClothesGUID);
				return;
			}
			S_GirlClothesType_Tmp clothesType = GameDataDB.GirlClothesTypeDB.GetData(clothesTmp.GetGirlClothesTypeGUID ());
			itemIcon.atlas = ResourceManager.Instance.GetUI(clothesTmp.IconAtlas);
			// The sprite name joins the clothes icon path with the position suffix of its clothes
			// type.
			itemIcon.spriteName = clothesTmp.IconPath + clothesType.PositionIconName;
			itemCount.text = string.Empty;

			// In the department store, owning the clothes piece at all marks it sold out, whatever
			// the count.
			if (SWDApplication.instance.shoppingMallSystem.itemShopType == ENUM_ItemShopType.ENUM_ItemShopType_Department) {
					Dictionary<int, S_ClothesData> clothesData = SWDApplication.instance.roleSystem.m_PlayerRoleData.sClothesData;

					if (clothesData.ContainsKey (clothesTmp.GetGUID ())) {
						soldOut = true;
						itemSoldOutIcon.SetActive (true);
						cautionID = 101505;
					}
			}
		} else if (data.GoodsType == ENUM_GoodsType.ENUM_GoodsType_Furniture) {
			//家具
			giveItemTmp = GameDataDB.ItemDB.GetData (data.GiveItemGUID);
			if (giveItemTmp == null) {
				SWDApplication.UniErrorDebug ("道具編號異常:" + data.GiveItemGUID);
				return;
			}

			itemIcon.atlas = ResourceManager.Instance.GetUI (giveItemTmp.IconAtlas);
			itemIcon.spriteName = giveItemTmp.IconSprite;
			itemCount.text = data.GoodsHeap.ToString ();
		
			// Furniture ownership is checked only in the special-trader shop. It drives the
			// have-icon, not the sold-out icon, and sets that icon both ways.
			if (SWDApplication.instance.shoppingMallSystem.itemShopType == ENUM_ItemShopType.ENUM_ItemShopType_SpecialTrader) {
				Dictionary<int, S_ItemData> itemData = SWDApplication.instance.roleSystem.m_PlayerRoleData.sItemData;
				if (itemData.ContainsKey(giveItemTmp.GetGUID())) {
					itemHaveIcon.SetActive(true);
					cautionID = 100912;
				}else {
					itemHaveIcon.SetActive(false);
				}
			}
		}
		// If the cost item is missing, this returns before RefreshGoodsSoldOutStatus. The sold-out
		// icon then shows only if an ownership check set it above.
		S_Item_Tmp costItemTmp = GameDataDB.ItemDB.GetData(data.CostItemGUID);
		if (costItemTmp == null) {
			return;
		}

		UIAtlas atlasTmp = ResourceManager.Instance.GetUI(costItemTmp.IconAtlas);
		// When the atlas cannot be resolved, the template's currency sprite stays in place.
		if (atlasTmp != null) {
			itemCurrencyIcon.atlas = atlasTmp;
			itemCurrencyIcon.spriteName = costItemTmp.IconSprite;
		}
		
		itemCurrencyCount.text = data.CostItemCount.ToString();

		RefreshGoodsSoldOutStatus(soldOut);
	}

	/// <summary>
	/// Remaining = MaxCount minus the purchased count in this tile's slot; for example, 5 − 3 shows
	/// 2 via sentence 25016. Only exactly 0 forces sold out, and nothing here clears it.
	/// </summary>
	public void RefreshGoodsLimitSaleInfo (S_GoodsStoreData goodsStoreData) {
		S_Goods_Tmp data = GameDataDB.GoodsDB.GetData (this.goodsGuid);
		if (data == null) {
			return;
		}

		int remainCount = data.MaxCount - goodsStoreData.sGoods [goodsIndex];

		itemLimitSale.text = string.Format (SentenceManager.GetSystemSentence (25016), remainCount);

		if (remainCount == 0) {
			RefreshGoodsSoldOutStatus(true);
		}
	}

	/// <summary>
	/// Always applies the flag. The warning log is skipped for the department store.
	/// </summary>
	public void RefreshGoodsSoldOutStatus (bool isSoldOut) {
		itemSoldOutIcon.SetActive (isSoldOut);
		if (SWDApplication.instance.shoppingMallSystem.itemShopType == ENUM_ItemShopType.ENUM_ItemShopType_Department) {
			return;
		}

		SWDApplication.UniWarningDebug ("isSoldOut " + goodsIndex + " : " + isSoldOut);
	}

	/// <summary>
	/// Re-derives sold-out from the player inventory alone, for item and clothes goods, with no
	/// shop-type check. Other goods types end with the icon hidden, because the final SetActive
	/// applies the computed flag and can clear an icon set earlier.
	/// </summary>
	public void RefreshGoodsSoldOutStatus () {
		bool isSoldOut = false;
		S_Goods_Tmp data = GameDataDB.GoodsDB.GetData (this.goodsGuid);
		if (data == null) {
			return;
		}

		if (data.GoodsType == ENUM_GoodsType.ENUM_GoodsType_Item) {
			giveItemTmp = GameDataDB.ItemDB.GetData (data.GiveItemGUID);
			if (giveItemTmp == null) {
				SWDApplication.UniErrorDebug ("道具編號異常:" + data.GiveItemGUID);
				return;
			} else {
				Dictionary<int, S_ItemData> itemData = SWDApplication.instance.roleSystem.m_PlayerRoleData.sItemData;
				if (itemData.ContainsKey (giveItemTmp.GetGUID ())
				    && (itemData [giveItemTmp.GetGUID ()].iCount >= GameDataDB.DefineValueIntDB.GetData (5).ValueInt)) {
					isSoldOut = true;
					itemSoldOutIcon.SetActive (true);
					cautionID = 100909;
				}
			}
		} else if (data.GoodsType == ENUM_GoodsType.ENUM_GoodsType_Clothes) {
			S_Clothes_Tmp clothesTmp = GameDataDB.ClothesDB.GetData (data.GiveClothesGUID);
			if (clothesTmp == null) {
				SWDApplication.UniErrorDebug ("服飾編號異常:" + data.GiveClothesGUID);
				return;
			} else {
					Dictionary<int, S_ClothesData> clothesData = SWDApplication.instance.roleSystem.m_PlayerRoleData.sClothesData;
					if (clothesData.ContainsKey (clothesTmp.GetGUID ())) {
						isSoldOut = true;
						itemSoldOutIcon.SetActive (true);	
						cautionID = 101505;
					}
			}
		}

		itemSoldOutIcon.SetActive (isSoldOut);
	}

	public void ChangeSelectedStatus () {
		// Enlarges the tile by 10% on x and y to mark selection; z stays 1.
		item.transform.localScale = new Vector3 (1.1f, 1.1f, 1);
	}

	public void ResetSelectedStatus () {
		item.transform.localScale = new Vector3 (1f, 1f, 1);
	}
}
