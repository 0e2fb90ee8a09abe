/// <summary>
/// Defines the request and reply payloads for triggering a close-up and taking its pictures, and
/// the handler that sends them to the main server and applies the replies. A successful trigger
/// reply records the close-up ID and the matching short-message ID on closeUpSystem, then raises
/// CloseUpEvent. A successful pictures reply marks AcceptPhotoSuccess, deletes the short message
/// whose ID the trigger reply stored, and clears that ID. Both senders drop the request silently
/// when CheckPacketUnlockTime refuses.
/// </summary>
public class JSONPG_CtoM_TriggerCloseUp : JSONPG_RequestBase
{
	public int iCloseUpDBFID;

	public JSONPG_CtoM_TriggerCloseUp(int setPKID, int setRID, int setSID, int setTS) :
		base(setPKID, setRID, setSID, setTS)
	{
	}
}
public class JSONPG_MtoC_TriggerCloseUpResult : JSONPG_ResultBase
{
	public int iCloseUpDBFID;
}

public class JSONPG_CtoM_TakePictures : JSONPG_RequestBase
{
	public int iCloseUpDBFID;
	public int iPoser;

	public JSONPG_CtoM_TakePictures(int setPKID, int setRID, int setSID, int setTS) :
		base(setPKID, setRID, setSID, setTS)
	{
	}
}
public class JSONPG_MtoC_TakePicturesResult : JSONPG_ResultBase
{
	public int iCloseUpDBFID;
}

public class JsonSlot_CloseUp : BaseHandler
{
	public JsonSlot_CloseUp(SWDApplication gameApplication, SWDApplication.RegisterServerListenerType registerServerListenerType) : base(gameApplication, registerServerListenerType)
	{
	}

	// Register Packet
	protected override void initServerHandler()
	{
		// 初始化 要送出的Server封包
		registerServerSender(PacketID.ENUM_JSONPG_CtoM_TriggerCloseUp, 0);
		registerServerSender(PacketID.ENUM_JSONPG_CtoM_TakePictures, 0);

		// 初始化 要收到的Server封包
		// 並註冊 當收到該封包時要呼叫的Func
		registerServerListener(PacketID.ENUM_JSONPG_MtoC_TriggerCloseUpResult, typeof(JSONPG_MtoC_TriggerCloseUpResult), _JSONPG_MtoC_TriggerCloseUpResult);
		registerServerListener(PacketID.ENUM_JSONPG_MtoC_TakePicturesResult, typeof(JSONPG_MtoC_TakePicturesResult), _JSONPG_MtoC_TakePicturesResult);
	}

	// All SEND TO SERVER FUNC START FROM HERE! ~~~~~~ 
	public static void TriggerCloseUp(int iCloseUpDBFID)
	{
		PacketID packetID = PacketID.ENUM_JSONPG_CtoM_TriggerCloseUp;
		if (!CheckPacketUnlockTime(packetID))
			return;

		// Create JSON data
		JSONPG_CtoM_TriggerCloseUp postdata = new JSONPG_CtoM_TriggerCloseUp((int)packetID, SWDApplication.instance.gsScript.GetRID(), SWDApplication.instance.gsScript.GetSID(), SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp());
		postdata.iCloseUpDBFID = iCloseUpDBFID;
		// Send JSON data
		SWDApplication.instance.mainServerService.send(postdata);
	}
	void _JSONPG_MtoC_TriggerCloseUpResult(object data)
	{
		JSONPG_MtoC_TriggerCloseUpResult _data = data as JSONPG_MtoC_TriggerCloseUpResult;
		_data.SetBase(true, 0);

		// We can get postdata.Result == 0 ~~~~~~
		if (_data.Result == 0)
		{
			// When the ID has no entry in CloseUpDB, nothing is recorded, but the warning log
			// still runs.
			S_CloseUp_Tmp _CloseUpItem = GameDataDB.CloseUpDB.GetData(_data.iCloseUpDBFID);
			if (_CloseUpItem != null)
			{
				SWDApplication.instance.closeUpSystem.CloseUpGUID = _data.iCloseUpDBFID;
				// The scan keeps the SMID of the last close-up short message whose iDBFID matches;
				// with no match, CloseUpSMID keeps its earlier value.
				foreach (System.Collections.Generic.KeyValuePair<int, S_ShortMessage> _message in SWDApplication.instance.roleSystem.m_PlayerRoleData.sShortMessage)
				{
					if (_message.Value.emType == ENUM_ShortMessageType.ENUM_ShortMessageType_CloseUp && _message.Value.iDBFID == _data.iCloseUpDBFID)
						SWDApplication.instance.closeUpSystem.CloseUpSMID = _message.Value.iSMID;
				}
				SWDApplication.instance.closeUpSystem.CloseUpEvent = true;
			}
			UnityEngine.Debug.LogWarning("---------TriggerCloseUpResult-----------" + _data.iCloseUpDBFID);
		}

	}

	public static void TakePictures(int iCloseUpDBFID, int iPoser)
	{
		PacketID packetID = PacketID.ENUM_JSONPG_CtoM_TakePictures;
		if (!CheckPacketUnlockTime(packetID))
			return;

		// Create JSON data
		JSONPG_CtoM_TakePictures postdata = new JSONPG_CtoM_TakePictures((int)packetID, SWDApplication.instance.gsScript.GetRID(), SWDApplication.instance.gsScript.GetSID(), SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp());
		postdata.iCloseUpDBFID = iCloseUpDBFID;
		postdata.iPoser = iPoser;
		// Send JSON data
		SWDApplication.instance.mainServerService.send(postdata);
	}
	void _JSONPG_MtoC_TakePicturesResult(object data)
	{
		JSONPG_MtoC_TakePicturesResult _data = data as JSONPG_MtoC_TakePicturesResult;
		_data.SetBase(true, 0);

		// We can get postdata.Result == 0 ~~~~~~
		if (_data.Result == 0)
		{
			S_CloseUp_Tmp _CloseUpItem = GameDataDB.CloseUpDB.GetData(_data.iCloseUpDBFID);
			if (_CloseUpItem != null)
			{
				//把短訊置換掉，進遊戲畫面
				SWDApplication.instance.closeUpSystem.AcceptPhotoSuccess = true;
			}
			// The short message is deleted and CloseUpSMID reset to 0 whether or not the CloseUpDB
			// lookup found the ID, so this runs on every Result 0.
			JsonSlot_Event.DelShortMessage(SWDApplication.instance.closeUpSystem.CloseUpSMID);
			SWDApplication.instance.closeUpSystem.CloseUpSMID = 0;
			UnityEngine.Debug.LogWarning("---------TakePicturesResult-----------" + _data.iCloseUpDBFID + "\n DelShortMessage : " + SWDApplication.instance.closeUpSystem.CloseUpSMID);
		}

	}
}
