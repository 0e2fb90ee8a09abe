/*
 * On click, stores the current craft ID list as CraftList, so those IDs stop counting as new.
 */
using UnityEngine;

public class TipIcon_Craft_Inspect : MonoBehaviour {


	void OnClick () 
	{
		GUIDListData data = new GUIDListData();
		data.GetData(ENUM_RolePrefsString.CraftList);	
		data.SetList(TipIcon_Craft.GetCraftGUIDList());
	}


}
