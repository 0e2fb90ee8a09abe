/*
 * Builds the store's item buttons by cloning a template button once for each database entry found
 * for the chosen store type, and lays the clones out in a two-row grid. Start runs
 * SetupStoreItemList once. For ordinary stores it calls CreatItem over fixed ID ranges, and for
 * the limited store it calls CreateLimitedStoreItem once per entry. Both methods share
 * offsetCount, so buttons from later ranges carry on the same grid. OnEnable registers the
 * instance in JsonSlot_Store.m_StoreList, and RefreshItemInfo calls RefreshButton on every
 * collected button.
 */
using UnityEngine;
using System.Collections.Generic;

public class Store_SetupItemList : MonoBehaviour 
{
	/// <summary>
	/// One entry per created button, added in creation order; the entry holds whatever GetComponent
	/// returned for that clone.
	/// </summary>
	private List<Store_ItemButtonEvent> itemButtonEventList = new List<Store_ItemButtonEvent>();
	public enum StoreType{ Diamond, Money, StrengthItem, ActionPoint, LimitedStore }
	public StoreType storeType;
	public GameObject itemButton;
	/// <summary>
	/// Offset.x is the horizontal step between columns; Offset.y is how far the second row is
	/// shifted from the template's row.
	/// </summary>
	public Vector2 Offset;
	/// <summary>
	/// Number of buttons placed so far and never reset: even values go in the template's row, odd
	/// values in the shifted row, and value / 2 is the column.
	/// </summary>
	private int offsetCount;

	void Start () 
	{
		SetupStoreItemList();
	}
	
	void OnEnable()
	{
        // This runs on every enable, so JsonSlot_Store holds whichever list was enabled most
        // recently.
        JsonSlot_Store.m_StoreList = this;
	}

	void SetupStoreItemList()
	{
		// Each ordinary store scans whole blocks of 100 IDs and skips IDs with no ItemMall row.
		// For example, Money scans 3100-3199 and then 3200-3299, and the second block's buttons
		// continue after the first block's positions.
		switch(storeType)
		{
			case StoreType.Diamond:
			{

				CreatItem(2100, 2199);
			}
			break;
		
			case StoreType.Money:
			{
				CreatItem(3100, 3199);
				CreatItem(3200, 3299);
			}
			break;
		
			case StoreType.StrengthItem:
			{
				CreatItem(4100, 4199);
				CreatItem(4200, 4299);
				CreatItem(4300, 4399);
			}
			break;
		
			case StoreType.ActionPoint:
			{
				CreatItem(5100, 5199);
				CreatItem(5200, 5299);
				CreatItem(5300, 5399);
			}
			break;

			case StoreType.LimitedStore:
			{
				// The limited store's contents come from the GUID the shopping-mall system
				// reports; if LimtedStoreDB has no row for it, no buttons are created.
				int m_LimitedStoreGUID = SWDApplication.instance.shoppingMallSystem.GetLimitedStoreGUID();
				S_LimtedStore_Tmp limitedStoreData = GameDataDB.LimtedStoreDB.GetData(m_LimitedStoreGUID);
				
				if(limitedStoreData == null)
				{
					return;
				}
				
				// The list position is passed as itemIndex, so each button knows its slot in
				// m_LimtedStores.
				for(int i = 0; i < limitedStoreData.m_LimtedStores.Count; i++)
				{
					CreateLimitedStoreItem(limitedStoreData.m_LimtedStores[i], i);
				}
				
			}
			break;
		}
	}
	

    void CreatItem(int min, int max)
    {
        // Both bounds are inclusive, so CreatItem(2100, 2199) queries 100 IDs.
        for (int i = min; i <= max; i++)
        {
            S_ItemMall_Tmp itemData = GameDataDB.ItemMallDB.GetData(i);

            if (itemData == null)
            {
                continue;
            }

            // Worked example: offsetCount 5 gives column 2 and mod 1, so the clone is placed at
            // template x + 2 * Offset.x and template y + Offset.y.
            int offsetX = offsetCount / 2;
            int mod = offsetCount % 2;

            GameObject item = Instantiate(itemButton) as GameObject;
            // The clone shares the template's parent, so its localPosition is measured in the same
            // space as the template's.
            item.transform.parent = itemButton.transform.parent;

            if (mod == 0)
            {
                item.transform.localPosition = new Vector3(itemButton.transform.localPosition.x + offsetX * Offset.x,
                                                            itemButton.transform.localPosition.y,
                                                            itemButton.transform.localPosition.z);
            }
            else if(mod == 1)
            {
                item.transform.localPosition = new Vector3(itemButton.transform.localPosition.x + offsetX * Offset.x,
                                                            itemButton.transform.localPosition.y + Offset.y,
                                                            itemButton.transform.localPosition.z);
            }

            // Reparenting through transform.parent keeps world scale, so local scale is reset to
            // one here.
            item.transform.localScale = new Vector3(1,1,1);

            Store_ItemButtonEvent itemButtonEvent = item.GetComponent<Store_ItemButtonEvent>();
            if(itemButtonEvent != null)
            {
                // The button is initialised with the ItemMall ID it stands for.
                itemButtonEvent.InitialButton(i);
            } 
            // The clone is activated only after it has been positioned and initialised.
            item.SetActive(true);
            this.itemButtonEventList.Add(itemButtonEvent);
            // The counter rises only for created buttons, so skipped IDs leave no gaps in the
            // grid.
            this.offsetCount++;
        }
    }
    
    void CreateLimitedStoreItem(S_LimtedStore_Tmp.LimtedStore storeData, int itemIndex)
    {
		// Each entry is checked against the table for its goods type, and furniture is looked up
		// in ItemDB. Goods types other than these three are not checked and still get a button.
		if(storeData.Type == ENUM_GoodsType.ENUM_GoodsType_Item)
		{
	        S_Item_Tmp itemData = GameDataDB.ItemDB.GetData(storeData.StoreID);
	
	        if (itemData == null)
	        {
	            return;
	        }
		}else if(storeData.Type == ENUM_GoodsType.ENUM_GoodsType_Clothes)
		{
	        S_Clothes_Tmp itemData = GameDataDB.ClothesDB.GetData(storeData.StoreID);
	
	        if (itemData == null)
	        {
	            return;
	        }
		}else if(storeData.Type == ENUM_GoodsType.ENUM_GoodsType_Furniture)
		{
	        S_Item_Tmp itemData = GameDataDB.ItemDB.GetData(storeData.StoreID);
	
	        if (itemData == null)
	        {
	            return;
	        }
		}

        // Same layout rule as CreatItem, using the same offsetCount, so limited-store buttons fill
        // the grid the same way.
        int offsetX = offsetCount / 2;
        int mod = offsetCount % 2;

        GameObject item = Instantiate(itemButton) as GameObject;
        item.transform.parent = itemButton.transform.parent;

        if (mod == 0)
        {
            item.transform.localPosition = new Vector3(itemButton.transform.localPosition.x + offsetX * Offset.x,
                                                        itemButton.transform.localPosition.y,
                                                        itemButton.transform.localPosition.z);
        }
        else if(mod == 1)
        {
            item.transform.localPosition = new Vector3(itemButton.transform.localPosition.x + offsetX * Offset.x,
                                                        itemButton.transform.localPosition.y + Offset.y,
                                                        itemButton.transform.localPosition.z);
        }

        item.transform.localScale = new Vector3(1,1,1);

        Store_ItemButtonEvent itemButtonEvent = item.GetComponent<Store_ItemButtonEvent>();
        if(itemButtonEvent != null)
        {
            // Limited-store buttons are given the entry and its index rather than a mall ID.
            itemButtonEvent.InitialLimitedStoreButton(storeData, itemIndex);
        } 
        item.SetActive(true);
        this.itemButtonEventList.Add(itemButtonEvent);
        this.offsetCount++;
    }

    public void RefreshItemInfo()
    {
        // Calls RefreshButton on every button created so far, in creation order.
        for (int i = 0; i < this.itemButtonEventList.Count; i++)
        {
            this.itemButtonEventList[i].RefreshButton();
        }
    }
}
