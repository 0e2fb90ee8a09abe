/*
 * Configures a shortage popup in which the type picks the icon shown in uiSprItemType and the
 * store section Store_OpenItemMallUI opens. Each reference is null-checked and skipped when
 * missing.
 */
using UnityEngine;


public class UI_SetupShortageWindow : MonoBehaviour
{
	[SerializeField]
	UISprite uiSprItemType;

	[SerializeField]
	Store_OpenItemMallUI itemMall;

	public void SetupShortageMessage(ShortageWindowType type, int itemID = 0)
	{
		// Falls back to a child component when none was assigned in the inspector.
		if(itemMall == null) itemMall = this.GetComponentInChildren<Store_OpenItemMallUI>();

		// Types without a case leave both the icon and the store type unchanged.
		switch(type)
		{
		case ShortageWindowType.DiamondStore :
			if(uiSprItemType != null) uiSprItemType.spriteName = "Icon_Gem";
			if(itemMall != null) itemMall.openType = Store_OpenItemMallUI.OpenStoreType.DiamondStore;
			break;
		
		case ShortageWindowType.MoneyStore :
			if(uiSprItemType != null) uiSprItemType.spriteName = "Icon_Money";
			if(itemMall != null) itemMall.openType = Store_OpenItemMallUI.OpenStoreType.MoneyStore;
			break;

		case ShortageWindowType.StrengthItemStore :
		{
			// Only this type uses itemID; the icon switches to the item's own atlas and sprite,
			// and stays as it was if the item or atlas is missing.
			S_Item_Tmp item = GameDataDB.ItemDB.GetData(itemID);
			if(item != null)
			{
				UIAtlas atlas = ResourceManager.Instance.GetUI(item.IconAtlas);
				if (atlas != null && uiSprItemType != null)
				{
					uiSprItemType.atlas = atlas;
					uiSprItemType.spriteName = item.IconSprite;
				}
			}
			
			if(itemMall != null) 
				itemMall.openType = Store_OpenItemMallUI.OpenStoreType.StrengthItemStore;
		}break;

		case ShortageWindowType.ActionPointStore :
			if(uiSprItemType != null) uiSprItemType.spriteName = "Icon_Energy";
			if(itemMall != null) itemMall.openType = Store_OpenItemMallUI.OpenStoreType.ActionPointStore;
			break;
		}
	}
}
