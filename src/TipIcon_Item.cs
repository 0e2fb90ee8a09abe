/*
 * Reports an item-mix tip only when the role's quest data has key 116 and the current mixable ID
 * list holds an ID missing from the saved ItemMixList.
 */
using UnityEngine;
using System.Collections.Generic;

public class TipIcon_Item : ITipIcon {

	public override bool IsTip()
	{
		if(!SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData.ContainsKey(116))
		{
			return false;
		}
		GUIDListData data = new GUIDListData();
		data.GetData(ENUM_RolePrefsString.ItemMixList);
		return CheckNewItemMix(data.GUIDs,GetItemMixGUIDList());
	}

	public static bool CheckNewItemMix(List<int> oriList,List<int> newList)
	{
		if(oriList == null || newList == null)
		{
			return false;
		}
		
		for(int i = 0;i < newList.Count; i++)
		{
			if(!oriList.Contains(newList[i]))
			{
				return true;
			}	
		}
		return false;
	}

	/// <summary>
	/// Lists the database IDs of owned items that have a mix result, whose count reaches
	/// CastItemCount and whose CastMoney the role can afford, each ID once. For example, an owned
	/// count of 4 against a CastItemCount of 5 is skipped.
	/// </summary>
	public static List<int> GetItemMixGUIDList()
	{
		Dictionary<int,S_ItemData> currentItems = SWDApplication.instance.roleSystem.m_PlayerRoleData.sItemData;
		List<int> list = new List<int>();
		foreach(S_ItemData item in currentItems.Values)
		{
			if(item == null)
			{
				continue;
			}
			S_Item_Tmp itemDB = GameDataDB.ItemDB.GetData(item.iDBFID);
			if(itemDB == null)
			{
				continue;
			}
			S_Item_Tmp mixItemDB= GameDataDB.ItemDB.GetData(itemDB.MixItemGUID);
			if(mixItemDB == null)
			{
				continue;
			}
			if(item.iCount<itemDB.CastItemCount)
			{
				continue;
			}
			if(SWDApplication.instance.roleSystem.GetRole_Money()<itemDB.CastMoney)
			{
				continue;
			}
			if(list.Contains(item.iDBFID))
			{
				continue;
			}
			list.Add(item.iDBFID);
		}
		return list;
	}
}
