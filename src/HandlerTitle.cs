/*
 * Sends title unlock or switch requests to the main server and applies the reply. ChangeTitle
 * stamps the request with the role's RID, SID and timestamp. On a zero Result, the handler copies
 * the returned savvy titles into the role's base data. It then either plays the got-title effect
 * now or flags it on the role system for later, depending on titleSystem.immediateEffect, and
 * finally rechecks quest completion.
 */
using UnityEngine;

public class JSONPG_CtoM_ChangeTitle : JSONPG_RequestBase
{
	public int						iTitle;						// 稱號 ID
	public ENUM_SavvyType			emSavvyType;				// 見識稱號類型		
	public int						iTitleLevel;				// 見識稱號等級
	public int						iChaangeTitle;				// 0:解鎖稱號 1:切換稱號
	
	public JSONPG_CtoM_ChangeTitle(int setPKID, int setRID, int setSID, int setTS):
		base(setPKID, setRID, setSID, setTS)
	{}
}

public class JSONPG_MtoC_ChangeTitleResult : JSONPG_ResultBase
{
	// Request
	public int						iTitle;						// 稱號 ID	
	public int[]					sSavvyTitle;				// 見識稱號
	
	public JSONPG_MtoC_ChangeTitleResult()
	{}
}

public class JsonSlot_Title : BaseHandler
{
	public JsonSlot_Title(SWDApplication gameApplication, SWDApplication.RegisterServerListenerType registerServerListenerType) 
		: base(gameApplication, registerServerListenerType)
    {}
	
	protected override void initServerHandler()
    {
		registerServerSender(PacketID.ENUM_JSONPG_CtoM_ChangeTitle, 0);
		registerServerListener(PacketID.ENUM_JSONPG_MtoC_ChangeTitleResult, typeof(JSONPG_MtoC_ChangeTitleResult), new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_ChangeTitleResult));		
    }
	
	public static void ChangeTitle(int title, ENUM_SavvyType emSavvyType, int iTitleLevel, bool bChaangeTitle)
	{
			PacketID requestPacketId = PacketID.ENUM_JSONPG_CtoM_ChangeTitle;
			// Returns without sending when the check fails.
			if (CheckPacketUnlockTime(requestPacketId) == false) return;
		
			JSONPG_CtoM_ChangeTitle request = new JSONPG_CtoM_ChangeTitle((int)requestPacketId, SWDApplication.instance.gsScript.GetRID()
				, SWDApplication.instance.gsScript.GetSID(), SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp());
			request.iTitle = title;	
			request.emSavvyType	= emSavvyType;	
			request.iTitleLevel	= iTitleLevel;	
			request.iChaangeTitle	= bChaangeTitle == true ? 1 : 0;	
			SWDApplication.instance.mainServerService.send(request);
	}
	
	void _JSONPG_MtoC_ChangeTitleResult(object data)
    {
		JSONPG_MtoC_ChangeTitleResult notify = data as JSONPG_MtoC_ChangeTitleResult;
		notify.SetBase(true, 0);
		
		// Any nonzero Result leaves role data unchanged and plays no effect.
		if(notify.Result == 0) 
		{
			if(notify.sSavvyTitle != null)
			{
				// Copies index by index up to the shorter array. Five returned entries into a
				// local array of three fill indices 0 to 2 and drop the rest, while two returned
				// entries leave index 2 as it was.
				for(int i = 0; i < notify.sSavvyTitle.Length; ++i)
				{
					if (i >= SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iSavvyTitle.Length)
						break;
					
					SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iSavvyTitle[i]	= notify.sSavvyTitle[i];
				}
			}

			if (SWDApplication.instance.titleSystem.immediateEffect)
			{
				GotTitleEffectManager.Play(notify.iTitle);
			}
			else
			{
				SWDApplication.instance.roleSystem.SetIsShowGotTitleEffect(true, notify.iTitle);
			}

			// Runs on every successful result, after the savvy titles are updated.
			SWDApplication.instance.questSystem.CheckAccomplish();
		}
    }			
}
