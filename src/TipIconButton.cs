/*
 * Three button components. Each time one is enabled, it shows its tip object when any ID in the
 * current list for its feature (craft recipes, dye makers and houses, or item mixes) is missing
 * from the matching saved list. Reading a saved list that does not exist yet creates and saves an
 * empty one. Unlike the IsTip checks, these do not test function switches, event flags or quests.
 */
using UnityEngine;

public class TipIconButton_Craft : MonoBehaviour {
	[SerializeField]
	private GameObject m_TipGO;
	// Use this for initialization
	void OnEnable () {
		GUIDListData data = new GUIDListData();
		data.GetData(ENUM_RolePrefsString.CraftList);
		TipSwitch(TipIcon_Craft.CheckNewCraft(data.GUIDs,TipIcon_Craft.GetCraftGUIDList()));
	}

	private void TipSwitch(bool sw)
	{
		if(m_TipGO!= null)
		{
			m_TipGO.SetActive(sw);
		}
	}
}

public class TipIconButton_Dye : MonoBehaviour {
	[SerializeField]
	private GameObject m_TipGO;
	// Use this for initialization
	void OnEnable () {
		GUIDListData dataMake = new GUIDListData();
		GUIDListData dataHouse = new GUIDListData();
		dataMake.GetData(ENUM_RolePrefsString.DyeMakeList);
		dataHouse.GetData(ENUM_RolePrefsString.DyeHouseList);
		// Either dye list can show the tip; the house comparison runs only when the maker
		// comparison finds no new ID.
		TipSwitch(TipIcon_Dye.CheckNewDyeMake(dataMake.GUIDs,TipIcon_Dye.GetMakeGUIDList()) || TipIcon_Dye.CheckNewDyeHouse(dataHouse.GUIDs,TipIcon_Dye.GetHouseGUIDList()));
	}

	private void TipSwitch(bool sw)
	{
		if(m_TipGO!= null)
		{
			m_TipGO.SetActive(sw);
		}
	}
}

public class TipIconButton_Item : MonoBehaviour {
	[SerializeField]
	private GameObject m_TipGO;
	// Use this for initialization
	void OnEnable () {
		GUIDListData data = new GUIDListData();
		data.GetData(ENUM_RolePrefsString.ItemMixList);
		TipSwitch(TipIcon_Item.CheckNewItemMix(data.GUIDs,TipIcon_Item.GetItemMixGUIDList()));
	}

	private void TipSwitch(bool sw)
	{
		if(m_TipGO!= null)
		{
			m_TipGO.SetActive(sw);
		}
	}
}
