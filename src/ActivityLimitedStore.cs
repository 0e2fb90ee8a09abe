/*
 * Presents the shopping mall's limited store as an activity: the template comes from the store
 * GUID that the mall reports, the bulletin art comes from an ActBulletin row, and entering opens
 * the store UI. It has no scene of its own, and callbacks run immediately.
 */
using UnityEngine;
using System.Collections.Generic;

public class ActivityLimitedStore : ActivityBase
{
	
	public static ActivityLimitedStore instance
	{
		get;
		private set;
	}

	public int m_GUID = 0;	

	public ActivityLimitedStore():base()
	{
		activityType = ENUM_ActivityType.ENUM_ActivityType_16;	
	}
	
	public override void CreateActivityScene()
	{
		return;
	}

	/// <summary>
	/// Yields at most one template, the one for the mall's current store GUID.
	/// </summary>
	protected override List<I_BaseDBF> FindTmp()
	{
		List<I_BaseDBF> templist = new List<I_BaseDBF>();

		int guid = SWDApplication.instance.shoppingMallSystem.GetLimitedStoreGUID();
		S_LimtedStore_Tmp tmp = GameDataDB.LimtedStoreDB.GetData(guid);

		if(tmp != null)
		{
			templist.Add(tmp);
		}

		return templist;
	}	

	/// <summary>
	/// There is nothing to fetch, so the callback runs at once.
	/// </summary>
	public override void PostGetInformation(int GUID, Callback iCallback)
	{

		if(iCallback != null)
		{
			iCallback();
		}
	}	

	public override List<ActivityAnno> GetAnnoData()
	{
		List<S_LimtedStore_Tmp> listTmp = FindActivityTmp<S_LimtedStore_Tmp>();

		int cnt = GameDataDB.ActBulletinDB.GetDataSize();
		GameDataDB.ActBulletinDB.ResetByOrder();
		S_ActBulletin_Tmp sTemp = null;
		
		// Scans every bulletin row; when several rows have type 16, the last one wins.
		for(int k = 0; k < cnt; k++)
		{
			S_ActBulletin_Tmp tmp = GameDataDB.ActBulletinDB.GetDataByOrder();
			if(tmp == null)
			{
				continue;	
			}
			if(tmp.ActBulletin_Type == 16)
			{
				sTemp = tmp;
			}
		}				

		if(listTmp == null || sTemp == null)
		{
			return null;
		}			
		
		// Only the first template is used, with an empty note and zero dates.
		if(listTmp.Count == 0)
		{
			return null;
		}
		
		List<ActivityAnno> ret = new List<ActivityAnno>();

		ActivityAnno tmp1 = new ActivityAnno();

		tmp1.activityType = ENUM_ActivityType.ENUM_ActivityType_16;
		tmp1.guid = listTmp[0].GUID;
		tmp1.uiAt = ResourceManager.Instance.GetUI(sTemp.ActBulletin_Atlas);
		tmp1.sprName = sTemp.ActBulletin_Pic;
		tmp1.note = string.Empty;
		tmp1.beginData = 0;
		tmp1.endData = 0;
		ret.Add(tmp1);		
		
		return ret;
	}

	public override void IsOpenNotify(int[] parameters)
	{

	}

	public override void OnGetInformation(int[] iParameters)
	{
		return;
	}

	public override void BeforeOpenUI(int iGUID)
	{
		SWDApplication.instance.shoppingMallSystem.OpenLimitedStoreUI();
	}

	public override bool IsActivityOpen(int iGUID)
	{		
		//確定功能開啟才開啟推薦道具
		if(GameDataDB.GetFunctionSwitchValue(ENUM_FunctionSwitchType.ENUM_FunctionSwitchType_37) == 0 || SWDApplication.instance.shoppingMallSystem.GetLimitedStoreGUID() == 0)
		{
			return false;
		}
		
		return true;
	}

	public override void RoomBtnEntrance(int iGUID, Callback iCallback)
	{
		// Unlike the grow activity, the callback runs right after the store opens instead of being
		// stored.
		SWDApplication.instance.shoppingMallSystem.OpenLimitedStoreUI();
		if(iCallback != null)
		{
		   iCallback();
		}
	}
}
