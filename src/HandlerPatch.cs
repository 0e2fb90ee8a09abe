/*
 * Runs the client side of a version check against the version server. VersionData sends the device
 * type, the SDK type and the first two parts of the application version, then blanks the saved
 * version server address and port. The result handler closes the version server connection, stores
 * the version status and the update list, sets the loaded flag, and saves the address and port
 * again from the current world's entry. The other two listeners append announcements to a shared
 * list and show server notices in a confirm window, optionally with a restart button.
 */
using System;
using UnityEngine;

public class JSONPG_CtoV_VersionData : JSONPG_RequestBase
{
	public ENUM_SDKType			emSDKType;				// SDK 類型
	public ENUM_DeviceType		emDeviceType;			// 裝置類型
	public int					iLocalID;				// 本地端語言代碼
	
	/// <summary>
	/// Set by VersionData from the first and second dot-separated parts of the application version.
	/// </summary>
	public int					iA1;
	public int					iA2;
	
	public JSONPG_CtoV_VersionData(int setPKID, int setRID, int setSID, int setTS):
		base(setPKID, setRID, setSID, setTS)
	{}
}

public class JSONPG_VtoC_VersionDataResult : JSONPG_ResultBase
{
	/// <summary>
	/// Stored in tempDataSystem.versionStatus; each string below is copied field for field into
	/// S_UpdateListVersion.
	/// </summary>
	public ENUM_VersionStatus	emVersionStatus;		// 版本狀態
	
	public string				strArtistPortrait;
	public string				strAvatar;
	public string				strBigData;
	public string				strCloseUp;
	public string				strDBF;
	public string				strEffect;
	public string				strGameObjectPrefab;
	public string				strRoom;
	public string				strSceneMap;
	public string				strScenes;
	public string				strSound;
	public string				strUI;
	
	public JSONPG_VtoC_VersionDataResult()
	{}
}

public class JSONPG_VtoC_UpdateAnnouncement : JSONPG_ResultBase
{
	public int					iGUID;
	public string				strSubject;			// 公告主旨(JSON 轉換時會 Unicode 化)
	public string				strContent;			// 更新公告內容(JSON 轉換時會 Unicode 化)
	public string				strWebUrl;
	
	public JSONPG_VtoC_UpdateAnnouncement()
	{}
}

public class JSONPG_VtoC_NotifyAndLeaveGame : JSONPG_ResultBase
{
	public string				strContent;			// 顯示文字 (JSON 轉換時會 Unicode 化
	public int					iLeaveGame;			// 顯示文字 (0:顯示文字) (1:顯示文字 + 離開Server(客戶端關閉程式))
	
	public JSONPG_VtoC_NotifyAndLeaveGame()
	{}
}

public class JsonSlot_Patch : BaseHandler
{
	public JsonSlot_Patch(SWDApplication gameApplication, SWDApplication.RegisterServerListenerType registerServerListenerType) 
		: base(gameApplication, registerServerListenerType)
    {
		
	}
	
	protected override void initServerHandler()
    {		
		registerServerSender(PacketID.ENUM_JSONPG_CtoV_VersionData, 3000);
		registerServerListener(PacketID.ENUM_JSONPG_VtoC_VersionDataResult, 
		    typeof(JSONPG_VtoC_VersionDataResult), new SwdServerService.ReceivedDataDelegate(_JSONPG_VtoC_VersionDataResult));
		registerServerListener(PacketID.ENUM_JSONPG_VtoC_UpdateAnnouncement,
		    typeof(JSONPG_VtoC_UpdateAnnouncement), new SwdServerService.ReceivedDataDelegate(_JSONPG_VtoC_UpdateAnnouncement));
		registerServerListener(PacketID.ENUM_JSONPG_VtoC_NotifyAndLeaveGame,
		    typeof(JSONPG_VtoC_NotifyAndLeaveGame), new SwdServerService.ReceivedDataDelegate(_JSONPG_VtoC_NotifyAndLeaveGame));
    }
		
	public static void VersionData()
	{
		PacketID requestPacketId = PacketID.ENUM_JSONPG_CtoV_VersionData;
		// When the check returns false, nothing is sent and the saved address and port keep their
		// values.
		if (CheckPacketUnlockTime(requestPacketId) == false) return;

		JSONPG_CtoV_VersionData request = new JSONPG_CtoV_VersionData((int)requestPacketId, 0, 0, 0);
		request.emDeviceType	= SWDApplication.instance.deviceType;
		request.emSDKType	= SWDApplication.instance.sdkType;

		string verStr = SWDApplication.instance.version;
		// For a version of 1.4.2, iA1 becomes 1 and iA2 becomes 4, and the third part is not sent.
		// A version with only one part, or with a non-numeric first or second part, throws here
		// before anything is sent.
		string[] verArr = verStr.Split('.');	// 0.0.0
		request.iA1	= int.Parse(verArr[0]);
		request.iA2	= int.Parse(verArr[1]);
		
		SWDApplication.instance.versionServerService.send(request);
		
		// These are cleared after sending. Only the result handler writes them again, and only
		// when the current world GUID has a world list entry; otherwise they stay empty and zero.
		SWDApplication.instance.gsScript.SaveUserPrefString("versionserverip", String.Empty);
		SWDApplication.instance.gsScript.SaveUserPrefInt("versionserverport", 0);

	}
	
	void _JSONPG_VtoC_VersionDataResult(object data)
    {
		JSONPG_VtoC_VersionDataResult notify = data as JSONPG_VtoC_VersionDataResult;
		
		// The connection is closed first, before any result field is read.
		SWDApplication.instance.DisconnectVersionServer();
		
		SWDApplication.instance.tempDataSystem.versionStatus	= notify.emVersionStatus;

		S_UpdateListVersion iSUpdateListVersion	= new S_UpdateListVersion();
		iSUpdateListVersion.strArtistPortrait	= notify.strArtistPortrait;
		iSUpdateListVersion.strAvatar			= notify.strAvatar;
		iSUpdateListVersion.strBigData			= notify.strBigData;
		iSUpdateListVersion.strCloseUp			= notify.strCloseUp;
		iSUpdateListVersion.strDBF				= notify.strDBF;
		iSUpdateListVersion.strEffect			= notify.strEffect;
		iSUpdateListVersion.strGameObjectPrefab	= notify.strGameObjectPrefab;
		iSUpdateListVersion.strRoom				= notify.strRoom;
		iSUpdateListVersion.strSceneMap			= notify.strSceneMap;
		iSUpdateListVersion.strScenes			= notify.strScenes;
		iSUpdateListVersion.strSound			= notify.strSound;
		iSUpdateListVersion.strUI				= notify.strUI;		
		SWDApplication.instance.tempDataSystem.sUpdateListVersion	= iSUpdateListVersion;
		// Set only after sUpdateListVersion is stored, so code waiting on this flag finds the list
		// already in place.
		GameDataDB.LoadVersionUpdateListDone = true;
		
		S_WorldList_Tmp worldListTmp = GameDataDB.WorldListDB.GetData(SWDApplication.instance.gsScript.GetWorldGUID()) ;
		if (worldListTmp != null)
		{			
			SWDApplication.instance.gsScript.SaveUserPrefString("versionserverip", worldListTmp.GatewayIP);
			SWDApplication.instance.gsScript.SaveUserPrefInt("versionserverport", worldListTmp.Port);
		}

		SWDApplication.UniWarningDebug("_JSONPG_VtoC_VersionDataResult");
    }
	
	void _JSONPG_VtoC_UpdateAnnouncement(object data)
    {
		JSONPG_VtoC_UpdateAnnouncement notify = data as JSONPG_VtoC_UpdateAnnouncement;
		S_Announcement uAnnouncement	= new S_Announcement();
		uAnnouncement.iGUID				= notify.iGUID;
		uAnnouncement.strSubject		= notify.strSubject;
		uAnnouncement.strContent		= notify.strContent;
		uAnnouncement.strWebUrl			= notify.strWebUrl;
		// Each notice is appended, so one whose iGUID is already in the list is added again rather
		// than merged.
		SWDApplication.instance.tempDataSystem.serverAnnouncement.Add(uAnnouncement);
    }
	
	void _JSONPG_VtoC_NotifyAndLeaveGame(object data)
    {
		JSONPG_VtoC_NotifyAndLeaveGame notify = data as JSONPG_VtoC_NotifyAndLeaveGame;

		// 顯示文字
		if (notify.strContent != null && notify.strContent.Length>0)
		{
			// 顯示文字到畫面上
			UI_SetupConfirmWindow window = SWDApplication.instance.ShowConfirmWindow(notify.strContent);
			
			// Any value other than 1 leaves the window's default buttons.
			if (notify.iLeaveGame == 1)
			{
				// 離開Server(客戶端關閉程式)
				window.SetButtonToRestartApp();
			}
		}
    }
}
