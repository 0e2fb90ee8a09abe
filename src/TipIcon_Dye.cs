/*
 * Reports a dye tip only when the dye function switch value is nonzero, role event flag 618 is
 * set, and the current maker or house ID list holds an ID missing from its saved list. The two Get
 * methods build the current lists by scanning their tables. The two Check methods compare a saved
 * list against a current one.
 */
using UnityEngine;
using System.Collections.Generic;

public class TipIcon_Dye : ITipIcon {
	
	public override bool IsTip()
	{
		if(GameDataDB.GetFunctionSwitchValue(ENUM_FunctionSwitchType.ENUM_FunctionSwitchType_54) == 0)
		{
			return false;
		}
		if(!SWDApplication.instance.roleSystem.GetRole_EventFlag(618))
		{
			return false;
		}

		GUIDListData dataMake = new GUIDListData();
		GUIDListData dataHouse = new GUIDListData();
		dataMake.GetData(ENUM_RolePrefsString.DyeMakeList);
		dataHouse.GetData(ENUM_RolePrefsString.DyeHouseList);
		// Both saved lists are loaded, and created when absent, before either comparison; the
		// house comparison is skipped when the maker comparison already returns true.
		return CheckNewDyeMake(dataMake.GUIDs,GetMakeGUIDList())||CheckNewDyeHouse(dataHouse.GUIDs,GetHouseGUIDList());
	}

	public static bool CheckNewDyeMake(List<int> oriList,List<int> newList)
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
	/// Same rule as CheckNewDyeMake: any ID of newList absent from oriList gives true, and a null
	/// list on either side gives false.
	/// </summary>
	public static bool CheckNewDyeHouse(List<int> oriList,List<int> newList)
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
	public static List<int> GetMakeGUIDList()
	{
		List<int> list = new List<int>();
		GameDataDB.DyeMakerDB.ResetByOrder();
		int i_Amount = GameDataDB.DyeMakerDB.GetDataSize();		
		for(int i=0;i<i_Amount;i++)
		{
			S_DyeMaker_Tmp t_data = GameDataDB.DyeMakerDB.GetDataByOrder();
			// Keeps makers reported Shortage for argument 1 that are shown as activity recipes, without
			// duplicates.
			if(DyeSystem.CheckDyeMakerStatus(t_data,1) == DyeSystem.ENUM_MakeStatus.Shortage &&
			   DyeSystem.IsShowDyeMakerActivityRecipe(t_data))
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
	/// <summary>
	/// Keeps house entries reported Shortage for argument 1 that are shown as activity recipes,
	/// each GUID once.
	/// </summary>
	public static List<int> GetHouseGUIDList()
	{

		List<int> list = new List<int>();
		GameDataDB.DyeHouseDB.ResetByOrder();
		int i_Amount = GameDataDB.DyeHouseDB.GetDataSize();		
		for(int i=0;i<i_Amount;i++)
		{
			S_DyeHouse_Tmp t_data = GameDataDB.DyeHouseDB.GetDataByOrder();
			if(DyeSystem.CheckDyeHouseStatus(t_data,1) == DyeSystem.ENUM_MakeStatus.Shortage &&
			   DyeSystem.IsShowDyeHouseActivityRecipe(t_data))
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
