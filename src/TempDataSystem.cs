/*
 * Keeps the client's per-session state (login endpoints and tokens, role-creation values, pending
 * selections, platform payment tokens) and bridges the game to the native Android activity for
 * platform SDK login, logout, role reporting, payment, sharing and exit. Most bridge methods fetch
 * the current activity from UnityPlayer, switch on SWDApplication.instance.sdkType and call a Java
 * method by name, usually with the arguments packed into one comma-separated string. Login is a
 * two-step exchange: callFBLogin stores the callback objects and starts the native login, and
 * SDKLoginSuccess later toggles those objects and records isSdkLogin. Clear resets the session
 * state and runs from the constructor. The static helpers at the end pick the socket address
 * family for a new TcpClient.
 */
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class TempDataSystem
{

	public bool CanUseGMTool = false;  

	public bool serverInitSuccess = false;

	//登入狀態
	public ENUM_LoginState loginState = ENUM_LoginState.ENUM_LoginState_Init;

	//登入相關參數
	public string strMainIP = string.Empty;			//主伺服器IP
	public int iMainPort = 0;						//主伺服器Port
	public string strChatIP = string.Empty;			//聊天室伺服器IP
	public int iChatPort = 0;						//聊天室伺服器Port
	public string strGuid = string.Empty;			//用戶端GUID、未來使用SDK帳號
	public string strToken = string.Empty;			//驗證碼
	/// <summary>
	/// iTime and strSign are not reset by Clear, so they keep their values after a session reset
	/// until something overwrites them.
	/// </summary>
	public int iTime = 0;							//登入時間
	public string strSign;							//登入封包驗證碼
	public bool isSdkLogin = false;					//检查是否进行过SDK登录
	/// <summary>
	/// Starts and resets to -1 rather than 0, so a server ID of 0 stays distinguishable from no
	/// server chosen.
	/// </summary>
	public int iMainServerID = -1;					//進入的主伺服器ID

	//角色ID
	public int iRoleID = 0;							//角色ID
	public int iRolePassword = 0;					//角色密碼

	//角色創建
	public string createRole_Name = string.Empty;
	/// <summary>
	/// The constructor calls Clear, which assigns these same defaults again, so the values in Clear
	/// are the ones that take effect; keep both copies in step when changing one.
	/// </summary>
	public int createRole_BirthdayM = 1;
	public int createRole_BirthdayD = 1;
	public int createRole_HairType = 100;
	public int createRole_EyeType = 1000;
	public int createRole_LipType = 2000;
	public int createRole_BlushType = 3000;
	public int createRole_HeadType = 23000;
	public int createRole_HairColor = 1;

	public int selectedWorkGUID = 0;

	public int selectedNoticeGUID = 0;

	//selected the company for mission to go
	public int selectedCompany = 0;
	public int refreshNoticeListCostDiamond = 0;
	public int goodsStoreRefreshCostDiamond = 0;

	public ENUM_SystemType currentSystemRequest = ENUM_SystemType.ENUM_SystemType_None;

	/// <summary>
	/// Indexed by ENUM_WearPosition cast to int; its length of 20 is the bound hard-coded in
	/// SetBuyClothesGUID and GetBuyClothesGUID, so resizing it means changing those checks as well.
	/// </summary>
	public int[] buyClothesGUID = new int[ 20 ];
	public int iMessageBoardPassword = 0;
	
	public int questIDTmp = 0;
	
	/// <summary>
	/// fixLabels and RoomDesignData are not touched by Clear and survive a session reset.
	/// </summary>
	public FixUILabelTool fixLabels;

	/// <summary>
	/// Callback objects stored by callFBLogin or SDKLoginSuccess(GameObject[]); SDKLoginSuccess
	/// deactivates index 0 and activates index 1, so this must hold at least two objects before a
	/// login result is applied.
	/// </summary>
	private GameObject[] sdkTempGameobject;
	/// <summary>
	/// Set by callShareCloseUpPhoto and read by ShareCloseUpPhotoCallback; it keeps the last object
	/// passed and is never cleared in this class.
	/// </summary>
	private GameObject sdkTmpeEventObject;

	public Texture RoomDesignData;

	/// <summary>
	/// Clear sets this to the current server time from S_Tools rather than a default DateTime.
	/// </summary>
	public DateTime banChatTime;

	/// <summary>
	/// Chooses which of two native login methods callFBLogin calls for one SDK type; while it is
	/// None that branch makes no call. The three token strings below it are not reset by Clear.
	/// </summary>
	public ENUM_YSDKLoginType ysdkLoginType = ENUM_YSDKLoginType.ENUM_YSDKLoginType_None;
	public string ysdkPayToken;
	public string ysdkPF;
	public string ysdkPFKey;

	public string iosIDFA = string.Empty;
	public string androidMacAddr = string.Empty;
	public string androidIMEI = string.Empty;

	public string PPSVipType = "0";
	public string PPSVipLevel = "0";

	public ENUM_VersionStatus versionStatus = ENUM_VersionStatus.ENUM_VersionStatus_Same;

	/// <summary>
	/// Clear replaces this and serverAnnouncement with new instances instead of emptying them, so
	/// any other holder of the old references keeps the old contents.
	/// </summary>
	public S_UpdateListVersion sUpdateListVersion = new S_UpdateListVersion();

	public List<S_Announcement> serverAnnouncement = new List<S_Announcement>();

	/// <summary>
	/// Read only by the Pay branch that builds a nine-field message, where they fill the first,
	/// second, fourth and fifth fields; they are empty after Clear until set elsewhere.
	/// </summary>
	public string coolpadAccessToken = string.Empty;
	public string coolpadExpiresIn = string.Empty;
	public string coolpadRefrestoken = string.Empty;
	public string coolpadPayKey = string.Empty;

	public string GPChannel = string.Empty;

	/// <summary>
	/// Raised by one Pay branch just before its native pay call; within this class only Clear
	/// lowers it again.
	/// </summary>
	public bool isPaying = false;

	public bool closeAnnounce = false;

	public UI_StageSetting currentStageStting = null;

	/// <summary>
	/// Field values come from Clear rather than the initializers; because Clear calls
	/// S_Tools.GetServerDateTime, that helper must be usable whenever this object is constructed.
	/// </summary>
	public TempDataSystem()
	{
		Clear();
	}

	/// <summary>
	/// Resets the session for a new login. buyClothesGUID is zeroed in place so its array reference
	/// stays valid, while the announcement list and the update-version object are replaced. iTime,
	/// strSign, the three ysdk pay strings, fixLabels, RoomDesignData and the two stored SDK
	/// callback fields keep their current values.
	/// </summary>
	public void Clear()
	{
		CanUseGMTool = false;

		serverInitSuccess = false;

		loginState = ENUM_LoginState.ENUM_LoginState_Init;
		strMainIP = string.Empty;
		iMainPort = 0;
		strChatIP = string.Empty;
		iChatPort = 0;
		strGuid = string.Empty;
		strToken = string.Empty;
		isSdkLogin = false;
		iMainServerID = -1;

		iRoleID = 0;			
		iRolePassword = 0;		

		createRole_Name = string.Empty;
		createRole_BirthdayM = 1;
		createRole_BirthdayD = 1;
		createRole_HairType = 100;
		createRole_EyeType = 1000;
		createRole_LipType = 2000;
		createRole_BlushType = 3000;
		createRole_HeadType = 23000;
		createRole_HairColor = 1;

		selectedWorkGUID = 0;

		selectedNoticeGUID = 0;

		selectedCompany = 0;
		refreshNoticeListCostDiamond = 0;

		for ( int i = 0; i < buyClothesGUID.Length; i++ )
			buyClothesGUID[i] = 0;

		goodsStoreRefreshCostDiamond = 0;
		currentSystemRequest = ENUM_SystemType.ENUM_SystemType_None;
		iMessageBoardPassword = 0;
		
		questIDTmp = 0;

		banChatTime = S_Tools.GetServerDateTime();

		ysdkLoginType = ENUM_YSDKLoginType.ENUM_YSDKLoginType_None;
		iosIDFA = string.Empty;
		androidMacAddr = string.Empty;
		androidIMEI = string.Empty;

		PPSVipType = "0";
		PPSVipLevel = "0";

		versionStatus = ENUM_VersionStatus.ENUM_VersionStatus_Same;

		sUpdateListVersion = new S_UpdateListVersion();

		serverAnnouncement = new List<S_Announcement>();

		coolpadAccessToken = string.Empty;
		coolpadExpiresIn = string.Empty;
		coolpadRefrestoken = string.Empty;
		coolpadPayKey = string.Empty;

		GPChannel = string.Empty;

		isPaying = false;

		closeAnnounce = false;

		currentStageStting = null;
	}

	/// <summary>
	/// Returns false and stores nothing when the position casts outside 0..19; for example a
	/// position value of 20 returns false, while 5 writes value into slot 5 and returns true.
	/// </summary>
	public bool SetBuyClothesGUID( ENUM_WearPosition wearPosition, int value )
	{
		if ( (int)wearPosition < 0 || (int)wearPosition >= 20 )
			return false;
		else
			buyClothesGUID[(int)wearPosition] = value;

		return true;
	}

	/// <summary>
	/// Out-of-range positions return 0, which is also the value Clear writes, so a result of 0
	/// cannot tell an unset slot from an invalid position.
	/// </summary>
	public int GetBuyClothesGUID( ENUM_WearPosition wearPosition )
	{
		if ( (int)wearPosition < 0 || (int)wearPosition >= 20 )
			return 0;
		
		return buyClothesGUID[(int)wearPosition];
	}

	public int GetMessageBoardPassword()
	{
		return iMessageBoardPassword;
	}

	/// <summary>
	/// Only one SDK type receives an init call; for every other type the activity is fetched and
	/// nothing is called, but the log line still runs. Unlike most bridge methods there is no
	/// SDKLogin check.
	/// </summary>
	public void initialSDK()
	{
		// The bridge methods repeat this lookup of the Unity activity object; in most of them the
		// null check skips the native call but not the trailing log line.
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		if (jo != null)
		{
			switch (SWDApplication.instance.sdkType)
			{
			case ENUM_SDKType.ENUM_SDKType_guopan:
				jo.Call ("GPInit");
				break;
			}
		}
		SWDApplication.UniWarningDebug("++++++++++++++SDK接口++++++++++++++++");
	}
	
	/// <summary>
	/// Stores callbackObjs first so SDKLoginSuccess can toggle them: when SDKLogin is off no native
	/// login starts and SDKLoginSuccess(false) shows the second object at once. Otherwise the
	/// result is not returned here; the native call only starts the login.
	/// </summary>
	public void callFBLogin(GameObject[] callbackObjs)
	{
		sdkTempGameobject = callbackObjs;
		if (!SWDApplication.instance.SDKLogin)
		{
			SDKLoginSuccess(false);
			return;
		}
		
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		if (jo != null)
		{
			switch (SWDApplication.instance.sdkType)
			{
			case ENUM_SDKType.ENUM_SDKType_ZALRANEX:
				jo.Call("SDKLogin");
				break;
			case ENUM_SDKType.ENUM_SDKType_iqiyi:
				jo.Call("PPSLogin");
				break;
			case ENUM_SDKType.ENUM_SDKType_quicksdk:
				quicksdk.QuickSDK.getInstance().login();
				break;
			case ENUM_SDKType.ENUM_SDKType_360:
				jo.Call ("SDKLogin");
				break;
			case ENUM_SDKType.ENUM_SDKType_oppo:
				jo.Call ("OppoSDKLogin");
				break;
			case ENUM_SDKType.ENUM_SDKType_uc:
				jo.Call ("ucSdkLogin");
				break;
			case ENUM_SDKType.ENUM_SDKType_vivo:
				jo.Call ("vivoSdkLogin");
				break;
			// With ysdkLoginType still None, neither login call is made and this branch does
			// nothing.
			case ENUM_SDKType.ENUM_SDKType_ysdk:
				if ( ysdkLoginType == ENUM_YSDKLoginType.ENUM_YSDKLoginType_QQ )
					jo.Call ("YSDKQQLogin");
				else if ( ysdkLoginType == ENUM_YSDKLoginType.ENUM_YSDKLoginType_WX )
					jo.Call ("YSDKWXLogin");
				break;
			case ENUM_SDKType.ENUM_SDKType_mi:
				jo.Call ("MiSDKLogin");
				break;
			case ENUM_SDKType.ENUM_SDKType_huawei:
				jo.Call ("HuaweiSDKLogin");
				break;
			case ENUM_SDKType.ENUM_SDKType_baidu:
				// This branch calls login with no arguments, while the parameterless overload
				// below passes the activity to the same method name.
				jo.Call ("login");
				break;
			case ENUM_SDKType.ENUM_SDKType_gionee:
				// Some branches pass the activity object itself as an argument and others pass
				// none; AndroidJavaObject.Call matches the Java method by its signature, so these
				// argument lists must match the native methods.
				jo.Call ("GioneeSDKLogin", jo);
				break;
			case ENUM_SDKType.ENUM_SDKType_lenovo:
				jo.Call ("LenovoSDKLogin");
				break;
			case ENUM_SDKType.ENUM_SDKType_coolpad:
				jo.Call ("CoolpadSDKLogin", jo);
				break;
			case ENUM_SDKType.ENUM_SDKType_meizu:
				jo.Call ("MeizuSDKLogin", jo);
				break;
			case ENUM_SDKType.ENUM_SDKType_zq:
				jo.Call ("Login");
				break;
			case ENUM_SDKType.ENUM_SDKType_guopan:
				jo.Call ("GPLogin");
				break;
			}
		}
		// Both log calls run whether or not a native call was made, including when the activity
		// was null.
		UnityEngine.Debug.Log("++++++++++++++SDK callFBLogin I ++++++++++++++++");
		SWDApplication.UniWarningDebug("++++++++++++++SDK callFBLogin++++++++++++++++");
	}

	/// <summary>
	/// Same dispatch as the overload above, but sdkTempGameobject is left as it is, so when
	/// SDKLogin is off SDKLoginSuccess(false) toggles whatever callback objects an earlier call
	/// stored.
	/// </summary>
	public void callFBLogin()
	{
		if (!SWDApplication.instance.SDKLogin)
		{
			SDKLoginSuccess(false);
			return;
		}
		
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		if (jo != null)
		{
			switch (SWDApplication.instance.sdkType)
			{
			case ENUM_SDKType.ENUM_SDKType_ZALRANEX:
				jo.Call("SDKLogin");
				break;
			case ENUM_SDKType.ENUM_SDKType_iqiyi:
				jo.Call("PPSLogin");
				break;
			case ENUM_SDKType.ENUM_SDKType_quicksdk:
				quicksdk.QuickSDK.getInstance().login();
				break;
			case ENUM_SDKType.ENUM_SDKType_360:
				jo.Call ("SDKLogin");
				break;
			case ENUM_SDKType.ENUM_SDKType_oppo:
				jo.Call ("OppoSDKLogin");
				break;
			case ENUM_SDKType.ENUM_SDKType_uc:
				jo.Call ("ucSdkLogin");
				break;
			case ENUM_SDKType.ENUM_SDKType_vivo:
				jo.Call ("vivoSdkLogin");
				break;
			case ENUM_SDKType.ENUM_SDKType_ysdk:
				if ( ysdkLoginType == ENUM_YSDKLoginType.ENUM_YSDKLoginType_QQ )
					jo.Call ("YSDKQQLogin");
				else if ( ysdkLoginType == ENUM_YSDKLoginType.ENUM_YSDKLoginType_WX )
					jo.Call ("YSDKWXLogin");
				break;
			case ENUM_SDKType.ENUM_SDKType_mi:
				jo.Call ("MiSDKLogin");
				break;
			case ENUM_SDKType.ENUM_SDKType_huawei:
				jo.Call ("HuaweiSDKLogin");
				break;
			case ENUM_SDKType.ENUM_SDKType_baidu:
				jo.Call ("login", jo);
				break;
			case ENUM_SDKType.ENUM_SDKType_gionee:
				jo.Call ("GioneeSDKLogin", jo);
				break;
			case ENUM_SDKType.ENUM_SDKType_lenovo:
				jo.Call ("LenovoSDKLogin");
				break;
			case ENUM_SDKType.ENUM_SDKType_coolpad:
				jo.Call ("CoolpadSDKLogin", jo);
				break;
			case ENUM_SDKType.ENUM_SDKType_meizu:
				jo.Call ("MeizuSDKLogin", jo);
				break;
			case ENUM_SDKType.ENUM_SDKType_zq:
				jo.Call ("Login");
				break;
			case ENUM_SDKType.ENUM_SDKType_guopan:
				jo.Call ("GPLogin");
				break;
			}
		}
		UnityEngine.Debug.Log("++++++++++++++SDK callFBLogin II ++++++++++++++++");
		SWDApplication.UniWarningDebug("++++++++++++++SDK callFBLogin++++++++++++++++");
	}
	
	/// <summary>
	/// Returns without action when SDKLogin is off. Several SDK types have empty cases and make no
	/// native logout call, and one type writes a user preference through gsScript instead of
	/// calling the activity.
	/// </summary>
	public void callDoLogout()
	{
		if (!SWDApplication.instance.SDKLogin)
			return;
		
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		if (jo != null)
		{
			switch (SWDApplication.instance.sdkType)
			{
			case ENUM_SDKType.ENUM_SDKType_ZALRANEX:
				jo.Call("SDKLogout");
				break;
			case ENUM_SDKType.ENUM_SDKType_iqiyi:
				jo.Call("PPSLogout");
				break;
			case ENUM_SDKType.ENUM_SDKType_quicksdk:
				quicksdk.QuickSDK.getInstance().logout();
				break;
			case ENUM_SDKType.ENUM_SDKType_360:
				break;
			case ENUM_SDKType.ENUM_SDKType_oppo:
				break;
			case ENUM_SDKType.ENUM_SDKType_uc:
				jo.Call ("ucSdkLogout");
				break;
			case ENUM_SDKType.ENUM_SDKType_vivo:
				break;
			case ENUM_SDKType.ENUM_SDKType_ysdk:
				//确保用QQ或腾讯登录退出登录后又回到正常账户登录，中间可能经过游客登录
				SWDApplication.instance.gsScript.SaveUserPrefInt( "ysdk_login_type", 0 );
				break;
			case ENUM_SDKType.ENUM_SDKType_mi:
				break;
			case ENUM_SDKType.ENUM_SDKType_huawei:
				break;
			case ENUM_SDKType.ENUM_SDKType_baidu:
				break;
			case ENUM_SDKType.ENUM_SDKType_gionee:
				break;
			case ENUM_SDKType.ENUM_SDKType_lenovo:
				break;
			case ENUM_SDKType.ENUM_SDKType_coolpad:
				jo.Call ("CoolpadSDKLogout", jo);
				break;
			case ENUM_SDKType.ENUM_SDKType_meizu:
				jo.Call ("MeizuLogout");
				break;
			case ENUM_SDKType.ENUM_SDKType_guopan:
				jo.Call ("GPLogout");
				break;
			}
		}
		SWDApplication.UniWarningDebug("++++++++++++++SDK iosDoLogout++++++++++++++++");
	}

	/// <summary>
	/// Only one SDK type sends anything: it looks up the current world by gsScript's world GUID and
	/// passes that world's ServerID, and if the lookup returns null nothing is sent.
	/// </summary>
	public void callCreateRole()
	{
		if (!SWDApplication.instance.SDKLogin)
			return;
		
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		if (jo != null)
		{
			switch (SWDApplication.instance.sdkType)
			{
			case ENUM_SDKType.ENUM_SDKType_ZALRANEX:
				break;
			case ENUM_SDKType.ENUM_SDKType_iqiyi:
				S_WorldList_Tmp worldData = GameDataDB.WorldListDB.GetData(SWDApplication.instance.gsScript.GetWorldGUID());
				if ( worldData != null )
					jo.Call("PPSCreateRole", worldData.ServerID);
				break;
			case ENUM_SDKType.ENUM_SDKType_quicksdk:
				break;
			}
		}
		SWDApplication.UniWarningDebug("++++++++++++++SDK callCreateRole++++++++++++++++");
	}
	
	/// <summary>
	/// Forwards serverId unchanged to a single SDK type; every other type, and SDKLogin being off,
	/// sends nothing.
	/// </summary>
	public void callSDKDoLoginLog( string serverId )
	{
		if (!SWDApplication.instance.SDKLogin)
			return;
		
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		if (jo != null)
		{
			switch (SWDApplication.instance.sdkType)
			{
			case ENUM_SDKType.ENUM_SDKType_ZALRANEX:
				jo.Call("SDKDoLoginLog", serverId);
				break;
			case ENUM_SDKType.ENUM_SDKType_iqiyi:
				break;
			case ENUM_SDKType.ENUM_SDKType_quicksdk:
				break;
			}
		}
		SWDApplication.UniWarningDebug("++++++++++++++SDK callSDKDoLoginLog++++++++++++++++");
	}
	
	
	/// <summary>
	/// Two SDK types receive serverId, each through its own Java method name; the rest send
	/// nothing.
	/// </summary>
	public void callSetServerId( string serverId )
	{
		if (!SWDApplication.instance.SDKLogin)
			return;
		
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		if (jo != null)
		{
			switch (SWDApplication.instance.sdkType)
			{
			case ENUM_SDKType.ENUM_SDKType_ZALRANEX:
				jo.Call("SDKServerID", serverId);
				break;
			case ENUM_SDKType.ENUM_SDKType_iqiyi:
				jo.Call("PPSSaveServerID", serverId);
				break;
			case ENUM_SDKType.ENUM_SDKType_quicksdk:
				break;
			}
		}
		SWDApplication.UniWarningDebug("++++++++++++++SDK SetServerID++++++++++++++++");
	}
	
	/// <summary>
	/// Only one SDK type receives the role ID string; the other cases are empty.
	/// </summary>
	public void callSaveRoleId( string rid )
	{
		if (!SWDApplication.instance.SDKLogin)
			return;
		
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		if (jo != null)
		{
			switch (SWDApplication.instance.sdkType)
			{
			case ENUM_SDKType.ENUM_SDKType_ZALRANEX:
				break;
			case ENUM_SDKType.ENUM_SDKType_iqiyi:
				jo.Call("PPSSaveRoleID", rid);
				break;
			case ENUM_SDKType.ENUM_SDKType_quicksdk:
				break;
			}
		}
		SWDApplication.UniWarningDebug("++++++++++++++SDK SetRoleID++++++++++++++++");
	}
	
	/// <summary>
	/// Builds a role report from roleSystem and the current world record, with each SDK type using
	/// its own field order; missing world data leaves empty fields in place. qihooType is read only
	/// by the two branches that put it first in their string, so callers that omit it send an empty
	/// first field there.
	/// </summary>
	public void callSubmitRoleInfo( string qihooType = "" )
	{
		if (!SWDApplication.instance.SDKLogin)
			return;

		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		if (jo != null)
		{
			switch (SWDApplication.instance.sdkType)
			{
			case ENUM_SDKType.ENUM_SDKType_ZALRANEX:
				break;
			case ENUM_SDKType.ENUM_SDKType_iqiyi:
				break;
			case ENUM_SDKType.ENUM_SDKType_quicksdk:
				break;
			case ENUM_SDKType.ENUM_SDKType_uc:
				RoleSystem rs4 = SWDApplication.instance.roleSystem;
				string roleId4 = rs4.GetRoleID().ToString();
				string roleName4 = rs4.GetRoleName();
				string roleLevel4 = rs4.GetRole_Level().ToString();
				string zoneId4 = string.Empty;
				string zoneName4 = string.Empty;
				
				S_WorldList_Tmp world4 = GameDataDB.WorldListDB.GetData(SWDApplication.instance.gsScript.GetWorldGUID());
				if (world4 != null){
					zoneId4 = world4.ServerID.ToString();
					zoneName4 = world4.Name;
				}
				// Order is role ID, name, level, zone ID, zone name. With no world record, role 45
				// named R1 at level 10 gives "45,R1,10,,".
				string uctemp = roleId4 + "," + roleName4 + "," + roleLevel4 + "," + zoneId4 + "," + zoneName4;
				jo.Call("submit", uctemp);
				break;
			case ENUM_SDKType.ENUM_SDKType_vivo:
				RoleSystem rs5 = SWDApplication.instance.roleSystem;
				string roleId5 = rs5.GetRoleID().ToString();
				string roleLevel5 = rs5.GetRole_Level().ToString();
				string zoneId5 = string.Empty;
				string roleName5 = rs5.GetRoleName();
				string zoneName5 = string.Empty;
				
				S_WorldList_Tmp world5 = GameDataDB.WorldListDB.GetData(SWDApplication.instance.gsScript.GetWorldGUID());
				if (world5 != null){
					zoneId5 = world5.ServerID.ToString();
					zoneName5 = world5.Name;
				}
				// Same five values as the branch above but ordered ID, level, zone ID, name, zone
				// name; reordering changes what the receiver reads in each position.
				string vivotemp = roleId5 + "," + roleLevel5 + "," + zoneId5 + "," + roleName5 + "," + zoneName5;
				jo.Call("submit", vivotemp);
				break;
			case ENUM_SDKType.ENUM_SDKType_oppo:
				RoleSystem rs6 = SWDApplication.instance.roleSystem;
				string zoneId6 = string.Empty;
				string roleName6 = rs6.GetRoleName();
				string roleLevel6 = rs6.GetRole_Level().ToString();
				
				S_WorldList_Tmp world6 = GameDataDB.WorldListDB.GetData(SWDApplication.instance.gsScript.GetWorldGUID());
				if (world6 != null){
					zoneId6 = world6.ServerID.ToString();
				}
				// Three fields only, zone ID, name and level; the role ID is not sent.
				string oppoTemp = zoneId6 + "," + roleName6 + "," + roleLevel6;
				jo.Call ("sendRoleInfo", oppoTemp);
				break;
			case ENUM_SDKType.ENUM_SDKType_huawei:
				RoleSystem rs3 = SWDApplication.instance.roleSystem;
				string byLevel3 = rs3.GetRole_Level().ToString();
				string roleName3 = rs3.GetRoleName();
				string zoneId3 = string.Empty;
				
				S_WorldList_Tmp world3 = GameDataDB.WorldListDB.GetData(SWDApplication.instance.gsScript.GetWorldGUID());
				if (world3 != null){
					zoneId3 = world3.ServerID.ToString();
				}
				// Level comes first here, then name and zone ID.
				string huaweiTemp = byLevel3 +","+ roleName3 +","+ zoneId3;
				jo.Call("submit", huaweiTemp);
				break;
			case ENUM_SDKType.ENUM_SDKType_360:
				//送五大组信息
				string qihootype = qihooType;
				
				string zoneidStr36  = string.Empty;
				string zoneNameStr36 = string.Empty;
				S_WorldList_Tmp worldData2 = GameDataDB.WorldListDB.GetData(SWDApplication.instance.gsScript.GetWorldGUID());
				if (worldData2 != null){
					zoneidStr36  = worldData2.ServerID.ToString();
					zoneNameStr36 = worldData2.Name;
				}
				
				RoleSystem rs2 = SWDApplication.instance.roleSystem;
				string byRoleId7 = rs2.GetRoleID().ToString();
				string byRoleName7 = rs2.GetRoleName();
				string byLevel7 = rs2.GetRole_Level().ToString();
				string byBalance7 = rs2.GetVIPLevel().ToString();
				// Seven fields: qihootype, zone ID, zone name, role ID, name, level, and the VIP
				// level in the last slot, held in the variable byBalance7.
				string sStr0 = qihootype +","+ zoneidStr36 +","+ zoneNameStr36 +","+ byRoleId7 +","+ byRoleName7 +","+ byLevel7 +","+ byBalance7;
				jo.Call ("SubmitRoleInfo", sStr0);
				break;
			case ENUM_SDKType.ENUM_SDKType_guopan:
				S_WorldList_Tmp worldData = GameDataDB.WorldListDB.GetData(SWDApplication.instance.gsScript.GetWorldGUID());
				// If no world is found, the server id and name are sent empty but keep their places.
				string serverID = string.Empty;
				string serverName = string.Empty;
				if (worldData != null){
					serverID = worldData.ServerID;
					serverName = worldData.Name;
				}
				
				RoleSystem rs = SWDApplication.instance.roleSystem;
				
				string strChannel = qihooType;
				
				string strLevel = rs.GetRole_Level().ToString();
				string roleID = rs.GetRoleID().ToString();
				string roleName = rs.GetRoleName();
				string gem = rs.GetRole_Diamond().ToString();
				string viplevel = rs.GetVIPLevel().ToString();
				string buildingHonor = "--";
				
				// Nine fields: channel from qihooType, level, role ID, name, server ID, server
				// name, diamonds, VIP level, and the fixed "--" placeholder last.
				string sStr1 = strChannel + "," + strLevel + "," + roleID + "," + roleName + "," + serverID + "," + serverName
					+ "," + gem + "," + viplevel + "," + buildingHonor;
				
				Debug.Log("Guopan Roleinfo : " + sStr1);
				
				jo.Call ("GPSendInfo", sStr1);
				break;
			}
		}
		SWDApplication.UniWarningDebug("++++++++++++++SDK SetRoleID++++++++++++++++");
	}
	
	/// <summary>
	/// Opens the platform's service or user-center page for three SDK types; nothing happens for
	/// the others.
	/// </summary>
	public void callService()
	{
		if (!SWDApplication.instance.SDKLogin)
			return;
		
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		if (jo != null)
		{
			switch (SWDApplication.instance.sdkType)
			{
			case ENUM_SDKType.ENUM_SDKType_ZALRANEX:
				jo.Call("SDKService");
				break;
			case ENUM_SDKType.ENUM_SDKType_iqiyi:
				jo.Call("PPSUserCenter");
				break;
			case ENUM_SDKType.ENUM_SDKType_quicksdk:
				quicksdk.QuickSDK.getInstance().enterCustomerCenter();
				break;
			}
		}
		SWDApplication.UniWarningDebug("++++++++++++++SDK callService++++++++++++++++");
	}
	/// <summary>
	/// Runs without the SDKLogin check. The default branch sits inside the null check, so when no
	/// activity object is found not even the in-game purchase UI opens.
	/// </summary>
	public void callPayment()
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		if (jo != null)
		{
			switch (SWDApplication.instance.sdkType)
			{
			// None opens nothing and ZALRANEX uses its native payment page. Every other SDK type opens
			// the in-game purchase UI.
			case ENUM_SDKType.ENUM_SDKType_None:
				break;
			case ENUM_SDKType.ENUM_SDKType_ZALRANEX:
				jo.Call("SDKPayment");
				break;
			default:
				SWDApplication.instance.vipSystem.AddInAppPurchaseUI();
				break;
			}
		}
		SWDApplication.UniWarningDebug("++++++++++++++SDK callPayment++++++++++++++++");
	}
	/// <summary>
	/// Starts a purchase of product through the active SDK type. Most branches build an order tag
	/// of product GUID, world ServerID, role ID and account ID joined by underscores, e.g. 12, "3",
	/// 45 and "abc" give "12_3_45_abc", and pack it into a comma-separated message. A null product
	/// returns before anything else; otherwise StartPackageTimer runs after the switch whichever
	/// branch ran. cpOrderID and sign are forwarded in only some branches.
	/// </summary>
	public void Pay(S_PayListInGame_Tmp product, string cpOrderID = null, string sign = null)
	{
		if (product == null) return;

		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		if (jo != null)
		{
			switch (SWDApplication.instance.sdkType)
			{
			case ENUM_SDKType.ENUM_SDKType_ZALRANEX:
				{
					break;
				}
			case ENUM_SDKType.ENUM_SDKType_iqiyi://爱奇艺
				{
					S_WorldList_Tmp worldData = GameDataDB.WorldListDB.GetData(SWDApplication.instance.gsScript.GetWorldGUID());
					string cpMessage = product.GUID + "_" + worldData.ServerID.ToString() + "_" + SWDApplication.instance.roleSystem.GetRoleID().ToString() +  "_" + SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.strAccountID;
					// CostCash goes across as the raw string here, without scaling.
					jo.Call("PPSPaymentMoney", cpMessage, product.CostCash );
					break;
				}
			case ENUM_SDKType.ENUM_SDKType_quicksdk:
				{
					break;
				}
			case ENUM_SDKType.ENUM_SDKType_360:
				{
					// CostCash is parsed and scaled by 100 into the smallest currency unit: "6"
					// becomes 600 and "6.5" becomes 650. double.Parse uses the current culture and
					// throws FormatException on text it cannot read, which would leave Pay before
					// StartPackageTimer.
					double money =  double.Parse( product.CostCash  ) * 100.0;
					//发送充值信息到SDK
					string rechargeMsg = money.ToString(); //充值金额(单位:分)
					string goodsName = product.PurchaseName;
					string productId = product.ItemID;
					string platformSecretKey = string.Empty;
					// The PaymentCheck value of this SDK's binding-account record fills the fourth
					// field; if the record is missing, that field stays empty.
					S_BindingAccountType_Tmp data360 = GameDataDB.BindingAccountTypeDB.GetData( (int)ENUM_BindingAccountType.ENUM_BindingAccountType_360 );
					if( data360 != null )
					{
						platformSecretKey = data360.PaymentCheck;
					}
					string gameName = "明星志愿-星之守护";

					string roleName = SWDApplication.instance.roleSystem.GetRoleName();
					string roleId = SWDApplication.instance.roleSystem.GetRoleID().ToString();
					
					S_WorldList_Tmp worldData = GameDataDB.WorldListDB.GetData(SWDApplication.instance.gsScript.GetWorldGUID());		
					string cpMessage = product.GUID + "_" + worldData.ServerID.ToString() + "_" + SWDApplication.instance.roleSystem.GetRoleID().ToString() +  "_" + SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.strAccountID;
					string extraMessage = "None";
					string cp_signMessage = cpOrderID;
					
					// Ten fields in this order; cpOrderID from the caller goes last and, if null,
					// concatenates as an empty field.
					string sBuf =  rechargeMsg + "," + goodsName + "," + productId + "," + platformSecretKey + "," + gameName 
						+ "," + roleName + "," + roleId + "," + cpMessage + "," + extraMessage + "," + cp_signMessage;
					SWDApplication.UniDebug("CPMessage : " + rechargeMsg + "," + goodsName + "," + productId + "," + cpMessage);
					jo.Call("SDKPay", sBuf);
					
					break;
				}
			case ENUM_SDKType.ENUM_SDKType_oppo:
				{
					S_WorldList_Tmp worldData = GameDataDB.WorldListDB.GetData(SWDApplication.instance.gsScript.GetWorldGUID());
					string sg = product.GUID + "_" + worldData.ServerID.ToString() + "_" + SWDApplication.instance.roleSystem.GetRoleID().ToString() +  "_" + SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.strAccountID;
					
					double money =  double.Parse( product.CostCash  ) * 100.0;//传给SDK时使用的是分
					string sMoney = money.ToString();
					string goodsDetail = product.PurchaseNote;//获取商品描述
					string goodsName = product.PurchaseName;
					
					string packageId = string.Empty;
					// Reuses the variable name data360 but reads the binding-account record for
					// this branch's own SDK type.
					S_BindingAccountType_Tmp data360 = GameDataDB.BindingAccountTypeDB.GetData( (int)ENUM_BindingAccountType.ENUM_BindingAccountType_oppo );
					if( data360 != null )
					{
						packageId = data360.PaymentCheck;
					}
					
					// Five fields: order tag, price in the smallest unit, description, name, and
					// the package value from the binding-account record.
					string ooppoPay = sg + "," + sMoney + "," + goodsDetail + "," + goodsName + "," + packageId;
					
					SWDApplication.UniWarningDebug("cp_message : "+ooppoPay);
					jo.Call("OppoPay",ooppoPay);
					break;
				}
			case ENUM_SDKType.ENUM_SDKType_uc:
				{
					S_WorldList_Tmp worldData = GameDataDB.WorldListDB.GetData(SWDApplication.instance.gsScript.GetWorldGUID());
					string sg = product.GUID + "_" + worldData.ServerID.ToString() + "_" + SWDApplication.instance.roleSystem.GetRoleID().ToString() +  "_" + SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.strAccountID;
					string ucCPServerId = worldData.ServerID.ToString();//当前游戏服务器分组标识
					string ucRoleId = SWDApplication.instance.roleSystem.GetRoleID().ToString();//游戏玩家角色标识
					string ucRoleName = SWDApplication.instance.roleSystem.GetRoleName();
					string ucRoleLevel = SWDApplication.instance.roleSystem.GetRole_Level().ToString();
					
					S_BindingAccountType_Tmp data360 = GameDataDB.BindingAccountTypeDB.GetData( (int)ENUM_BindingAccountType.ENUM_BindingAccountType_uc );
					string ucServerPackageId = string.Empty;
					if( data360 != null )
					{
						ucServerPackageId = data360.PaymentCheck;
					}
					
					// strGuid, set during login, is sent as the serverKey field.
					string ucServerKey = strGuid;
					
					//point,cpServerId,roleId,roleName,roleLevel,serverPackageId,serverKey,cpOrderId,cpServerIdSign
					
					string ucpayTemp = sg + "," + ucCPServerId + "," + ucRoleId + "," + ucRoleName + ","
						+ ucRoleLevel + "," + ucServerPackageId + "," + ucServerKey + "," + cpOrderID + "," + sign; 
					
					UnityEngine.Debug.Log(ucpayTemp + " ; " + product.CostCash);
					// CostCash is passed as a second argument, separate from the packed string.
					jo.Call("ucPayment",ucpayTemp,product.CostCash);
					break;
				}
			case ENUM_SDKType.ENUM_SDKType_vivo:
				{
					//videoOnlineUserName:videoUserName:vivoGoodsName:vivoGoodsInfo:price:vivoGoodsCount:vipLevel:level:serverId:roleName:serverName:cpOrderId
					string[] cpTemp = cpOrderID.Split ( new char[]{ ',' } );
					string onlineId = cpTemp[0];
					string videoUserName = cpTemp[1];
					string vivoGoodsName = product.PurchaseName;
					string vivoGoodsInfo = product.PurchaseNote;
					double doubleTemp = double.Parse (product.CostCash) * 100.0;
					string price = doubleTemp.ToString();
					string vivoGoodsCount = SWDApplication.instance.roleSystem.GetRole_Diamond().ToString();
					// The VIP field is a system sentence with the VIP level appended, not a bare
					// number.
					string vipLevel = SentenceManager.GetSystemSentence (153) + SWDApplication.instance.roleSystem.GetVIPLevel();
					string level = SWDApplication.instance.roleSystem.GetRole_Level().ToString();
					string serverId = SWDApplication.instance.roleSystem.GetRoleID().ToString();
					string roleName = SWDApplication.instance.roleSystem.GetRoleName();
					S_WorldList_Tmp world = GameDataDB.WorldListDB.GetData(SWDApplication.instance.gsScript.GetWorldGUID());
					string serverName = world.Name;
					string cpOrderIdTemp = product.GUID + "_" + world.ServerID.ToString() +  "_" + SWDApplication.instance.roleSystem.GetRoleID().ToString() +  "_" + SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.strAccountID;
					string vivouniversalAdapter = onlineId +","+ videoUserName +","+ vivoGoodsName +","+ vivoGoodsInfo +","+ price +","+ vivoGoodsCount +","+ vipLevel +","+ level +","+ serverId +","+ roleName +","+ serverName +","+ cpOrderIdTemp;
					SWDApplication.UniDebug("CPMessage : " + vivouniversalAdapter);
					jo.Call("vivoPay",vivouniversalAdapter);
					break;
				}
			case ENUM_SDKType.ENUM_SDKType_ysdk:
				{
					//支付方式
					S_WorldList_Tmp world = GameDataDB.WorldListDB.GetData(SWDApplication.instance.gsScript.GetWorldGUID());
					// The zone field is the constant "1" whatever the current world is.
					string zoneId = "1";
					
					// Scaled by 10 and cast to int, which truncates: "6" gives 60 and "0.99" gives
					// 9, since 9.9 drops its fraction. float.Parse follows the same culture and
					// format rules as double.Parse.
					float cost = float.Parse(product.CostCash);
					int saveNornalValue = (int)(cost * 10);
					string saveValue = saveNornalValue.ToString();
					
					SWDApplication.UniDebug("saveValue : " + saveValue);
					
					// The order tag travels in the product-name field of this message.
					string productName = product.GUID + "_" + world.ServerID.ToString() +  "_" + SWDApplication.instance.roleSystem.GetRoleID().ToString() +  "_" + SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.strAccountID;
					
					string ysdkpayTemp = zoneId + "," + saveValue + "," + productName;
					
					SWDApplication.UniDebug("CpMessage : " + ysdkpayTemp);
					jo.Call("YSDKPay",ysdkpayTemp);
					break;
				}
			case ENUM_SDKType.ENUM_SDKType_mi:
				{
					S_WorldList_Tmp world = GameDataDB.WorldListDB.GetData(SWDApplication.instance.gsScript.GetWorldGUID());
					string cpOrderIdTemp = product.GUID + "_" + world.ServerID.ToString() +  "_" + SWDApplication.instance.roleSystem.GetRoleID().ToString() +  "_" + SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.strAccountID;
					string costCash = product.CostCash;
					string diamondCash = SWDApplication.instance.roleSystem.GetRole_Diamond().ToString();
					string vipLevel = SentenceManager.GetSystemSentence (153) + SWDApplication.instance.roleSystem.GetVIPLevel().ToString();
					string roleLevel = SWDApplication.instance.roleSystem.GetRole_Level().ToString();
					// Falls back to the text "none" when the role's agency ID has no record.
					string bingGuildName = "none";
					S_StarAgency_Tmp agenceCash = GameDataDB.StarAgencyDB.GetData( SWDApplication.instance.roleSystem.GetStarAgency() );
					if ( agenceCash != null )
					{
						bingGuildName = agenceCash.Name;
					}
					
					string userName = SWDApplication.instance.roleSystem.GetRoleName();
					string roleId = SWDApplication.instance.roleSystem.GetRoleID().ToString();
					string serverName = world.Name;
					
					// Nine fields: order tag, raw CostCash, diamonds, VIP text, level, agency
					// name, role name, role ID, server name.
					string miTemp = cpOrderIdTemp +","+ costCash +","+ diamondCash +","+ vipLevel +","+ roleLevel +","+ bingGuildName +","+ userName +","+ roleId +","+ serverName;
					
					jo.Call ("MiUniPay", miTemp);
					break;
				}
			case ENUM_SDKType.ENUM_SDKType_huawei:
				{
					// CostCash is sent unscaled, and cpOrderID fills the last field as Total.
					string pay = product.CostCash;
					string Subject = product.PurchaseName;
					string Description = product.PurchaseNote;
					
					S_WorldList_Tmp worldData = GameDataDB.WorldListDB.GetData(SWDApplication.instance.gsScript.GetWorldGUID());
					string Ext = product.GUID + "_" + worldData.ServerID.ToString() +  "_" + SWDApplication.instance.roleSystem.GetRoleID().ToString() +  "_" + SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.strAccountID;
					
					string Total = cpOrderID;
					string huaweiTemp = pay + "," + Subject + "," + Description + "," + Ext + "," + Total;
					SWDApplication.UniDebug("CpMessage : " + huaweiTemp);
					jo.Call("HuaweiSDKPay",huaweiTemp);
					
					break;
				}
			case ENUM_SDKType.ENUM_SDKType_baidu:
				{
					// Price is scaled by 100 like the other branches; the account ID is sent both
					// inside the order tag and alone as the last field.
					S_WorldList_Tmp world = GameDataDB.WorldListDB.GetData(SWDApplication.instance.gsScript.GetWorldGUID());
					string productName = product.PurchaseName;
					double db = double.Parse( product.CostCash ) * 100.0;
					string productPrice =db.ToString() ;
					string productOrderId = product.GUID + "_" + world.ServerID.ToString() + "_" + SWDApplication.instance.roleSystem.GetRoleID().ToString() +  "_" + SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.strAccountID;
					string productRoleId = SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.strAccountID;
					
					string userInfo = productName + "," + productPrice + "," + productOrderId + "," + productRoleId;
					jo.Call("pay", userInfo);
					break;
				}
			case ENUM_SDKType.ENUM_SDKType_gionee:
				{
					// isPaying is raised before the native call; within this class only Clear
					// lowers it.
					isPaying = true;
					jo.Call("GioneeSDKPay", cpOrderID);
					break;
				}	
			case ENUM_SDKType.ENUM_SDKType_lenovo:
				{
					// cpOrderID is sent in the serverId slot, followed by the price scaled by 100
					// and the order tag.
					string goodsItemId = product.GUID.ToString();
					string serverId = cpOrderID;
					double db = double.Parse(product.CostCash) * 100.0;
					string productPrice = db.ToString();
					S_WorldList_Tmp world = GameDataDB.WorldListDB.GetData(SWDApplication.instance.gsScript.GetWorldGUID());
					string outTradeNo = product.GUID + "_" + world.ServerID.ToString() + "_" + SWDApplication.instance.roleSystem.GetRoleID().ToString() +  "_" + SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.strAccountID;
					
					string lenovoPay = goodsItemId + "," + serverId + "," + productPrice +  "," + outTradeNo;
					
					jo.Call("startPay", lenovoPay);
					break;
				}
			case ENUM_SDKType.ENUM_SDKType_coolpad:
				{
					// Uses the four token fields stored on this object, which are empty after
					// Clear until something sets them.
					string accessToken = coolpadAccessToken;
					string expiresIn = coolpadExpiresIn;
					string accountId = SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.strAccountID;
					string refreshToken = coolpadRefrestoken;
					string payKey = coolpadPayKey;
					S_WorldList_Tmp world = GameDataDB.WorldListDB.GetData(SWDApplication.instance.gsScript.GetWorldGUID());
					string paymentInfo = product.GUID + "_" + world.ServerID.ToString() + "_" + SWDApplication.instance.roleSystem.GetRoleID().ToString() +  "_" + SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.strAccountID;
					string productName = product.PurchaseName;
					// Multiplying by the int 100 still yields a double, so "6" gives 600 as in the
					// other branches.
					double fee = double.Parse(product.CostCash) * 100;
					string productFee = fee.ToString();
					
					string webItemId = product.WebItemID.ToString();
					
					string cpMessage = accessToken + "," + expiresIn + "," + accountId + "," + refreshToken + "," + payKey + "," + paymentInfo + "," + productName
										+ "," + productFee + "," + webItemId;
					
					SWDApplication.UniDebug("cpMessage = " + paymentInfo + "," + productName + "," + productFee + "," + webItemId);
					
					//productName productFee一定要用字符
					
					jo.Call("CoolpadPay", jo, cpMessage);
					
					break;
				}
			case ENUM_SDKType.ENUM_SDKType_meizu:
				{
					// Only cpOrderID is forwarded; product serves just the null check at the top.
					jo.Call("MeizuSDKPay", cpOrderID);
					break;
				}
			case ENUM_SDKType.ENUM_SDKType_zq:
				{
					// Sends CostCash unscaled, then the server ID and the order tag.
					string costCash = product.CostCash;
					S_WorldList_Tmp world = GameDataDB.WorldListDB.GetData(SWDApplication.instance.gsScript.GetWorldGUID());
					string serverId = world.ServerID.ToString();
					string cpOrderIdTemp = product.GUID + "_" + world.ServerID.ToString() +  "_" + SWDApplication.instance.roleSystem.GetRoleID().ToString() +  "_" + SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.strAccountID;
					
					string zqTemp = costCash + "," + serverId +","+ cpOrderIdTemp;
					
					jo.Call("Pay", zqTemp);
					break;
				}
			case ENUM_SDKType.ENUM_SDKType_guopan:
				{
					//扩展

					S_WorldList_Tmp worldData = GameDataDB.WorldListDB.GetData(SWDApplication.instance.gsScript.GetWorldGUID());
					string name = product.PurchaseName;
					string desc = product.PurchaseNote;
					string price = "0.1";
					string gearGem = product.GiveDiamond.ToString();
					string gpJildKey = cpOrderID;
					string itemId = product.ItemID;
					string gpPayInfo = product.GUID + "_" + worldData.ServerID.ToString() + "_" + SWDApplication.instance.roleSystem.GetRoleID().ToString() +  "_" + SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.strAccountID;
					string roleID = SWDApplication.instance.roleSystem.GetRoleID().ToString();
					string roleName = SWDApplication.instance.roleSystem.GetRoleName();
					string zoneid = worldData.ServerID.ToString();
					string zoneName = worldData.Name;
					string level = "10";
					
					// Twelve fields: name, description, price, diamonds granted, cpOrderID, item
					// ID, order tag, role ID, role name, zone ID, zone name and level.
					string gpPayTemp = name + "," + desc + "," + price + "," + gearGem + "," + gpJildKey
						+ "," + itemId + "," + gpPayInfo + "," + roleID + "," + roleName + "," + zoneid
						+ "," + zoneName + "," + level;
					
					jo.Call("GPBuy", gpPayTemp);
					
					break;
				}
			}
		}
		// Runs after every branch, including those that build nothing, as long as product was not
		// null.
		SWDApplication.instance.StartPackageTimer();
		SWDApplication.UniWarningDebug("++++++++++++++SDK Pay ++++++++++++++++");
	}
	
	/// <summary>
	/// On success, hides the first callback object, shows the second and records isSdkLogin. On
	/// failure it changes nothing unless SDK login is disabled, in which case it shows the second
	/// object as if logged in while isSdkLogin stays false.
	/// </summary>
	public void SDKLoginSuccess(bool success)
	{
		if (success)
		{
			sdkTempGameobject[0].SetActive(false);
			sdkTempGameobject[1].SetActive(true);

			isSdkLogin = true;
		}
		else
		{
			if (!SWDApplication.instance.SDKLogin)
			{
				sdkTempGameobject[0].SetActive(false);
				sdkTempGameobject[1].SetActive(true);
			}
		}
	}

	/// <summary>
	/// Replaces the stored callbacks and applies the state already recorded in isSdkLogin, so
	/// objects created after the login result can still be switched. The error log runs whenever
	/// isSdkLogin is false, including when SDK login is disabled and the objects were switched
	/// anyway.
	/// </summary>
	public void SDKLoginSuccess(GameObject[] callbackObjs)
	{
		sdkTempGameobject = callbackObjs;
		if (isSdkLogin)
		{
			sdkTempGameobject[0].SetActive(false);
			sdkTempGameobject[1].SetActive(true);
		}
		else
		{
			if (!SWDApplication.instance.SDKLogin)
			{
				sdkTempGameobject[0].SetActive(false);
				sdkTempGameobject[1].SetActive(true);
			}
			
			SWDApplication.UniWarningDebug("Login Error");
		}
	}

	/// <summary>
	/// Empty, so a logout result changes no state here and isSdkLogin stays as it was.
	/// </summary>
	public void SDKLogoutSuccess(bool success)
	{
	}

	/// <summary>
	/// Loads the scene named Star_CloseSystem; no SDK logout call is made from here.
	/// </summary>
	public void callChangeAccount()
	{
		Application.LoadLevel("Star_CloseSystem");
	}
	
	/// <summary>
	/// Calls a native exit or logout method per SDK type. In the last case it first sends a role
	/// report through callSubmitRoleInfo with "103" as the channel field, so that report goes out
	/// before the exit call.
	/// </summary>
	public void SDKExitGame()
	{
		if (!SWDApplication.instance.SDKLogin)
			return;
		
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		if (jo != null)
		{
			switch (SWDApplication.instance.sdkType)
			{
			case ENUM_SDKType.ENUM_SDKType_ZALRANEX:
				break;
			case ENUM_SDKType.ENUM_SDKType_iqiyi:
				jo.Call("PPSLogout");
				break;
			case ENUM_SDKType.ENUM_SDKType_quicksdk:
				break;
			case ENUM_SDKType.ENUM_SDKType_360:
				break;
			case ENUM_SDKType.ENUM_SDKType_oppo:
				jo.Call("OppoExitGame");
				break;
			case ENUM_SDKType.ENUM_SDKType_uc:
				jo.Call("ucSdkExit");
				break;
			case ENUM_SDKType.ENUM_SDKType_vivo:
				break;
			case ENUM_SDKType.ENUM_SDKType_ysdk:
				break;
			case ENUM_SDKType.ENUM_SDKType_mi:
				break;
			case ENUM_SDKType.ENUM_SDKType_huawei:
				break;
			case ENUM_SDKType.ENUM_SDKType_baidu:
				jo.Call("BDExitGame");
				break;
			case ENUM_SDKType.ENUM_SDKType_gionee:
				jo.Call("GioneeQuitGame");
				break;
			case ENUM_SDKType.ENUM_SDKType_lenovo:
				jo.Call("LenovoExit");
				break;
			case ENUM_SDKType.ENUM_SDKType_coolpad:
				break;
			case ENUM_SDKType.ENUM_SDKType_meizu:
				jo.Call ("MeizuSDKExit", jo);
				SWDApplication.UniWarningDebug ("ENUM_SDKType_meizu");
				break;
			case ENUM_SDKType.ENUM_SDKType_zq:
				jo.Call ("Exit");
				break;
			case ENUM_SDKType.ENUM_SDKType_guopan:
				callSubmitRoleInfo ("103");
				jo.Call("GPExit");
				break;
			}
		}
		SWDApplication.UniWarningDebug("++++++++++++++SDK Exit Game++++++++++++++++");
	}
	
	
	/// <summary>
	/// Requests VIP info for only one SDK type; every other listed case is empty.
	/// </summary>
	public void callGetVipInfo()
	{
		if (!SWDApplication.instance.SDKLogin)
			return;
		
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		if (jo != null)
		{
			switch (SWDApplication.instance.sdkType)
			{
			case ENUM_SDKType.ENUM_SDKType_ZALRANEX:
				break;
			case ENUM_SDKType.ENUM_SDKType_iqiyi:
				jo.Call("PPSGetVipInfo");
				break;
			case ENUM_SDKType.ENUM_SDKType_quicksdk:
				break;
			case ENUM_SDKType.ENUM_SDKType_360:
				break;
			case ENUM_SDKType.ENUM_SDKType_oppo:
				break;
			case ENUM_SDKType.ENUM_SDKType_uc:
				break;
			case ENUM_SDKType.ENUM_SDKType_vivo:
				break;
			case ENUM_SDKType.ENUM_SDKType_ysdk:
				break;
			case ENUM_SDKType.ENUM_SDKType_mi:
				break;
			case ENUM_SDKType.ENUM_SDKType_huawei:
				break;
			case ENUM_SDKType.ENUM_SDKType_baidu:
				break;
			case ENUM_SDKType.ENUM_SDKType_gionee:
				break;
			case ENUM_SDKType.ENUM_SDKType_lenovo:
				break;
			case ENUM_SDKType.ENUM_SDKType_coolpad:
				break;
			case ENUM_SDKType.ENUM_SDKType_meizu:
				break;
			}
		}
		SWDApplication.UniWarningDebug("++++++++++++++SDK Exit Game++++++++++++++++");
	}

	//微博分享
	public void WeiboShare(){
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		if (jo != null)
		{
			jo.Call ("WeiboShare");
		}
		SWDApplication.UniWarningDebug("++++++++++++++分享至微博++++++++++++++++");
	}
	//微信分享
	public void CallWeiXinShare( string content )
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		if (jo != null)
		{
			if( SWDApplication.instance.sdkType != ENUM_SDKType.ENUM_SDKType_huawei )
				jo.Call( "WeiXinShare", content );
		}
		SWDApplication.UniWarningDebug("++++++++++++++分享至微信++++++++++++++++");
	}
	
	/// <summary>
	/// Passes the activity itself plus the text; nothing happens when the activity is not found.
	/// </summary>
	public void callCopyToClipboard(string text){
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		if (jo != null){
			jo.Call ("copyTextToClipboard", jo, text);
		}
	}

	//大宇遊戲SDK
	public void callShareCloseUpPhoto( string filePath, GameObject eventObject )
	{
		sdkTmpeEventObject = eventObject;

		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		if (jo != null)
		{
			jo.Call ( "ShareCloseUpPhoto", filePath );
			SWDApplication.UniWarningDebug("++++++++++++++大宇遊戲SDK callShareCloseUpPhoto++++++++++++++++");
		}
	}

	/// <summary>
	/// Shows one of two system sentences according to the result, then, if an event object was
	/// stored, calls ActiveOnClick on its SwitchGameobjectEnable component. An object without that
	/// component makes GetComponent return null and the call throws NullReferenceException.
	/// </summary>
	public void ShareCloseUpPhotoCallback( bool success )
	{
		if ( success )
		{
			SWDApplication.instance.ShowConfirmWindow( SentenceManager.GetSystemSentence( 36313 ) );
		}
		else
		{
			SWDApplication.instance.ShowConfirmWindow( SentenceManager.GetSystemSentence( 36314 ) );
		}

		if ( sdkTmpeEventObject != null )
		{
			sdkTmpeEventObject.GetComponent<SwitchGameobjectEnable>().ActiveOnClick();
		}
	}
		
	/// <summary>
	/// Returns mHost unchanged and does not read mPort; getIPType switches to IPv6 only when this
	/// result has the form address&amp;&amp;ipv6.
	/// </summary>
	public static string GetIPv6(string mHost, string mPort)
	{
		string mIPv6 = mHost;
		return mIPv6;
	}
	
	/**
	 * 处理IP和PORT,将IPv4/IPv6地址转换成对应的IP和IP地址类型
	 * @strServerIp	 IPv4/IPv6地址
	 * @param serverPorts 端口号
	 * @param newServerIp 返回的新IP
	 * @param mIPType	IP类型
	 */ 
	public static void getIPType(string serverIp, string serverPorts, out string newServerIp, out System.Net.Sockets.AddressFamily mIPType)
	{

		// Defaults are assigned before the try so both out values are set even if the lookup
		// throws; the caught error is logged and the IPv4 defaults stand.
		mIPType = System.Net.Sockets.AddressFamily.InterNetwork;
		newServerIp = serverIp;
		try
		{
			string newIP = GetIPv6(serverIp, serverPorts);
			if (!string.IsNullOrEmpty(newIP))
			{
				// Splitting "host&&ipv6" gives ["host", "ipv6"], so newServerIp becomes "host" and
				// the family InterNetworkV6. A plain host gives one element and keeps the
				// defaults, and a second part other than exactly "ipv6" is ignored.
				var strArr = System.Text.RegularExpressions.Regex.Split(newIP, "&&");
				if (strArr != null && strArr.Length >= 2)
				{
					string tmpIPType = strArr[1];
					if (tmpIPType == "ipv6")
					{
						newServerIp = strArr[0];
						mIPType = System.Net.Sockets.AddressFamily.InterNetworkV6;
					}  
				}
			}
		} 
		catch (Exception e)
		{
			SWDApplication.UniErrorDebug( "GetIPv6 error:" + e);
		}
	}

	
	/**
	 * 通过start返回的type参数,达到 将IP地址堆(自动解析getipinfo获取的的IP地址信息)设置到TCPClient 
	 * @return
	 */
	public static System.Net.Sockets.TcpClient GetTcpClient(string serverIp, string serverPorts)
	{
		// Only the address family from getIPType is used here; the rewritten address in newIP
		// stays local, and the returned TcpClient is unconnected, so callers connect with their
		// own host value.
		string newIP = string.Empty;		
		System.Net.Sockets.AddressFamily tmpIPType = System.Net.Sockets.AddressFamily.InterNetwork;	//IP 和端口
		getIPType(serverIp, serverPorts, out newIP, out tmpIPType);

		System.Net.Sockets.TcpClient socket = new System.Net.Sockets.TcpClient(tmpIPType);
		SWDApplication.UniDebug( "Socket AddressFamily :" + tmpIPType.ToString() + "ServerIp:" + serverIp );

		return socket;
	}
}
