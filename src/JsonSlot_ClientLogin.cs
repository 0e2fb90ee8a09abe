/// <summary>
/// Sends the client's login, role-creation and several account requests to the main server and
/// applies the replies. initServerHandler registers each outgoing packet ID, and binds each reply
/// packet ID to a result type and the handler that receives it. Every static sender first asks
/// CheckPacketUnlockTime and returns silently if it refuses. Most senders then build a request from
/// the session RID and SID and the player's timestamp and hand it to mainServerService.send. The
/// reply handlers cast the incoming object, call SetBase(true, 0), then update shared state on
/// SWDApplication.instance such as tempDataSystem, avatarSystem, the SDK hooks and the UI.
/// </summary>
public class JsonSlot_ClientLogin : BaseHandler
{

	public JsonSlot_ClientLogin(SWDApplication gameApplication, SWDApplication.RegisterServerListenerType registerServerListenerType)
		: base(gameApplication, registerServerListenerType)
	{
	}

	protected override void initServerHandler()
	{
		// Initialization : Register the Server packet we are going to send
		registerServerSender(PacketID.ENUM_JSONPG_CtoM_LoginAuth, 0);
		registerServerSender(PacketID.ENUM_JSONPG_CtoM_Login, 3000);
		registerServerSender(PacketID.ENUM_JSONPG_CtoM_CreateRole, 5000);
		registerServerSender(PacketID.ENUM_JSONPG_CtoM_Entertain, 0);
		registerServerSender(PacketID.ENUM_JSONPG_CtoM_GMCommand, 0);
        registerServerSender(PacketID.ENUM_JSONPG_CtoM_ResetGifts, 0);
        registerServerSender(PacketID.ENUM_JSONPG_CtoM_BuySavvyExp, 0);
        registerServerSender(PacketID.ENUM_JSONPG_CtoM_CGMemoriesUnlock, 0);
        registerServerSender(PacketID.ENUM_JSONPG_CtoM_Ping, 0);
        registerServerSender(PacketID.ENUM_JSONPG_CtoM_ADNotice, 0);

		// Initialization : Register Server packet which we are going to receive
		// Also register the corresponding FUNC will be called when we receive that packet
		registerServerListener(PacketID.ENUM_JSONPG_MtoC_LoginAuthResult, typeof(JSONPG_MtoC_LoginAuthResult), _JSONPG_MtoC_LoginAuthResult);
		registerServerListener(PacketID.ENUM_JSONPG_MtoC_LoginResult, typeof(JSONPG_MtoC_LoginResult), _JSONPG_MtoC_LoginResult);
		registerServerListener(PacketID.ENUM_JSONPG_MtoC_CreateRoleResult, typeof(JSONPG_MtoC_CreateRoleResult), _JSONPG_MtoC_CreateRoleResult);
		registerServerListener(PacketID.ENUM_JSONPG_MtoC_EntertainResult, typeof(JSONPG_MtoC_EntertainResult), _JSONPG_MtoC_EntertainResult);
		registerServerListener(PacketID.ENUM_JSONPG_MtoC_GMCommandResult, typeof(JSONPG_MtoC_GMCommandResult), _JSONPG_MtoC_GMCommandResult);
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_ResetGiftsResult, typeof(JSONPG_MtoC_ResetGiftsResult), _JSONPG_MtoC_ResetGiftsResult);
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_BuySavvyExpResult, typeof(JSONPG_MtoC_BuySavvyExpResult), _JSONPG_MtoC_BuySavvyExpResult);
		registerServerListener(PacketID.ENUM_JSONPG_MtoC_CGMemoriesUnlockResult, typeof(JSONPG_MtoC_CGMemoriesUnlockResult), _JSONPG_MtoC_CGMemoriesUnlockResult);
		registerServerListener(PacketID.ENUM_JSONPG_MtoC_PingResult, typeof(JSONPG_MtoC_PingResult), _JSONPG_MtoC_PingResult);
		registerServerListener(PacketID.ENUM_JSONPG_MtoC_ADNoticeResult, typeof(JSONPG_MtoC_ADNoticeResult), _JSONPG_MtoC_ADNoticeResult);
	}

	/// =============================================================================================================================
	/// Gate Server
	/// =============================================================================================================================
	public static void LoginAuth(string strGuid, string strToken)
	{
		PacketID packetID = PacketID.ENUM_JSONPG_CtoM_LoginAuth;

		// When CheckPacketUnlockTime refuses, the request is dropped with no message or retry, so
		// callers cannot tell that nothing was sent.
		if (!CheckPacketUnlockTime(packetID))
			return;

		// Create JSON data
		JSONPG_CtoM_LoginAuth postdata = new JSONPG_CtoM_LoginAuth((int)packetID, 0, 0, 0);
		postdata.strGuid = strGuid;
		postdata.strToken = strToken;

		// Send JSON data
		SWDApplication.instance.mainServerService.send(postdata);
	}
	/// <summary>
	/// Only iAuth == 1 lets login continue, showing the LoginAuthResult confirm window; any other
	/// value, including 0 or a negative one, shows the server's strDesc text instead.
	/// </summary>
	void _JSONPG_MtoC_LoginAuthResult(object data)
	{
		JSONPG_MtoC_LoginAuthResult _data = data as JSONPG_MtoC_LoginAuthResult;
		_data.SetBase(true, 0);
		// We can get postdata.Result == 0 ~~~~~~
		if (_data.iAuth == 1)
		{
			// 繼續走登入流程
			SWDApplication.instance.ShowConfirmWindow("LoginAuthResult");
		}
		else
		{
			// 阻擋登入，顯示錯誤訊息
			SWDApplication.instance.ShowConfirmWindow(_data.strDesc);
		}
	}

	/// =============================================================================================================================
	/// Main Server
	/// =============================================================================================================================
	public static void Login()
	{
		PacketID packetID = PacketID.ENUM_JSONPG_CtoM_Login;

		if (!CheckPacketUnlockTime(packetID))
			return;

		// 還在編輯器測試或是單機版本
		if (!SWDApplication.instance.SDKLogin)
		{
			// 還在編輯器測試
			SWDApplication.instance.tempDataSystem.strToken = "TEST_TOKEN_PLACEHOLDER";
		}

		// Create JSON data
		JSONPG_CtoM_Login postdata = new JSONPG_CtoM_Login((int)packetID, SWDApplication.instance.gsScript.GetRID(), SWDApplication.instance.gsScript.GetSID(), SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp());
		// strToken is read after the SDKLogin check above, so without an SDK login the request
		// carries the fixed test token, and tempDataSystem keeps that token afterwards.
		postdata.strGuid = SWDApplication.instance.tempDataSystem.strGuid;
		postdata.strToken = SWDApplication.instance.tempDataSystem.strToken;
		postdata.iTime = SWDApplication.instance.tempDataSystem.iTime;
		postdata.strSign = SWDApplication.instance.tempDataSystem.strSign;
		postdata.emSDKType = SWDApplication.instance.sdkType;
		postdata.emYSDKLoginType = SWDApplication.instance.tempDataSystem.ysdkLoginType;
		SWDApplication.UniDebug("emYSDKLoginType : " + postdata.emYSDKLoginType);

		// The binding code depends only on sdkType: None sends -1, ZALRANEX 0, iqiyi 33, quicksdk
		// the channel type reported by QuickSDK, and any other type 90000 plus its enum value, so
		// an enum value of 7 gives 90007. CreateRole repeats this mapping, so the two switches
		// must change together.
		switch (SWDApplication.instance.sdkType)
		{
			case ENUM_SDKType.ENUM_SDKType_None:
				postdata.emBindingAccount = -1;
				break;

			// 內建
			case ENUM_SDKType.ENUM_SDKType_ZALRANEX:
				postdata.emBindingAccount = 0;
				break;

			// iqiyi is a special case (sigh...)
			case ENUM_SDKType.ENUM_SDKType_iqiyi:
				postdata.emBindingAccount = 33;
				break;

			// QuickSDK variants
			case ENUM_SDKType.ENUM_SDKType_quicksdk:
				// The channel type is read from QuickSDK at send time, not taken from stored login
				// data.
				postdata.emBindingAccount = quicksdk.QuickSDK.getInstance().channelType();
				SWDApplication.UniDebug(" 渠道名稱 : " + quicksdk.QuickSDK.getInstance().channelName() + "\n" + "渠道ID : " + postdata.emBindingAccount);
				break;

			// 預計每隻新sdk方法都會有不同channel code
			// 而多加90000在這邊是為了與ENUM_SDKType.ENUM_SDKType_SSG分開
			// 設計可讓server判斷發出的channel是哪個所需，首位為9表示是我們自己管理的
			default:
				postdata.emBindingAccount = 90000 + (int)SWDApplication.instance.sdkType;
				break;
		}

		// Version
		string[] versionStr = SWDApplication.instance.version.Split('.');
		// The version string must have at least two dot-separated integer parts: "2.15.3" gives
		// iA1 = 2 and iA2 = 15. A version with no dot makes versionStr[1] throw
		// IndexOutOfRangeException, and a non-numeric part makes int.Parse throw FormatException,
		// so nothing is sent. Only the first two parts are used; iP1 comes from versionTmp.P1.
		postdata.iA1 = int.Parse(versionStr[0]);
		postdata.iA2 = int.Parse(versionStr[1]);
		postdata.iP1 = SWDApplication.instance.versionTmp.P1;

		// RolePassword
		postdata.iRolePassword = SWDApplication.instance.tempDataSystem.iRolePassword;

		// DeviceType
		postdata.emDeviceType = SWDApplication.instance.deviceType;

		// iQIYI ver.
		if (SWDApplication.instance.sdkType == ENUM_SDKType.ENUM_SDKType_iqiyi)
		{
			// Both VIP strings must hold integers, because int.Parse throws on null or non-numeric
			// text and the request would then not be sent.
			postdata.bIqiyiVip = int.Parse(SWDApplication.instance.tempDataSystem.PPSVipType);
			postdata.iIqiyiVipLevel = int.Parse(SWDApplication.instance.tempDataSystem.PPSVipLevel);
		}

		// Send JSON data
		SWDApplication.instance.mainServerService.send(postdata);
	}
	/// <summary>
	/// Result 0 applies the session settings, resets the avatar defaults and loads the main level.
	/// 21107 reports a role ban. Any other code disconnects the main server and reopens the login
	/// item. The device-data and iLoadLevel checks at the end run after whichever branch was taken.
	/// </summary>
	void _JSONPG_MtoC_LoginResult(object data)
	{
		JSONPG_MtoC_LoginResult _data = data as JSONPG_MtoC_LoginResult;
		_data.SetBase(true, 0);
		// We can get postdata.Result == 0 ~~~~~~

		if (_data.Result == 0)
		{
			// iMessageBoardPassword < 0表示被禁言
			if (_data.iMessageBoardPassword < 0)
			{
				// A negative iMessageBoardPassword holds the remaining chat ban in seconds as its
				// magnitude: -600 gives banChatTime = server now + 600 s. The raw value is also
				// stored in tempDataSystem.iMessageBoardPassword further down.
				SWDApplication.instance.tempDataSystem.banChatTime = S_Tools.GetServerDateTime().AddSeconds(-_data.iMessageBoardPassword);
			}
			else
				SWDApplication.instance.tempDataSystem.banChatTime = S_Tools.GetServerDateTime();
			// Any positive iIsGM enables the GM tool; 0 or a negative value disables it, so the
			// flag is rewritten on every successful login.
			if (_data.iIsGM > 0)
				SWDApplication.instance.tempDataSystem.CanUseGMTool = true;
			else
				SWDApplication.instance.tempDataSystem.CanUseGMTool = false;
			// The session ID from the reply replaces the stored SID, which later requests read
			// back through GetSID for their headers.
			SWDApplication.instance.gsScript.SetSID(_data.iSessionID);
			// The main and chat services each take their own auto-disconnect time from this reply;
			// the chat value is applied further down.
			SWDApplication.instance.mainServerService.m_DefAutoDisconnectTime = _data.iAutoDisconnectTime;

			// 直接設定TimeOut時間
			SWDApplication.instance.timeOutDuration = _data.iRequestTmeOut;

			SWDApplication.UniDebug("Login Success");
			SWDApplication.instance.OpenLoading();

			// Set default data
			UnityEngine.Vector3 tmpPos = new UnityEngine.Vector3(1.5f, 1.5f, 1f);
			// Avatar position, scale, camera size, custom data and wear data are reset to defaults
			// before LoadLevelWithDelay is called for the main level.
			SWDApplication.instance.avatarSystem.SetAvatarPosition(1, -1.66f);
			SWDApplication.instance.avatarSystem.SetAvatarScale(tmpPos);
			SWDApplication.instance.avatarSystem.SetAvatarCameraSize(1f);
			SWDApplication.instance.avatarSystem.SetDefaultCustom();
			SWDApplication.instance.avatarSystem.SetDefaultWearData();
			SWDApplication.instance.avatarSystem.SaveDefaultSalonData();
			SWDApplication.instance.LoadLevelWithDelay("Star_Main");
			// loginState becomes LoginFinish only on this success path.
			SWDApplication.instance.tempDataSystem.loginState = ENUM_LoginState.ENUM_LoginState_LoginFinish;

			// save Server id
			S_WorldList_Tmp _wdata = GameDataDB.WorldListDB.GetData(SWDApplication.instance.gsScript.GetWorldGUID());
			// If the world GUID has no entry in WorldListDB, the server ID is neither stored nor
			// passed to the SDK login log, and the rest of the login still runs.
			if (_wdata != null)
			{
				SWDApplication.instance.tempDataSystem.callSetServerId(_wdata.ServerID);
				SWDApplication.instance.tempDataSystem.callSDKDoLoginLog(_wdata.ServerID);
			}

			SWDApplication.instance.tempDataSystem.iMessageBoardPassword = _data.iMessageBoardPassword;
			SWDApplication.instance.chatServerService.m_DefAutoDisconnectTime = _data.iAutoDisconnectTimeForChat;

			// for iqiyi
			if (SWDApplication.instance.sdkType == ENUM_SDKType.ENUM_SDKType_iqiyi)
			{
				SWDApplication.instance.tempDataSystem.callSaveRoleId(SWDApplication.instance.roleSystem.GetRoleID().ToString());
			}

			if (SWDApplication.instance.sdkType == ENUM_SDKType.ENUM_SDKType_quicksdk)
			{
				// Login success passes false here, while the CreateRole success handler passes
				// true.
				SWDApplication.instance.m_QuicksdkEventListener.UpdateRoleInfo(false);
			}

			// for uc
			if (SWDApplication.instance.sdkType == ENUM_SDKType.ENUM_SDKType_uc || SWDApplication.instance.sdkType == ENUM_SDKType.ENUM_SDKType_vivo
				|| SWDApplication.instance.sdkType == ENUM_SDKType.ENUM_SDKType_oppo || SWDApplication.instance.sdkType == ENUM_SDKType.ENUM_SDKType_huawei)
			{
				// These four SDK types submit an empty tag, while ENUM_SDKType_360 and
				// ENUM_SDKType_guopan send their own tags below; the CreateRole success handler
				// sends different tags for those same two types.
				SWDApplication.instance.tempDataSystem.callSubmitRoleInfo(string.Empty);
			}

			// for qihoo
			if (SWDApplication.instance.sdkType == ENUM_SDKType.ENUM_SDKType_360)
			{
				SWDApplication.instance.tempDataSystem.callSubmitRoleInfo("enterServer");
			}

			// for 国盘sdk
			if (SWDApplication.instance.sdkType == ENUM_SDKType.ENUM_SDKType_guopan)
			{
				SWDApplication.instance.tempDataSystem.callSubmitRoleInfo("100");
			}

            SWDApplication.instance.ShowSampleMark(false);
		}
		// 角色被禁止登入
		else if (_data.Result == 21107)
		{
			// iBanRoleTime is in seconds, and integer division rounds down to whole hours. 7200
			// gives 2 and shows sentence 1028 with 2 filled in, while 3599 gives 0 and shows 1025.
			// 8760 hours (365 days) or more shows 1027, and because it is checked first it takes
			// priority over 1026. 720 hours (30 days) or more shows 1026.
			int _hours = _data.iBanRoleTime / 3600;
			if (_hours <= 0)
				SWDApplication.instance.ShowConfirmWindow(string.Format(SentenceManager.GetSystemSentence(1025)));
			else if (_hours >= 8760)
				SWDApplication.instance.ShowConfirmWindow(string.Format(SentenceManager.GetSystemSentence(1027)));
			else if (_hours >= 720)
				SWDApplication.instance.ShowConfirmWindow(string.Format(SentenceManager.GetSystemSentence(1026)));
			else
				SWDApplication.instance.ShowConfirmWindow(string.Format(SentenceManager.GetSystemSentence(1028), _hours));
			// Unlike the generic failure branch, a banned role keeps the main server connection;
			// both branches close loading and reopen the login item.
			SWDApplication.instance.CloseLoading();
			// When Login_LoginHandler.instance is null, nothing is reopened and only the loading
			// screen is closed.
			if (Login_LoginHandler.instance != null)//關閉SDK登入時
			{
				Login_LoginHandler.instance.OpenLoginItem();
			}
		}
		else
		{
			// Any other non-zero Result disconnects the main server before returning to the login
			// item.
			SWDApplication.instance.DisconnectMainServer();
			SWDApplication.instance.CloseLoading();
			if (Login_LoginHandler.instance != null)//關閉SDK登入時
			{
				Login_LoginHandler.instance.OpenLoginItem();
			}
		}

		// 送出裝置資訊
		if (_data.iSendDeviceData == 1 && SWDApplication.instance.language == LanguageType.SimplifiedChinese)
		{
			// Device data is sent only when the server sets iSendDeviceData to 1 and the language
			// is SimplifiedChinese. iOS fills IDFA and MAC, Android fills IMEI and MAC, and the
			// unused identifiers stay empty strings. Other device types send nothing.
			string _idfa = "";
			string _mac = "";
			string _imei = "";
			if (SWDApplication.instance.deviceType == ENUM_DeviceType.ENUM_DeviceType_IOS)
			{
				_idfa = SWDApplication.instance.GetiOSIDFA();
				_mac = SWDApplication.instance.GetiOSMacAddress();
				// ADNotice passes through CheckPacketUnlockTime like every other request, so it
				// can be dropped without notice.
				ADNotice(ENUM_DeviceType.ENUM_DeviceType_IOS, _idfa, _mac, _imei);
			}
			else if (SWDApplication.instance.deviceType == ENUM_DeviceType.ENUM_DeviceType_Android)
			{
				_imei = SWDApplication.instance.GetAndriodIMEI();
				_mac = SWDApplication.instance.GetAndroidMacAddress();
				ADNotice(ENUM_DeviceType.ENUM_DeviceType_Android, _idfa, _mac, _imei);
			}
		}

		// 更新時把Client端下載數值清空
		if (_data.iLoadLevel != 0)
		{
			// Any non-zero iLoadLevel loads Star_CloseSystem at once, even after the success
			// branch has already requested Star_Main with a delay.
			UnityEngine.Application.LoadLevel("Star_CloseSystem");
			SWDApplication.instance.CloseLoading();
			UnityEngine.Debug.Log("SDK CLOSE 5");
		}

	}

	/// =============================================================================================================================
	public static void CreateRole(CustomInfo info)
	{
		PacketID packetID = PacketID.ENUM_JSONPG_CtoM_CreateRole;

		if (!CheckPacketUnlockTime(packetID))
			return;

		// Create JSON data
		JSONPG_CtoM_CreateRole postdata = new JSONPG_CtoM_CreateRole((int)packetID, SWDApplication.instance.gsScript.GetRID(), SWDApplication.instance.gsScript.GetSID(), 0);
		// The header timestamp is 0 here rather than the player timestamp used by Login; GUID and
		// token are copied from tempDataSystem, so they must be set before this call.
		postdata.strGuid = SWDApplication.instance.tempDataSystem.strGuid;
		postdata.strToken = SWDApplication.instance.tempDataSystem.strToken;

		// Version
		string[] versionStr = SWDApplication.instance.version.Split('.');
		// Same version rule as Login: at least two dot-separated integer parts, or indexing or
		// int.Parse throws before the request is sent.
		postdata.iA1 = int.Parse(versionStr[0]);
		postdata.iA2 = int.Parse(versionStr[1]);
		postdata.iP1 = SWDApplication.instance.versionTmp.P1;

		// Custom
		postdata.sClothesDBFID = info.sClothesDBFID;
		postdata.iHairColor = info.iHairColor;

		// Birthday & More
		postdata.iBirthdayM = info.iBirthdayM;
		postdata.iBirthdayD = info.iBirthdayD;
		postdata.emBloodType = info.emBloodType;
		postdata.strRoleName = info.strRoleName;

		// DeviceType
		postdata.emDeviceType = SWDApplication.instance.deviceType;

		// For SDK
		postdata.emSDKType = SWDApplication.instance.sdkType;
		// Same sdkType-to-emBindingAccount mapping as in Login, but without the channel log line.
		switch (SWDApplication.instance.sdkType)
		{
			case ENUM_SDKType.ENUM_SDKType_None:
				postdata.emBindingAccount = -1;
				break;

			// 內建
			case ENUM_SDKType.ENUM_SDKType_ZALRANEX:
				postdata.emBindingAccount = 0;
				break;

			// iqiyi is a special case (sigh...)
			case ENUM_SDKType.ENUM_SDKType_iqiyi:
				postdata.emBindingAccount = 33;
				break;

			// QuickSDK variants
			case ENUM_SDKType.ENUM_SDKType_quicksdk:
				postdata.emBindingAccount = quicksdk.QuickSDK.getInstance().channelType();
				break;

			// 預計每隻新sdk方法都會有不同channel code
			// 而多加90000在這邊是為了與ENUM_SDKType.ENUM_SDKType_SSG分開
			// 設計可讓server判斷發出的channel是哪個所需，首位為9表示是我們自己管理的
			default:
				postdata.emBindingAccount = 90000 + (int)SWDApplication.instance.sdkType;
				break;
		}

		// Send JSON data
		SWDApplication.instance.mainServerService.send(postdata);
	}
	/// <summary>
	/// Result 0 stores the new role ID and the role password, which the next Login copies into
	/// iRolePassword. It sets the role name from createRole_Name rather than from the reply, moves
	/// loginState to RequestLogin, then notifies the active SDK. Any other Result is only logged.
	/// </summary>
	void _JSONPG_MtoC_CreateRoleResult(object data)
	{
		JSONPG_MtoC_CreateRoleResult _data = data as JSONPG_MtoC_CreateRoleResult;
		_data.SetBase(true, 0);
		// We can get postdata.Result == 0 ~~~~~~
		// 沒有失敗訊息 因為只要不連線成功不會拿到回應createRole

		if (_data.Result == 0)
		{
			SWDApplication.UniDebug("Create Role Success");
			SWDApplication.instance.tempDataSystem.iRoleID = _data.iRoleID;
			SWDApplication.UniDebug("CreateAccount Success : iRoleID = " + _data.iRoleID);
			SWDApplication.instance.tempDataSystem.iRolePassword = _data.iRolePassword;
			SWDApplication.instance.roleSystem.SetRoleName(SWDApplication.instance.tempDataSystem.createRole_Name);
			SWDApplication.instance.tempDataSystem.loginState = ENUM_LoginState.ENUM_LoginState_RequestLogin;

			if (SWDApplication.instance.sdkType == ENUM_SDKType.ENUM_SDKType_quicksdk)
			{
				SWDApplication.instance.m_QuicksdkEventListener.UpdateRoleInfo(true);
			}

			// for iqiyi
			if (SWDApplication.instance.sdkType == ENUM_SDKType.ENUM_SDKType_iqiyi)
			{
				SWDApplication.instance.tempDataSystem.callCreateRole();
			}

			// for qihoo
			if (SWDApplication.instance.sdkType == ENUM_SDKType.ENUM_SDKType_360)
			{
				// These tags differ from the ones Login success sends for the same SDK types.
				SWDApplication.instance.tempDataSystem.callSubmitRoleInfo("createRole");
			}

			// for 国盘sdk
			if (SWDApplication.instance.sdkType == ENUM_SDKType.ENUM_SDKType_guopan)
			{
				SWDApplication.instance.tempDataSystem.callSubmitRoleInfo("102");
			}
		}
		else
		{
			SWDApplication.UniDebug("Create Role Fail : " + _data.Result);
		}
	}

	/// =============================================================================================================================
	public static void Entertain(int roleID)
	{
		PacketID packetID = PacketID.ENUM_JSONPG_CtoM_Entertain;

		if (!CheckPacketUnlockTime(packetID))
			return;

		// Create JSON data
		JSONPG_CtoM_Entertain postdata = new JSONPG_CtoM_Entertain((int)packetID, SWDApplication.instance.gsScript.GetRID(), SWDApplication.instance.gsScript.GetSID(), SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp());
		postdata.iTargetRoleID = roleID;

		// Send JSON data
		SWDApplication.instance.mainServerService.send(postdata);
	}

	/// <summary>
	/// Only SetBase runs, so no client state changes on this reply.
	/// </summary>
	void _JSONPG_MtoC_EntertainResult(object data)
	{
		JSONPG_MtoC_EntertainResult _data = data as JSONPG_MtoC_EntertainResult;
		_data.SetBase(true, 0);
	}
	/// =============================================================================================================================
	/// GM
	/// =============================================================================================================================
	public static void GMCommand(string command)
	{
		PacketID packetID = PacketID.ENUM_JSONPG_CtoM_GMCommand;


		if (!CheckPacketUnlockTime(packetID))
			return;

		// Create JSON data
		JSONPG_CtoM_GMCommand postdata = new JSONPG_CtoM_GMCommand((int)packetID, SWDApplication.instance.gsScript.GetRID(), SWDApplication.instance.gsScript.GetSID(), SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp());
		postdata.Command = command;
		SWDApplication.UniDebug("Send GMCommand " + command);

		SWDApplication.instance.mainServerService.send(postdata);
	}

	/// <summary>
	/// The reply text goes to every UI_GMInput under the GMTool object, including GMTool itself,
	/// since GetComponentsInChildren also returns the root's Transform. GameObject.Find matches
	/// only an active object named GMTool and returns null when there is none, so this handler
	/// needs that tool present.
	/// </summary>
	void _JSONPG_MtoC_GMCommandResult(object data)
	{
		JSONPG_MtoC_GMCommandResult _data = data as JSONPG_MtoC_GMCommandResult;
		_data.SetBase(true, 0);

		UnityEngine.Transform[] _target = UnityEngine.GameObject.Find("GMTool").GetComponentsInChildren<UnityEngine.Transform>();
		foreach (UnityEngine.Transform child in _target)
		{
			UI_GMInput _CLuaGMInput = child.GetComponent<UI_GMInput>();
			if (_CLuaGMInput != null)
			{
				_CLuaGMInput.AddSystemMsgtoList(_data.strMsg);
			}
		}

		SWDApplication.UniDebug(_data.Result + " " + _data.strMsg);
	}
    /// =============================================================================================================================
    public static void ResetGifts()
    {
        PacketID packetID = PacketID.ENUM_JSONPG_CtoM_ResetGifts;


        if (!CheckPacketUnlockTime(packetID))
            return;

        // Create JSON data
        JSONPG_CtoM_ResetGifts postdata = new JSONPG_CtoM_ResetGifts((int)packetID, SWDApplication.instance.gsScript.GetRID(), SWDApplication.instance.gsScript.GetSID(), SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp());

        // Send JSON data
        SWDApplication.instance.mainServerService.send(postdata);
    }

    void _JSONPG_MtoC_ResetGiftsResult(object data)
    {
        JSONPG_MtoC_ResetGiftsResult _data = data as JSONPG_MtoC_ResetGiftsResult;
        _data.SetBase(true, 0);

        // Result codes not listed here are ignored, and no window appears.
        switch ((ENUM_ClientPacketResult)_data.Result)
        {
            case ENUM_ClientPacketResult.ENUM_ClientPacketResult_Success:
                // The talent panel is refreshed through UI_RoleStatusSwitch.instance, which must
                // exist. The talent-up window appears only when iAddAppendGifts is positive.
                UI_RoleStatusSwitch.instance.uiTalent.SetRoleTalent();
                if (_data.iAddAppendGifts > 0)
                {
                    SWDApplication.instance.ShowConfirmWindow(ConfirmWindowType.RoleStatus_TalentUp);
                }

                // 洗加
                if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData.ContainsKey(114))
                {
                    // Quest 114 is set to Accomplish only when the player already has it in
                    // sQuestData.
                    JsonSlot_Quest.SetQuest(114, ENUM_SetQuestStage.ENUM_SetQuestStage_Accomplish);
                }
                break;
            case ENUM_ClientPacketResult.ENUM_ResetGiftsResult_Fail:
                SWDApplication.instance.ShowConfirmWindow(ConfirmWindowType.RoleStatus_TalentResetFail);
                break;
            case ENUM_ClientPacketResult.ENUM_ResetGiftsResult_LackOfDiamond:
                SWDApplication.instance.ShowConfirmWindow(ConfirmWindowType.RoleStatus_TalentResetFail_Diamond);
                break;
        }
    }

    /// =============================================================================================================================
    public static void BuySavvyExp(ENUM_SavvyType emType, int iCostDiamond)
    {
        PacketID packetID = PacketID.ENUM_JSONPG_CtoM_BuySavvyExp;


        if (!CheckPacketUnlockTime(packetID))
            return;

        // Create JSON data
        JSONPG_CtoM_BuySavvyExp postdata = new JSONPG_CtoM_BuySavvyExp((int)packetID, SWDApplication.instance.gsScript.GetRID(), SWDApplication.instance.gsScript.GetSID(), SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp());
        postdata.emType = emType;
        postdata.iCostDiamond = iCostDiamond;

        // Send JSON data
        SWDApplication.instance.mainServerService.send(postdata);
    }

    void _JSONPG_MtoC_BuySavvyExpResult(object data)
    {
        JSONPG_MtoC_BuySavvyExpResult _data = data as JSONPG_MtoC_BuySavvyExpResult;
        _data.SetBase(true, 0);

        // CostDiamond and Fail show the same SavvyUpFail window; codes not listed show nothing.
        switch ((ENUM_ClientPacketResult)_data.Result)
        {
            case ENUM_ClientPacketResult.ENUM_ClientPacketResult_Success:
                // The savvy panel is rebuilt with its current choosedAdd selection.
                UI_RoleStatusSwitch.instance.uiSavvy.ResetSavvyUI(UI_RoleStatusSwitch.instance.uiSavvy.choosedAdd);
                break;
            case ENUM_ClientPacketResult.ENUM_BuySavvyExpResult_Fail:
                SWDApplication.instance.ShowConfirmWindow(ConfirmWindowType.RoleStatus_SavvyUpFail);
                break;
            case ENUM_ClientPacketResult.ENUM_BuySavvyExpResult_LackOfDiamond:
                SWDApplication.instance.ShowConfirmWindow(ConfirmWindowType.RoleStatus_SavvyUpFail_Diamond);
                break;
            case ENUM_ClientPacketResult.ENUM_BuySavvyExpResult_CostDiamond:
                SWDApplication.instance.ShowConfirmWindow(ConfirmWindowType.RoleStatus_SavvyUpFail);
                break;
            case ENUM_ClientPacketResult.ENUM_BuySavvyExpResult_Top:
                SWDApplication.instance.ShowConfirmWindow(ConfirmWindowType.RoleStatus_SavvyUpFail_Full);
                break;
        }
    }

    /// =============================================================================================================================
    public static void CGMemoriesUnlock(int iDBFID)
    {
        PacketID packetID = PacketID.ENUM_JSONPG_CtoM_CGMemoriesUnlock;


        if (!CheckPacketUnlockTime(packetID))
            return;

        // Create JSON data
        JSONPG_CtoM_CGMemoriesUnlock postdata = new JSONPG_CtoM_CGMemoriesUnlock((int)packetID, SWDApplication.instance.gsScript.GetRID(), SWDApplication.instance.gsScript.GetSID(), SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp());
        postdata.iDBFID = iDBFID;

        // Send JSON data
        SWDApplication.instance.mainServerService.send(postdata);
    }

    void _JSONPG_MtoC_CGMemoriesUnlockResult(object data)
    {
        JSONPG_MtoC_CGMemoriesUnlockResult _data = data as JSONPG_MtoC_CGMemoriesUnlockResult;
        _data.SetBase(true, 0);

        // Only Result 0 is handled: the memories list is refreshed, then sentence 14102 is shown,
        // and failures show nothing.
        if (_data.Result == 0)
        {
			SWDApplication.instance.cgmemoriesSystem.RefreshCGMmeoriesList();
			SWDApplication.instance.ShowConfirmWindow(SentenceManager.GetSystemSentence(14102));
        }
    }

	/// =============================================================================================================================
	public static void Ping(string strSerial)
	{
		PacketID packetID = PacketID.ENUM_JSONPG_CtoM_Ping;


		if (!CheckPacketUnlockTime(packetID))
			return;

		// Create JSON data
		JSONPG_CtoM_Ping postdata = new JSONPG_CtoM_Ping((int)packetID, SWDApplication.instance.gsScript.GetRID(), SWDApplication.instance.gsScript.GetSID(), SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp());
		postdata.strSerial = strSerial;

		// Send JSON data
		SWDApplication.instance.mainServerService.send(postdata);
	}

	void _JSONPG_MtoC_PingResult(object data)
	{
		JSONPG_MtoC_PingResult _data = data as JSONPG_MtoC_PingResult;
		_data.SetBase(true, 0);

		// The serial sent by Ping comes back in the reply and is passed unchanged to
		// roleSystem.MainServerPingResult.
		SWDApplication.instance.roleSystem.MainServerPingResult(_data.strSerial);
	}

	/// =============================================================================================================================
	public static void ADNotice(ENUM_DeviceType emDeviceType, string strIdfa, string strMac, string strImei)
	{
		PacketID packetID = PacketID.ENUM_JSONPG_CtoM_ADNotice;


		if (!CheckPacketUnlockTime(packetID))
			return;

		// Create JSON data
		JSONPG_CtoM_ADNotice postdata = new JSONPG_CtoM_ADNotice((int)packetID, SWDApplication.instance.gsScript.GetRID(), SWDApplication.instance.gsScript.GetSID(), SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp());
		postdata.emDeviceType = emDeviceType;
		postdata.strIdfa = strIdfa;
		postdata.strMac = strMac;
		postdata.strImei = strImei;
		// All three identifiers are written to the Unity log before sending.
		UnityEngine.Debug.Log("IDFA : " + strIdfa + "; MAC : " + strMac + "; IMEI : " + strImei);

		// Send JSON data
		SWDApplication.instance.mainServerService.send(postdata);
	}

	/// <summary>
	/// Only SetBase runs, so no client state changes on this reply.
	/// </summary>
	void _JSONPG_MtoC_ADNoticeResult(object data)
	{
		JSONPG_MtoC_ADNoticeResult _data = data as JSONPG_MtoC_ADNoticeResult;
		_data.SetBase(true, 0);
	}
}
