/*
 * Reports a craft tip only when the craft function switch value is nonzero, role event flag 615 is
 * set, and the current craft ID list holds an ID absent from the saved CraftList. That saved list
 * is created empty if missing.
 */
using UnityEngine;
using System.Collections.Generic;

public class TipIcon_Craft : ITipIcon {
	
	public override bool IsTip()
	{
		if(GameDataDB.GetFunctionSwitchValue(ENUM_FunctionSwitchType.ENUM_FunctionSwitchType_17) == 0)
		{
			return false;
		}
		if(!SWDApplication.instance.roleSystem.GetRole_EventFlag(615))
		{
			return false;
		}

		GUIDListData data = new GUIDListData();
		data.GetData(ENUM_RolePrefsString.CraftList);
		return CheckNewCraft(data.GUIDs,GetCraftGUIDList());
	}

	/// <summary>
	/// Returns true as soon as one ID of newList is missing from oriList; a null list on either
	/// side, or an empty newList, gives false.
	/// </summary>
	public static bool CheckNewCraft(List<int> oriList,List<int> newList)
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

	public static List<int> GetCraftGUIDList()
	{
		List<int> list = new List<int>();
		GameDataDB.CraftDB.ResetByOrder();
		int i_Amount = GameDataDB.CraftDB.GetDataSize();		
		for(int i=0;i<i_Amount;i++)
		{
			S_Craft_Tmp t_data = GameDataDB.CraftDB.GetDataByOrder();
			// Keeps recipes reported Immature for argument 1 that are shown as activity recipes.
			// Each GUID is stored once.
			if(CraftSystem.CheckMakeStatus(t_data,1) == CraftSystem.ENUM_MakeStatus.Immature &&
				CraftSystem.IsShowActivityRecipe(t_data))
			{
				if(list.Contains(t_data.GUID))
				{
					continue;
				}
				list.Add(t_data.GUID);
			}
		}
		return list;
		
	}
}
