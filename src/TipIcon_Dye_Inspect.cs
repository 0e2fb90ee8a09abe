/*
 * On click, replaces the saved DyeMakeList and DyeHouseList with the current maker and house ID
 * lists, so those IDs stop counting as new.
 */
using UnityEngine;

public class TipIcon_Dye_Inspect : MonoBehaviour {


	void OnClick () 
	{
		GUIDListData dataMake = new GUIDListData();
		dataMake.GetData(ENUM_RolePrefsString.DyeMakeList);	
		dataMake.SetList(TipIcon_Dye.GetMakeGUIDList());
		GUIDListData dataHouse = new GUIDListData();
		dataHouse.GetData(ENUM_RolePrefsString.DyeHouseList);	
		dataHouse.SetList(TipIcon_Dye.GetHouseGUIDList());
	}


}
