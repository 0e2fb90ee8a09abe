// Stand-in for the game's servers (version, gateway, main and chat), listening on 127.0.0.1 only.
// It speaks GameFramework.ServerConnection's frames ([uint16 length][int32 type][body], type 12 in,
// 11 out) with LitJson bodies through the client's PacketCodec and packet classes. Every request is
// answered with its result packet (the PacketID named like the request with "Result", Result 0,
// fields of the same name copied from the request). Accounts and roles are kept in memory. After
// Login it sends the stored role as the role-sync pushes: its base data (with its caps and reset
// caps from the shipped RoleLevel row of its level and VipLevel row of its VIP level, full AP, its
// worn title and title levels, its wardrobe storage unlock and usable counts and its worn storage
// slots, its free gig takes and item mall items bought), its wardrobe storage slots up to its caps
// (their last stored wear and name), salon looks, room furniture, arena data and kept quests, then
// SyncFinish; a new role's first quest (its main quest) follows it. Before SyncFinish go its
// achievements too (a new role's rank in progress), its clothes, whose count the base data carries,
// its items and its unclaimed reward mail.
// It computes no game rules, and payments stay unpaid. Where a job's success needs more than the
// copied fields, the partial files GameServerHost.Career, .Commerce, .Activity and .Social fill
// what the client's handler reads and first send the role-sync pushes that carry the change asked
// for, drawing only from the shipped table rows (the settings' dbfPath).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using LitJson;

namespace GameServer
{
    public partial class GameServerHost
    {
        class Role
        {
            public int iRoleID;
            public int iRolePassword;
            public string strAccountID;
            public string strRoleName;
            public int[] sClothesDBFID;
            public int iHairColor;
            public int iBirthdayM;
            public int iBirthdayD;
            public int emBloodType;
            public int iBanRoleTime;
            // The role's item counts by item id, as the commerce answers keep them.
            public Dictionary<int, int> items = new Dictionary<int, int>();
            // The drawing boxes' prize points and next free draw, as the drawing box answers keep them.
            public int iTotalPrizePoint;
            public Dictionary<int, DateTime> drawingBoxFreeAt = new Dictionary<int, DateTime>();
            public CommerceRole commerce = new CommerceRole();
            public int iPortrait;
            public uint[] sPortraitFlag = new uint[2];
            public int emClothesImage;
            public ActivityRole activity = new ActivityRole();
            public CareerRole career = new CareerRole();
            public SocialRole social = new SocialRole();
            public int iLevel = 1;
            public int iVipLevel;
            public int iTitle;
            public int iRoomLevel;
            public int[] sWearID = new int[0];
            public int[] sSalonID { get { return sClothesDBFID; } }
            public int[] sFurnitureData = new int[10];
        }

        class Client
        {
            public TcpClient tcp;
            public string service;
        }

        const int PK_C_TO_S = 12;
        const int PK_S_TO_C = 11;

        static readonly MethodInfo toObject = typeof(JsonMapper).GetMethods()
            .First(m => m.Name == "ToObject" && m.IsGenericMethod && m.GetParameters()[0].ParameterType == typeof(string));

        readonly object sync = new object();
        readonly List<TcpListener> listeners = new List<TcpListener>();
        readonly List<Client> clients = new List<Client>();
        readonly Dictionary<string, Role> accounts = new Dictionary<string, Role>();
        readonly Dictionary<int, Role> roles = new Dictionary<int, Role>();
        readonly Random random = new Random();
        GameServerSettings settings;
        int nextID = 1;

        public void Start(GameServerSettings settings)
        {
            // Port 0 takes a free port; the settings then hold the ports in use.
            this.settings = settings;
            settings.versionPort = Listen("version", settings.versionPort);
            settings.gatewayPort = Listen("gateway", settings.gatewayPort);
            settings.mainPort = Listen("main", settings.mainPort);
            settings.chatPort = Listen("chat", settings.chatPort);
        }

        public void Stop()
        {
            lock (sync)
            {
                foreach (TcpListener listener in listeners)
                    listener.Stop();
                foreach (Client client in clients)
                    client.tcp.Close();
                listeners.Clear();
                clients.Clear();
            }
        }

        /// <summary>
        /// Bars the stored role of that name from logging in for the given seconds (Login answers
        /// 21107); false when no such role is stored.
        /// </summary>
        public bool BanRole(string roleName, int seconds)
        {
            lock (sync)
            {
                foreach (Role role in roles.Values)
                {
                    if (role.strRoleName == roleName)
                    {
                        role.iBanRoleTime = seconds;
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Stores a role of another account, as another player's creating it would, with its salon
        /// looks, hair colour and worn clothes (none when not given); returns its id.
        /// </summary>
        public int StoreRole(string roleName, int[] clothes, int hairColor, int[] wear = null)
        {
            lock (sync)
            {
                Role role = new Role();
                role.iRoleID = nextID++;
                role.iRolePassword = random.Next(1, int.MaxValue);
                role.strRoleName = roleName;
                role.sClothesDBFID = clothes;
                role.iHairColor = hairColor;
                if (wear != null)
                    role.sWearID = wear;
                roles[role.iRoleID] = role;
                return role.iRoleID;
            }
        }

        /// <summary>The clients the named service has accepted so far and still serves.</summary>
        public int ClientCount(string service)
        {
            lock (sync)
                return clients.Count(c => c.service == service);
        }

        /// <summary>
        /// Sends a packet the server pushes on its own (a role-sync push, or a result carrying an
        /// error code) to every client connected to the named service ("main", "chat", "version").
        /// </summary>
        public void Push(string service, JSONPG_ResultBase packet)
        {
            lock (sync)
                foreach (Client client in clients.Where(c => c.service == service))
                    Send(client, packet);
        }

        int Listen(string service, int port)
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            listeners.Add(listener);
            new Thread(() => Accept(listener, service)) { IsBackground = true }.Start();
            return ((IPEndPoint)listener.LocalEndpoint).Port;
        }

        void Accept(TcpListener listener, string service)
        {
            while (true)
            {
                TcpClient tcp;
                try { tcp = listener.AcceptTcpClient(); }
                catch (SocketException) { return; }
                catch (ObjectDisposedException) { return; }
                catch (InvalidOperationException) { return; }

                Client client = new Client { tcp = tcp, service = service };
                lock (sync)
                {
                    clients.Add(client);
                    // A full gateway tells the client so and serves it no further.
                    if (service == "gateway" && clients.Count(c => c.service == "gateway") > settings.gatewayCapacity)
                    {
                        Send(client, new JSONPG_GtoC_ConnectionsFull { PKID = (int)PacketID.ENUM_JSONPG_GtoC_ConnectionsFull });
                        continue;
                    }
                    if (service == "chat" && settings.chatFull)
                    {
                        Send(client, new JSONPG_CHtoC_ConnectionsFull { PKID = (int)PacketID.ENUM_JSONPG_CHtoC_ConnectionsFull });
                        continue;
                    }
                }
                new Thread(() => Read(client)) { IsBackground = true }.Start();
            }
        }

        void Read(Client client)
        {
            try
            {
                NetworkStream stream = client.tcp.GetStream();
                byte[] head = new byte[6];
                while (ReadFull(stream, head))
                {
                    byte[] body = new byte[BitConverter.ToUInt16(head, 0) - 4];
                    if (!ReadFull(stream, body))
                        break;
                    if (BitConverter.ToInt32(head, 2) != PK_C_TO_S)
                        continue;
                    byte[] plain = new byte[ushort.MaxValue];
                    int length = PacketCodec._Decode_FromServer(body.Length, body, plain);
                    JsonData request = JsonMapper.ToObject(Encoding.UTF8.GetString(plain, 0, length));
                    lock (sync)
                        Dispatch(client, request);
                }
            }
            catch (IOException) { }
            catch (ObjectDisposedException) { }
            catch (InvalidOperationException) { }
            lock (sync)
                clients.Remove(client);
            client.tcp.Close();
        }

        static bool ReadFull(NetworkStream stream, byte[] buffer)
        {
            int read = 0;
            while (read < buffer.Length)
            {
                int n = stream.Read(buffer, read, buffer.Length - read);
                if (n <= 0)
                    return false;
                read += n;
            }
            return true;
        }

        void Send(Client client, JSONPG_ResultBase packet)
        {
            byte[] json = Encoding.UTF8.GetBytes(JsonMapper.ToJson(packet));
            byte[] body = new byte[ushort.MaxValue];
            int length = PacketCodec._Encode_ToServer(json.Length, json, body);
            byte[] frame = new byte[6 + length];
            Buffer.BlockCopy(BitConverter.GetBytes((ushort)(length + 4)), 0, frame, 0, 2);
            Buffer.BlockCopy(BitConverter.GetBytes(PK_S_TO_C), 0, frame, 2, 4);
            Buffer.BlockCopy(body, 0, frame, 6, length);
            try { client.tcp.GetStream().Write(frame, 0, frame.Length); }
            catch (IOException) { }
            catch (InvalidOperationException) { }
        }

        /// <summary>
        /// The result packet of a request: the id named like the request with "Result" (CtoM_Login
        /// gives MtoC_LoginResult), filled from the request's fields of the same name.
        /// </summary>
        static JSONPG_ResultBase Answer(JsonData request)
        {
            string name = ((PacketID)(int)request["PKID"]).ToString()
                .Replace("_CtoM_", "_MtoC_").Replace("_CtoG_", "_GtoC_").Replace("_CtoV_", "_VtoC_").Replace("_CtoCH_", "_CHtoC_") + "Result";
            PacketID resultID;
            Type type = typeof(PacketID).Assembly.GetType(name.Replace("ENUM_JSONPG_", "JSONPG_"));
            if (!Enum.TryParse(name, out resultID) || type == null)
                return null;

            JsonData fields = new JsonData();
            fields.SetJsonType(JsonType.Object);
            foreach (FieldInfo field in type.GetFields())
                if (request.ContainsKey(field.Name))
                    fields[field.Name] = request[field.Name];
                else if (field.FieldType.IsArray)
                {
                    // An array the request does not carry comes back empty, as a list with nothing in it.
                    fields[field.Name] = new JsonData();
                    fields[field.Name].SetJsonType(JsonType.Array);
                }
            JSONPG_ResultBase result = (JSONPG_ResultBase)toObject.MakeGenericMethod(type).Invoke(null, new object[] { fields.ToJson() });
            result.PKID = (int)resultID;
            result.Result = 0;
            return result;
        }

        /// <summary>The rows of a shipped table, read as the client reads them.</summary>
        List<T> Rows<T>(string table)
        {
            string path = Path.Combine(settings.dbfPath ?? string.Empty, table + ".dbfs");
            if (!File.Exists(path))
                return new List<T>();
            return GameDataDB.CovertData<T>(C_FileCodec.DecodeBytes(File.ReadAllBytes(path)), string.Empty, false);
        }

        static string Text(JsonData value)
        {
            return value == null ? null : (string)value;
        }

        void Dispatch(Client client, JsonData request)
        {
            JSONPG_ResultBase result = Answer(request);
            if (result == null)
                return;

            Role role = null;
            switch (result)
            {
            case JSONPG_GtoC_AccountRoleDataResult account:
                string accountID = Text(request["strGuid"]);
                if (string.IsNullOrEmpty(accountID))
                    accountID = "local" + nextID++;
                if (!accounts.ContainsKey(accountID))
                    accounts[accountID] = null;
                role = accounts[accountID];
                account.strAccountID = accountID;
                account.iMainServerID = 1;
                account.iRoleID = role != null ? role.iRoleID : 0;
                account.iRolePassword = role != null ? role.iRolePassword : 0;
                account.strMainIP = "127.0.0.1";
                account.iMainPort = settings.mainPort;
                account.strChatIP = "127.0.0.1";
                account.iChatPort = settings.chatPort;
                break;

            case JSONPG_MtoC_CreateRoleResult created:
                role = new Role();
                role.iRoleID = nextID++;
                role.iRolePassword = random.Next(1, int.MaxValue);
                role.strAccountID = Text(request["strGuid"]);
                role.strRoleName = Text(request["strRoleName"]);
                role.sClothesDBFID = JsonMapper.ToObject<int[]>(request["sClothesDBFID"].ToJson());
                role.iHairColor = (int)request["iHairColor"];
                role.iBirthdayM = (int)request["iBirthdayM"];
                role.iBirthdayD = (int)request["iBirthdayD"];
                role.emBloodType = (int)request["emBloodType"];
                role.iTitle = FirstTitle();
                role.activity.mainQuest = FirstQuest();
                roles[role.iRoleID] = role;
                if (role.strAccountID != null)
                    accounts[role.strAccountID] = role;
                created.iRoleID = role.iRoleID;
                created.iRolePassword = role.iRolePassword;
                break;

            case JSONPG_MtoC_LoginResult login:
                roles.TryGetValue((int)request["RID"], out role);
                if (role == null || role.iRolePassword != (int)request["iRolePassword"])
                {
                    login.Result = 1;
                    role = null;
                }
                else if (role.iBanRoleTime > 0)
                {
                    login.Result = 21107;
                    login.iBanRoleTime = role.iBanRoleTime;
                    role = null;
                }
                else
                {
                    login.iSessionID = nextID++;
                    login.iAutoDisconnectTime = 600;
                    login.iAutoDisconnectTimeForChat = 600;
                    login.iRequestTmeOut = 10;
                    login.iMessageBoardPassword = role.iRolePassword;
                }
                break;
            }
            AnswerCommerce(client, request, result);
            AnswerCareer(client, request, result);
            AnswerActivity(client, request, result);
            AnswerSocial(client, request, result);
            Send(client, result);

            if (result is JSONPG_MtoC_LoginResult && role != null)
                SendRole(client, role);
            if (result is JSONPG_CHtoC_SendMessageResult)
            {
                JSONPG_CHtoC_SyncMessage message = (JSONPG_CHtoC_SyncMessage)toObject.MakeGenericMethod(typeof(JSONPG_CHtoC_SyncMessage)).Invoke(null, new object[] { request.ToJson() });
                message.PKID = (int)PacketID.ENUM_JSONPG_CHtoC_SyncMessage;
                message.ui64ID = (nextID++).ToString();
                message.strTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                relayedMessages.Add(message);
                foreach (Client chat in clients.Where(c => c.service == "chat"))
                    Send(chat, message);
            }
        }

        /// <summary>
        /// The stored role's base data, as the login sends it and a change of it sends it again: its
        /// caps and reset caps from the shipped RoleLevel row of its level and VipLevel row of its VIP
        /// level, full AP.
        /// </summary>
        JSONPG_MtoC_RoleSync_BaseRoleData BaseData(Role role)
        {
            S_RoleLevel_Tmp level = Rows<S_RoleLevel_Tmp>("RoleLevel").First(r => r.GUID == role.iLevel);
            S_VipLevel_Tmp vip = Rows<S_VipLevel_Tmp>("VipLevel").First(r => r.GUID == role.iVipLevel);
            JSONPG_MtoC_RoleSync_BaseRoleData data = new JSONPG_MtoC_RoleSync_BaseRoleData();
            data.PKID = (int)PacketID.ENUM_JSONPG_MtoC_RoleSync_BaseRoleData;
            data.strAccountID = role.strAccountID;
            data.strRoleName = role.strRoleName;
            data.iRolePassword = role.iRolePassword;
            data.strBabyName = string.Empty;
            data.strNickName = string.Empty;
            data.iBirthdayM = role.iBirthdayM;
            data.iBirthdayD = role.iBirthdayD;
            data.emBloodType = (ENUM_BloodType)role.emBloodType;
            data.iHairColor = role.iHairColor;
            data.iLevel = role.iLevel;
            data.iVipLevel = role.iVipLevel;
            data.iMaxAP = level.MaxAP + vip.RoleLevel_MaxAP;
            data.iAP = data.iMaxAP;
            data.iMaxFriendCount = level.MaxFriend + vip.RoleLevel_MaxFriend;
            data.iMaxTakeNoticeTimes = vip.TakeNoticeTimes;
            data.iTakeNoticeCount = role.career.takeNoticeCount;
            data.iItemMallBuyItemResetCount = role.commerce.itemMallBuyItemCount;
            data.iMaxBattleTimes = vip.BattleTimes;
            data.iMaxBuyApCount = vip.BuyApCount;
            data.iMaxWearStorage = vip.MaxWearStorage;
            data.iMaxOutfitStorage = vip.MaxOutfitStorage;
            data.iMaxClothesCount = vip.MaxClothesCount;
            data.iClothesCount = role.commerce.clothes.Count;
            data.iMaxResetBattle = vip.ResetRule_Battle;
            data.iMaxResetGoods = vip.ResetRule_Goods;
            data.iMaxResetGoods2 = vip.ResetRule_Goods2;
            data.iMaxResetTakeNotice = vip.ResetRule_TakeNotice;
            data.iMaxResetTakeFans = vip.ResetRule_TakeFans;
            data.iMaxVisitRewardTimes = vip.VisitRewardTimes;
            data.iWearStorageUnlock = role.career.wearStorageUnlock;
            data.iOutfitStorageUnlock = role.career.outfitStorageUnlock;
            data.iWearStorageUse = role.career.wearStorageUnlock + 1;
            data.iOutfitStorageUse = role.career.outfitStorageUnlock + 1;
            data.iWearSlot = role.career.wearSlot;
            data.iOutfitSlot = role.career.outfitSlot;
            data.iTitle = role.iTitle;
            data.iSavvyTitle_0 = role.career.savvyTitle[0];
            data.iSavvyTitle_1 = role.career.savvyTitle[1];
            data.iSavvyTitle_2 = role.career.savvyTitle[2];
            data.iSavvyTitle_3 = role.career.savvyTitle[3];
            data.iSavvyTitle_4 = role.career.savvyTitle[4];
            data.sAbility = new int[15];
            data.sGifts = new int[8];
            data.sSavvy = new int[5];
            data.sExp = new int[5];
            data.sQuestDailyCount = new int[20];
            data.iPortrait = role.iPortrait;
            data.sPortraitFlag = role.sPortraitFlag;
            data.emClothesImage = (ENUM_ClothesImage)role.emClothesImage;
            data.iSystemYearDay = YearDay();
            ActivityBaseData(role, data);
            return data;
        }

        void SetInt(Client client, ENUM_SetRoleValueType_int type, int value)
        {
            Send(client, new JSONPG_MtoC_RoleSync_SetValueForInt { PKID = (int)PacketID.ENUM_JSONPG_MtoC_RoleSync_SetValueForInt, emType = type, iValue = value });
        }

        /// <summary>
        /// The stored role as the role-sync pushes: base data, its wardrobe storage slots up to its
        /// caps, its salon looks, its room's furniture, its arena data, its achievements, its clothes,
        /// its items, its unclaimed reward mail and its kept quests, then SyncFinish; a new role's
        /// first quest after it.
        /// </summary>
        void SendRole(Client client, Role role)
        {
            JSONPG_MtoC_RoleSync_BaseRoleData data = BaseData(role);
            Send(client, data);
            for (int slot = 1; slot <= data.iMaxWearStorage; slot++)
                Send(client, StorageSlot(role, ENUM_ClothesImage.ENUM_ClothesImage_Wear, slot));
            for (int slot = 1; slot <= data.iMaxOutfitStorage; slot++)
                Send(client, StorageSlot(role, ENUM_ClothesImage.ENUM_ClothesImage_Outfit, slot));

            for (int i = 0; i < role.sClothesDBFID.Length && i < (int)ENUM_SalonPosition.ENUM_SalonPosition_Max; i++)
            {
                if (role.sClothesDBFID[i] == 0)
                    continue;
                JSONPG_MtoC_RoleSync_UpdateSalonData salon = new JSONPG_MtoC_RoleSync_UpdateSalonData();
                salon.PKID = (int)PacketID.ENUM_JSONPG_MtoC_RoleSync_UpdateSalonData;
                salon.emPosition = (ENUM_SalonPosition)i;
                salon.iDBFID = role.sClothesDBFID[i];
                Send(client, salon);
            }
            Send(client, FurnitureData(role));
            Send(client, BattleData());
            foreach (JSONPG_MtoC_RoleSync_UpdateAchievementData achievement in Achievements(role))
                Send(client, achievement);
            foreach (JSONPG_MtoC_RoleSync_UpdateClothesData owned in role.commerce.clothes.Values)
                Send(client, owned);
            foreach (int itemID in role.items.Keys.Where(i => role.items[i] > 0))
                SendItem(client, role, itemID);
            foreach (JSONPG_MtoC_RoleSync_UpdateRewardData mail in role.commerce.mails.Where(m => !role.commerce.claimedMails.Contains(m.ui64Serial)))
                Send(client, mail);
            SendQuests(client, role);

            Send(client, new JSONPG_MtoC_RoleSync_SyncFinish { PKID = (int)PacketID.ENUM_JSONPG_MtoC_RoleSync_SyncFinish });
            GiveFirstQuest(client, role);
        }
    }
}
