/*
 * Exchanges message board packets through chatServerService and passes replies on to
 * messageBoardSystem, the role system or the chat room UI. initServerHandler binds seven request
 * IDs with their numbers and nine reply IDs to their types and handlers. Each static sender checks
 * CheckPacketUnlockTime and then builds the request from the packet ID, the RID, the star agency
 * value and the message board password. It sets its fields and sends. Most handlers call
 * SetBase(false, 0), where the battle handlers pass true. Several handlers forward data without
 * checking Result.
 */
using UnityEngine;

public class JsonSlot_MessageBoard : BaseHandler
    {
        public JsonSlot_MessageBoard(SWDApplication gameApplication, SWDApplication.RegisterServerListenerType registerServerListenerType) : base(gameApplication, registerServerListenerType)
        {

        }

        /// <summary>
        /// Send and UI-change requests register 500 and earlier-message requests register 3000.
        /// Dirty-message and ping requests register 0, and the two file checks register -1.
        /// </summary>
        protected override void initServerHandler()
        {
            registerServerSender(PacketID.ENUM_JSONPG_CtoCH_SendMessage, 500);
            registerServerSender(PacketID.ENUM_JSONPG_CtoCH_ChangeMessageUI, 500);
            registerServerSender(PacketID.ENUM_JSONPG_CtoCH_PreviousMessage, 3000);
            registerServerSender(PacketID.ENUM_JSONPG_CtoCH_DirtyPreviousMessage, 0);
            registerServerSender(PacketID.ENUM_JSONPG_CtoCH_Ping, 0);
            registerServerSender(PacketID.ENUM_JSONPG_CtoCH_CheckDbfCount, -1);
            registerServerSender(PacketID.ENUM_JSONPG_CtoCH_CheckDbfDetail, -1);

            registerServerListener(PacketID.ENUM_JSONPG_CHtoC_SyncMessage, typeof(JSONPG_CHtoC_SyncMessage), _JSONPG_CHtoC_SyncMessage);
            registerServerListener(PacketID.ENUM_JSONPG_CHtoC_ConnectionsFull, typeof(JSONPG_CHtoC_ConnectionsFull), _JSONPG_CHtoC_ConnectionsFull);
            registerServerListener(PacketID.ENUM_JSONPG_CHtoC_SendMessageResult, typeof(JSONPG_CHtoC_SendMessageResult), _JSONPG_CHtoC_SendMessageResult);
            registerServerListener(PacketID.ENUM_JSONPG_CHtoC_ChangeMessageUIResult, typeof(JSONPG_CHtoC_ChangeMessageUIResult), _JSONPG_CHtoC_ChangeMessageUIResult);
            registerServerListener(PacketID.ENUM_JSONPG_CHtoC_PreviousMessageResult, typeof(JSONPG_CHtoC_PreviousMessageResult), _JSONPG_CHtoC_PreviousMessageResult);
            registerServerListener(PacketID.ENUM_JSONPG_CHtoC_DirtyPreviousMessageResult, typeof(JSONPG_CHtoC_DirtyPreviousMessageResult), _JSONPG_CHtoC_DirtyPreviousMessageResult);
            registerServerListener(PacketID.ENUM_JSONPG_CHtoC_PingResult, typeof(JSONPG_CHtoC_PingResult), _JSONPG_CHtoC_PingResult);
            registerServerListener(PacketID.ENUM_JSONPG_CHtoC_CheckDbfCountResult, typeof(JSONPG_CHtoC_CheckDbfCountResult), _JSONPG_CHtoC_CheckDbfCountResult);
            registerServerListener(PacketID.ENUM_JSONPG_CHtoC_CheckDbfDetailResult, typeof(JSONPG_CHtoC_CheckDbfDetailResult), _JSONPG_CHtoC_CheckDbfDetailResult);
        }

        /// <summary>
        /// On Result 0, the ID, role, name, portrait, text and time are copied into S_MessagesData.
        /// Type, target and event time go to SyncMessage as separate arguments, and the ID is
        /// passed both inside the record and beside it.
        /// </summary>
        private void _JSONPG_CHtoC_SyncMessage(object data)
        {
            JSONPG_CHtoC_SyncMessage v = data as JSONPG_CHtoC_SyncMessage;
            v.SetBase(false, 0);

            if (v.Result == 0)
            {
                S_MessagesData newData = new S_MessagesData();
                newData.ui64ID = v.ui64ID;
                newData.iRoleID = v.iRoleID;
                newData.strRoleName = v.strRoleName;
                newData.iPortrait = v.iPortrait;
                newData.strContents = v.strContents;
                newData.strTime = v.strTime;

                SWDApplication.instance.messageBoardSystem.SyncMessage(v.emMsgType, v.ui64ID, newData, v.iTargetID, v.iEventTime);
            }
        }

        /// <summary>
        /// This handler calls no SetBase and checks no Result, so receiving the packet alone shows
        /// system sentence 1018 and then disconnects the chat server.
        /// </summary>
        private void _JSONPG_CHtoC_ConnectionsFull(object data)
        {
            JSONPG_CHtoC_ConnectionsFull v = data as JSONPG_CHtoC_ConnectionsFull;

            SWDApplication.instance.ShowConfirmWindow(SentenceManager.GetSystemSentence(1018));
            SWDApplication.instance.DisconnectChatServer();
        }

        /// <summary>
        /// Sends a message to the chat server; the seven arguments map one-to-one onto the request
        /// fields.
        /// </summary>
        public static void SendMessage(ENUM_MessageBoardMsg msgType, int roleID, string roleName, int portrait, string contents, int targetID, string targetName)
        {
            PacketID id = PacketID.ENUM_JSONPG_CtoCH_SendMessage;
            if (!CheckPacketUnlockTime(id))
                return;

            // Unlike the battle requests, the third and fourth base arguments here are the star
            // agency value and the message board password, not the SID and the role timestamp.
            JSONPG_CtoCH_SendMessage v = new JSONPG_CtoCH_SendMessage(System.Convert.ToInt32(id), SWDApplication.instance.gsScript.GetRID(), SWDApplication.instance.roleSystem.GetStarAgency(), SWDApplication.instance.tempDataSystem.GetMessageBoardPassword());

            v.emMsgType = msgType;
            v.iRoleID = roleID;
            v.strRoleName = roleName;
            v.iPortrait = portrait;
            v.strContents = contents;
            v.iTargetID = targetID;
            v.strTargetName = targetName;

            SWDApplication.instance.chatServerService.send(v);
        }

        private void _JSONPG_CHtoC_SendMessageResult(object data)
        {
            JSONPG_CHtoC_SendMessageResult v = data as JSONPG_CHtoC_SendMessageResult;
            v.SetBase(false, 0);

            if (v.Result == 0)
            {
                // Only a successful reply clears the chat room input; a failed reply leaves the
                // input untouched here.
                UI_ChatRoom.instance.ClearInput();
            }
        }

        /// <summary>
        /// Asks to switch the message board UI; maxID is a long but travels as text.
        /// </summary>
        public static void ChangeMessageUI(ENUM_MessageBoardUI emUIType, long maxID, int targetID)
        {
            PacketID id = PacketID.ENUM_JSONPG_CtoCH_ChangeMessageUI;
            if (!CheckPacketUnlockTime(id))
                return;

            JSONPG_CtoCH_ChangeMessageUI v = new JSONPG_CtoCH_ChangeMessageUI(System.Convert.ToInt32(id), SWDApplication.instance.gsScript.GetRID(), SWDApplication.instance.roleSystem.GetStarAgency(), SWDApplication.instance.tempDataSystem.GetMessageBoardPassword());

            v.emUIType = emUIType;
            // Concatenating with string.Empty formats the long in decimal, so 1234567890123
            // becomes "1234567890123".
            v.ui64MaxID = string.Empty + maxID;
            v.iTargetID = targetID;

            SWDApplication.instance.chatServerService.send(v);
        }

        private void _JSONPG_CHtoC_ChangeMessageUIResult(object data)
        {
            JSONPG_CHtoC_ChangeMessageUIResult v = data as JSONPG_CHtoC_ChangeMessageUIResult;
            v.SetBase(false, 0);

            if (v.Result == 0)
            {
                // Any nonzero iRemoveAllMessages becomes true: 0 gives false, while 1 or 2 give
                // true.
                SWDApplication.instance.messageBoardSystem.ChangeMessageUIResult(v.emUIType, v.iTargetID, ((v.iRemoveAllMessages == 0) ? false : true));
            }
        }

        /// <summary>
        /// Asks for earlier messages of one type for a target; oldestID is turned into decimal text
        /// the same way as maxID.
        /// </summary>
        public static void PreviousMessage(ENUM_MessageBoardMsg emMsgType, long oldestID, int targetID)
        {
            PacketID id = PacketID.ENUM_JSONPG_CtoCH_PreviousMessage;
            if (!CheckPacketUnlockTime(id))
                return;

            JSONPG_CtoCH_PreviousMessage v = new JSONPG_CtoCH_PreviousMessage(System.Convert.ToInt32(id), SWDApplication.instance.gsScript.GetRID(), SWDApplication.instance.roleSystem.GetStarAgency(), SWDApplication.instance.tempDataSystem.GetMessageBoardPassword());

            v.emMsgType = emMsgType;
            v.ui64OldestID = string.Empty + oldestID;
            v.iTargetID = targetID;

            SWDApplication.instance.chatServerService.send(v);
        }

        private void _JSONPG_CHtoC_PreviousMessageResult(object data)
        {
            JSONPG_CHtoC_PreviousMessageResult v = data as JSONPG_CHtoC_PreviousMessageResult;
            v.SetBase(false, 0);

            if (v.Result == 0)
            {
                // Success only notifies messageBoardSystem, since the reply has no fields of its
                // own.
                SWDApplication.instance.messageBoardSystem.PreviousMessageResult();
            }
        }

        /// <summary>
        /// Sends only the target ID; its reply triggers no further call here.
        /// </summary>
        public static void DirtyPreviousMessage(int targetID)
        {
            PacketID id = PacketID.ENUM_JSONPG_CtoCH_DirtyPreviousMessage;
            if (!CheckPacketUnlockTime(id))
                return;

            JSONPG_CtoCH_DirtyPreviousMessage v = new JSONPG_CtoCH_DirtyPreviousMessage(System.Convert.ToInt32(id), SWDApplication.instance.gsScript.GetRID(), SWDApplication.instance.roleSystem.GetStarAgency(), SWDApplication.instance.tempDataSystem.GetMessageBoardPassword());

            v.iTargetID = targetID;

            SWDApplication.instance.chatServerService.send(v);
        }

        private void _JSONPG_CHtoC_DirtyPreviousMessageResult(object data)
        {
            JSONPG_CHtoC_DirtyPreviousMessageResult v = data as JSONPG_CHtoC_DirtyPreviousMessageResult;
            v.SetBase(false, 0);

            if (v.Result == 0)
            {

            }
        }

        /// <summary>
        /// Pings the chat server with a serial string chosen by the caller.
        /// </summary>
        public static void Ping(string strSerial)
        {
            PacketID id = PacketID.ENUM_JSONPG_CtoCH_Ping;
            if (!CheckPacketUnlockTime(id))
                return;

            JSONPG_CtoCH_Ping v = new JSONPG_CtoCH_Ping(System.Convert.ToInt32(id), SWDApplication.instance.gsScript.GetRID(), SWDApplication.instance.roleSystem.GetStarAgency(), SWDApplication.instance.tempDataSystem.GetMessageBoardPassword());

            v.strSerial = strSerial;

            SWDApplication.instance.chatServerService.send(v);
        }

        private void _JSONPG_CHtoC_PingResult(object data)
        {
            JSONPG_CHtoC_PingResult v = data as JSONPG_CHtoC_PingResult;
            v.SetBase(false, 0);

            // Result is not checked: the returned serial goes to roleSystem.ChatServerPingResult
            // whatever Result holds.
            SWDApplication.instance.roleSystem.ChatServerPingResult(v.strSerial);
        }

        /// <summary>
        /// Sends a file name and the client's count; like CheckDbfDetail, this packet is registered
        /// with -1.
        /// </summary>
        public static void CheckDbfCount(string strFileName, int iClientCount)
        {
            PacketID id = PacketID.ENUM_JSONPG_CtoCH_CheckDbfCount;
            if (!CheckPacketUnlockTime(id))
                return;

            JSONPG_CtoCH_CheckDbfCount v = new JSONPG_CtoCH_CheckDbfCount(System.Convert.ToInt32(id), SWDApplication.instance.gsScript.GetRID(), SWDApplication.instance.roleSystem.GetStarAgency(), SWDApplication.instance.tempDataSystem.GetMessageBoardPassword());
            v.strFileName = strFileName;
            v.iClientCount = iClientCount;

            SWDApplication.instance.chatServerService.send(v);
        }

        private void _JSONPG_CHtoC_CheckDbfCountResult(object data)
        {
            JSONPG_CHtoC_CheckDbfCountResult v = data as JSONPG_CHtoC_CheckDbfCountResult;
            v.SetBase(false, 0);
            
            // Forwards the file name, client count and server count to messageBoardSystem without
            // checking Result, so any comparison is left to that system.
            SWDApplication.instance.messageBoardSystem.CheckDbfCountResult(v.strFileName, v.iClientCount, v.iServerCount);
        }

        /// <summary>
        /// Sends a file name, an iGUID and a JSON text line exactly as given.
        /// </summary>
        public static void CheckDbfDetail(string strFileName, int iGUID, string strJsonCodeLine)
        {
            PacketID id = PacketID.ENUM_JSONPG_CtoCH_CheckDbfDetail;
            if (!CheckPacketUnlockTime(id))
                return;

            JSONPG_CtoCH_CheckDbfDetail v = new JSONPG_CtoCH_CheckDbfDetail(System.Convert.ToInt32(id), SWDApplication.instance.gsScript.GetRID(), SWDApplication.instance.roleSystem.GetStarAgency(), SWDApplication.instance.tempDataSystem.GetMessageBoardPassword());
            v.strFileName = strFileName;
            v.iGUID = iGUID;
            v.strJsonCodeLine = strJsonCodeLine;

            SWDApplication.instance.chatServerService.send(v);
        }

        private void _JSONPG_CHtoC_CheckDbfDetailResult(object data)
        {
            JSONPG_CHtoC_CheckDbfDetailResult v = data as JSONPG_CHtoC_CheckDbfDetailResult;
            v.SetBase(false, 0);
            
            // Forwards the file name with iDiffGUID and iDiffPos, again without checking Result.
            SWDApplication.instance.messageBoardSystem.CheckDbfDetailResult(v.strFileName, v.iDiffGUID, v.iDiffPos);
        }
    }
