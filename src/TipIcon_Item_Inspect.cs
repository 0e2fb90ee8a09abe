/*
 * On click, saves the current mixable item IDs as ItemMixList, so they stop counting as new.
 */
using UnityEngine;

public class TipIcon_Item_Inspect : MonoBehaviour {


	void OnClick () 
	{
		GUIDListData data = new GUIDListData();
		data.GetData(ENUM_RolePrefsString.ItemMixList);	
		data.SetList(TipIcon_Item.GetItemMixGUIDList());
	}


}
